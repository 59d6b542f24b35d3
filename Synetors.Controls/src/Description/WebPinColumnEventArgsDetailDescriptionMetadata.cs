/*
 * Registers the metadata for the column-pin detail, a type that extends the base event detail.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinColumnEventArgsDetailDescriptionMetadata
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
			// The base entries are copied in first, so the assignments below replace any base
			// value that uses the same key. For example, this type's own __qualifiedNameTS wins.
			// Moving this call to the end would let the base values overwrite this type's values.
			WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);

			metadata["__qualifiedNameTS"] = "String:PinColumnEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			metadata["Column"] = "ExportedType:WebColumn";
			metadata["InsertAtIndex"] = "Number:double";
			metadata["IsPinned"] = "Boolean";
		}
        public static void Register(TypeDescriptionContext context)
        {
			// Registers the base detail metadata before this type's own. EnsureMetadata then adds
			// WebColumnDescription metadata only when the context does not already report this
			// dictionary. The constructor and the dictionary are registered on every call.
			WebBaseEventArgsDetailDescriptionMetadata.Register(context);
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinColumnEventArgsDetail", delegate { return new WebPinColumnEventArgsDetailDescription(); });
            context.Register("WebPinColumnEventArgsDetail", _metadata);
        }
    }
}
