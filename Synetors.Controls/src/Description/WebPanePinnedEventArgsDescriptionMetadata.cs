/*
 * Supplies the metadata for pane-pinned event arguments: a static dictionary filled on first use
 * and shared by every context. EnsureMetadata marks the dictionary seen and registers the detail
 * type's metadata only when the context does not already report the dictionary. The mark comes
 * before the nested registration. Register records the constructor and the dictionary on every
 * call.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPanePinnedEventArgsDescriptionMetadata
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
			WebPanePinnedEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PanePinnedEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Detail"] = "ExportedType:WebPanePinnedEventArgsDetail";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPanePinnedEventArgs", delegate { return new WebPanePinnedEventArgsDescription(); });
            context.Register("WebPanePinnedEventArgs", _metadata);
        }
    }
}
