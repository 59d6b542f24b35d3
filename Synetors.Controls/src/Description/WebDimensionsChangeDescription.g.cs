using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public partial class WebDimensionsChangeDescription : Description
	{
		public override string Type
		{ 
			get
			{ 
				return "WebDimensionsChange";
			}
		} 
	}
}
