/*
 * Builds and registers the metadata map for the tree-grid merge strategy. Register registers the
 * default merge strategy first. EnsureMetadata then fills a static map once, starting from the
 * parent's keys. A factory and the map are then passed to the context under the type name.
 */
using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDefaultTreeGridMergeStrategyDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// The map is built only on the first call and then reused for every context. HasMetadata
		/// decides whether MarkSeen is called.
		/// </summary>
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
				// Only EnsureMetadata stops here; Register still adds the constructor and the map.
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The lines below write all six parent keys again. __qualifiedNameTS changes from
			// String:DefaultMergeStrategy to String:DefaultTreeGridMergeStrategy, and the other
			// five values stay the same.
			WebDefaultMergeStrategyDescriptionMetadata.FillMetadata(metadata);
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DefaultTreeGridMergeStrategy";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// The parent strategy is registered before this type's map is built and passed to the
			// context.
			WebDefaultMergeStrategyDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDefaultTreeGridMergeStrategy", () =>
			{
				return new global::Synetors.Controls.Description.WebDefaultTreeGridMergeStrategyDescription();
			});

			context.Register("WebDefaultTreeGridMergeStrategy", _metadata);
		}
	}
}
