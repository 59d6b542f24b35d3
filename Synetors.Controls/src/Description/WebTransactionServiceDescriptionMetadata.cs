/*
 * Registers "WebTransactionService" with a map that holds only its qualified name. The map is
 * built once and shared, then bound to the type name with a constructor.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebTransactionServiceDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// After the first call for a context this returns early, but Register still binds the
			// constructor and map again.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
	
		metadata["__qualifiedNameTS"] = "String:TransactionService";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTransactionService", () => { return new WebTransactionServiceDescription(); });
			context.Register("WebTransactionService", _metadata);
		}
	}
}
