/*
 * Describes a resource-strings object only by Type, which is the name its metadata registers
 * under.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateRangePickerResourceStringsDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDateRangePickerResourceStrings";
			}
		}
	}
}
