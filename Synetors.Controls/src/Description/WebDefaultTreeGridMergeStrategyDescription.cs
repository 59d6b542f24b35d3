/*
 * Describes the tree-grid merge strategy, which overrides only Type from the default merge
 * strategy.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDefaultTreeGridMergeStrategyDescription : WebDefaultMergeStrategyDescription
	{
		public override string Type
		{
			get
			{
				return "WebDefaultTreeGridMergeStrategy";
			}
		}
	}
}
