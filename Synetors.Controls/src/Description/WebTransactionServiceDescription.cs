/*
 * Describes a transaction service by type name only, with no settable properties.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebTransactionServiceDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebTransactionService";
			}
		}
        
    
	}
}
