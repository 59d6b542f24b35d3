/*
 * Builds one static dictionary of the navigator's type-level keys and property type strings, and
 * registers it with a TypeDescriptionContext. Register first calls EnsureMetadata, which fills the
 * dictionary on first use. If the context does not already report that dictionary, EnsureMetadata
 * marks it seen and then registers the pane description metadata its arrays refer to. Register
 * then records the constructor and the dictionary under one name, whether or not EnsureMetadata
 * returned early.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPaneNavigatorMetadataDescriptionMetadata
    {
		static Dictionary<string, string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
				return;
			context.MarkSeen(_metadata);
			WebContentPaneDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PaneNavigatorMetadata";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["ActivePanes"] = "Array:WebContentPaneDescription:ContentPane";
			metadata["ActiveDocuments"] = "Array:WebContentPaneDescription:ContentPane";
			metadata["InitialIndex"] = "Number:double";
			metadata["PreviousActivePaneIndex"] = "Number:double";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPaneNavigatorMetadata", delegate { return new WebPaneNavigatorMetadataDescription(); });
            context.Register("WebPaneNavigatorMetadata", _metadata);
        }
    }
}
