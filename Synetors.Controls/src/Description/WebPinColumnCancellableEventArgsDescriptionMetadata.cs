/*
 * Supplies the metadata for cancellable column-pin event arguments from a static dictionary filled
 * once. Unlike the pane event entries, this dictionary adds a package name and an import override
 * alongside the import types string. EnsureMetadata registers the detail metadata only for a
 * context that does not yet report this dictionary, and marks the dictionary seen first. Register
 * always records the constructor and the dictionary.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinColumnCancellableEventArgsDescriptionMetadata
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
			WebPinColumnCancellableEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PinColumnCancellableEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Detail"] = "ExportedType:WebPinColumnCancellableEventArgsDetail";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinColumnCancellableEventArgs", delegate { return new WebPinColumnCancellableEventArgsDescription(); });
            context.Register("WebPinColumnCancellableEventArgs", _metadata);
        }
    }
}
