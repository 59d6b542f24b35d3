/*
 * Registers the WebSize type, a width and height pair held as doubles, with a factory for
 * WebSizeDescription. The table is built once and marked per context, with no dependent
 * registrations.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSizeDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:Size";
            // Unlike the select and slider tables, this one sets __packageNameWC and an import
            // override path that differs from its types import path, and it has no __tagNameWC
            // entry.
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Width and Height match the two double properties of WebSizeDescription.
            metadata["Width"] = "Number:double";
            metadata["Height"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSize", () => new WebSizeDescription());
            context.Register("WebSize", _metadata);
        }
    }
}
