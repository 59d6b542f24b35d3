using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDefaultMergeStrategyDescriptionMetadata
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
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DefaultMergeStrategy";
			// The grid types carry the grids package and grid import paths. The date-time input
			// entries use the plain igniteui-webcomponents import.
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDefaultMergeStrategy", () =>
			{
				return new global::Synetors.Controls.Description.WebDefaultMergeStrategyDescription();
			});

			// WebDefaultTreeGridMergeStrategyDescriptionMetadata starts from these entries, so a
			// change here carries into that map too.
			context.Register("WebDefaultMergeStrategy", _metadata);
		}
	}
}
