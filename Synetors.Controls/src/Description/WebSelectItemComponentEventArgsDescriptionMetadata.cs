/*
 * Registers the SelectItemComponentEventArgs type with a factory for
 * WebSelectItemComponentEventArgsDescription; its Detail entry refers to the select item type. The
 * table is filled once into a static field. When a context does not yet report the table,
 * EnsureMetadata marks it and then registers WebSelectItemDescriptionMetadata, so the item type
 * that Detail points to is described in the same context.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSelectItemComponentEventArgsDescriptionMetadata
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
            metadata["__qualifiedNameTS"] = "String:SelectItemComponentEventArgs";
            // Unlike the element types in this group, this table has no __tagNameWC entry.
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebSelectItem";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSelectItemComponentEventArgs", () => new WebSelectItemComponentEventArgsDescription());
            context.Register("WebSelectItemComponentEventArgs", _metadata);
        }
    }
}
