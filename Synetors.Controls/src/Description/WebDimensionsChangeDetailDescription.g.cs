using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public partial class WebDimensionsChangeDetailDescription : Description
	{
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = @"DimensionsChangeDetail";

		public override string Type
		{ 
			get
			{ 
				return "WebDimensionsChangeDetail";
			}
		} 
	}
}
