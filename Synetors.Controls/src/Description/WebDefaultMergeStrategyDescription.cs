/*
 * Describes the default merge strategy by its Type name alone.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDefaultMergeStrategyDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDefaultMergeStrategy";
			}
		}
	}
}
