/*
 * Supplies the metadata for row-pin event arguments from a static dictionary filled once, with the
 * grid package and import keys and one Detail entry. EnsureMetadata registers the row-pin detail
 * metadata only when the context does not already report this dictionary, and marks the dictionary
 * seen first. Register then records the constructor and the dictionary on every call.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinRowEventArgsDescriptionMetadata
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
			WebPinRowEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PinRowEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Detail"] = "ExportedType:WebPinRowEventArgsDetail";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinRowEventArgs", delegate { return new WebPinRowEventArgsDescription(); });
            context.Register("WebPinRowEventArgs", _metadata);
        }
    }
}
