/*
 * Provides the metadata for pane scroll event arguments from a static dictionary built on first
 * use. EnsureMetadata registers the scroll detail's metadata only for a context that does not yet
 * report this dictionary, and marks the dictionary seen first. Register then records the
 * constructor and the dictionary on every call, with one Detail entry typed as the exported detail
 * type.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPaneScrollEventArgsDescriptionMetadata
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
			WebPaneScrollEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PaneScrollEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Detail"] = "ExportedType:WebPaneScrollEventArgsDetail";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPaneScrollEventArgs", delegate { return new WebPaneScrollEventArgsDescription(); });
            context.Register("WebPaneScrollEventArgs", _metadata);
        }
    }
}
