/*
 * Describes a toast by type name only; "WebToast" matches the key its metadata class registers.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebToastDescription : WebBaseAlertLikeDescription
	{
        
		public override string Type
		{
			get
			{
				return "WebToast";
			}
		}
        
        	}
}
