/*
 * Provides the metadata for column-pin event arguments from a static dictionary filled once, with
 * the grid package and import keys and a single Detail entry. EnsureMetadata registers the
 * column-pin detail metadata only for a context that does not already report this dictionary, and
 * marks the dictionary seen beforehand. Register always records the constructor and the dictionary
 * under the same name.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinColumnEventArgsDescriptionMetadata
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
			WebPinColumnEventArgsDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PinColumnEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Detail"] = "ExportedType:WebPinColumnEventArgsDetail";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinColumnEventArgs", delegate { return new WebPinColumnEventArgsDescription(); });
            context.Register("WebPinColumnEventArgs", _metadata);
        }
    }
}
