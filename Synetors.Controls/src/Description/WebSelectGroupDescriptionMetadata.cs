/*
 * Describes the WebSelectGroup type, an Items array of WebSelectItemDescription and a Disabled
 * flag, and registers that table on a context with a WebSelectGroupDescription factory. The table
 * is built once into a static field, and for each context EnsureMetadata marks it and registers
 * the item metadata that the Items entry refers to.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSelectGroupDescriptionMetadata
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
            WebSelectItemDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:SelectGroup";
            metadata["__tagNameWC"] = "String:igc-select-group";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // Colon-separated: Array, then the element description class, then SelectItem, which
            // matches the item table's __qualifiedNameTS value.
            metadata["Items"] = "Array:WebSelectItemDescription:SelectItem";
            metadata["Disabled"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSelectGroup", () => new WebSelectGroupDescription());
            context.Register("WebSelectGroup", _metadata);
        }
    }
}
