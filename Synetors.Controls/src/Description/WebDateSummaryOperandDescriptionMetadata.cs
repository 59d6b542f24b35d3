using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateSummaryOperandDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// check if this type with same settings already registered for that layout, in that case skip the rest of metadata registration
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base entries go in first so the keys set below, such as __qualifiedNameTS, overwrite
			// the inherited values.
			WebSummaryOperandDescriptionMetadata.FillMetadata(metadata);
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateSummaryOperand";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered first under its own name and map. This map already
			// contains the base entries as well.
			WebSummaryOperandDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateSummaryOperand", () =>
			{
				return new global::Synetors.Controls.Description.WebDateSummaryOperandDescription();
			});

			context.Register("WebDateSummaryOperand", _metadata);
		}
	}
}
