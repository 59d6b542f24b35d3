/*
 * Builds the property-to-type-string dictionary for WebPinRowEventArgsDetailDescription once for
 * the whole program and registers it with a TypeDescriptionContext, together with a constructor
 * for the description. Register calls EnsureMetadata first. EnsureMetadata fills the static
 * dictionary on first use. When the context does not already report the dictionary, EnsureMetadata
 * marks it seen and registers the row type metadata that the Row property depends on.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPinRowEventArgsDetailDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The early return skips only the dependent registration; Register still registers the
            // constructor and the dictionary after EnsureMetadata returns.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            WebRowTypeDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Keys starting with two underscores describe the type as a whole; the remaining keys
            // match property names, with Row pointing at the exported WebRowType and the
            // object-typed properties marked Unknown.
            metadata["__qualifiedNameTS"] = "String:PinRowEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["RowID"] = @"Unknown";
            metadata["RowKey"] = @"Unknown";
            metadata["Row"] = @"ExportedType:WebRowType";
            metadata["InsertAtIndex"] = @"Number:double";
            metadata["IsPinned"] = @"Boolean";
            metadata["Owner"] = @"Unknown";
            metadata["Cancel"] = @"Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPinRowEventArgsDetail", () => new WebPinRowEventArgsDetailDescription());
            context.Register("WebPinRowEventArgsDetail", _metadata);
        }
    }
}
