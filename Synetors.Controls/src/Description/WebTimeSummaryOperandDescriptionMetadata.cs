/*
 * Builds and registers the metadata map for the "WebTimeSummaryOperand" description type. Register
 * first registers the base summary-operand type. It then fills a static map once, with this type's
 * keys laid over the base's, and records that map with the context. Finally it binds the type name
 * to a constructor and to the map.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebTimeSummaryOperandDescriptionMetadata
	{
		/// <summary>
		/// Shared by every context. It is built on the first EnsureMetadata call and is never
		/// rebuilt after that.
		/// </summary>
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// The same dictionary instance is passed to HasMetadata and MarkSeen, so the context
			// reports it as seen after the first MarkSeen.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base keys go in first, so any key the base also sets is replaced by the value
			// written below.
			WebSummaryOperandDescriptionMetadata.FillMetadata(metadata);

		metadata["__qualifiedNameTS"] = "String:TimeSummaryOperand";
		metadata["__packageNameWC"] = "String:grids";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			WebSummaryOperandDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTimeSummaryOperand", () => { return new WebTimeSummaryOperandDescription(); });
			context.Register("WebTimeSummaryOperand", _metadata);
		}
	}
}
