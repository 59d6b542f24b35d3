/*
 * Registers the metadata for the pane scroll detail. The static dictionary is filled once and
 * handed to every context. Because Pane refers to a content pane, EnsureMetadata also registers
 * WebContentPaneDescription metadata. It does so only when the context does not already report
 * this dictionary, and after marking the dictionary seen. Register records the constructor and the
 * dictionary on every call, even when EnsureMetadata returned early.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPaneScrollEventArgsDetailDescriptionMetadata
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
			metadata["__qualifiedNameTS"] = "String:PaneScrollEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Pane"] = "ExportedType:WebContentPane";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPaneScrollEventArgsDetail", delegate { return new WebPaneScrollEventArgsDetailDescription(); });
            context.Register("WebPaneScrollEventArgsDetail", _metadata);
        }
    }
}
