/*
 * Registers the metadata for the pane-pinned detail. The dictionary is filled once into a static
 * field and handed to every context. EnsureMetadata registers WebContentPaneDescription metadata
 * because SourcePane and Panes both refer to content panes. That step runs only when the context
 * does not already report this dictionary, and only after the dictionary is marked seen. Register
 * always records the constructor and the dictionary.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPanePinnedEventArgsDetailDescriptionMetadata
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
			metadata["__qualifiedNameTS"] = "String:PanePinnedEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["SourcePane"] = "ExportedType:WebContentPane";
			metadata["Panes"] = "Collection:WebContentPane:ContentPaneCollection:WebContentPane";
			metadata["NewValue"] = "Boolean";
			metadata["Location"] = "ExportedType:string:UnpinnedLocation";
			// Keys written as property@qualifier add detail to the Location entry and are not
			// properties of their own. Here, stringUnion holds two semicolon-separated entries and
			// names holds four.
			metadata["Location@stringUnion"] = "WebComponents;React";
			metadata["Location@names"] = "Top;Bottom;Left;Right";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPanePinnedEventArgsDetail", delegate { return new WebPanePinnedEventArgsDetailDescription(); });
            context.Register("WebPanePinnedEventArgsDetail", _metadata);
        }
    }
}
