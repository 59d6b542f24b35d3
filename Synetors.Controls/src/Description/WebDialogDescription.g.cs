using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public partial class WebDialogDescription : Description
	{
		public override string Type
		{ 
			get
			{ 
				return "WebDialog";
			}
		} 
	}
}
