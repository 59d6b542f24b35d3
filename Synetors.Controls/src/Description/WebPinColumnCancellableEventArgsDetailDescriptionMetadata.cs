/*
 * Registers the metadata for the cancellable column-pin detail. The static dictionary is built on
 * first use and shared across contexts. Because Column refers to a column, EnsureMetadata
 * registers WebColumnDescription metadata, but only when the context does not already report this
 * dictionary and after marking it seen. Register records the constructor and the dictionary every
 * time it runs. The grid package keys match those of the cancellable event arguments.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinColumnCancellableEventArgsDetailDescriptionMetadata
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
			WebColumnDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PinColumnCancellableEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Column"] = "ExportedType:WebColumn";
			metadata["InsertAtIndex"] = "Number:double";
			metadata["IsPinned"] = "Boolean";
			metadata["Cancel"] = "Boolean";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinColumnCancellableEventArgsDetail", delegate { return new WebPinColumnCancellableEventArgsDetailDescription(); });
            context.Register("WebPinColumnCancellableEventArgsDetail", _metadata);
        }
    }
}
