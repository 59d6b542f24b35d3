/*
 * Registers the WebSelectItem type with a factory for WebSelectItemDescription. Its table starts
 * from the option-like base entries and then sets four type-level keys, replacing any base entries
 * with the same names. Register registers the option-like base before calling EnsureMetadata,
 * which builds the table on first use and marks it per context without registering anything else.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSelectItemDescriptionMetadata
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
            // Called first so that the four assignments below win over any base entries that share
            // a key.
            WebBaseOptionLikeDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:SelectItem";
            metadata["__tagNameWC"] = "String:igc-select-item";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebBaseOptionLikeDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSelectItem", () => new WebSelectItemDescription());
            context.Register("WebSelectItem", _metadata);
        }
    }
}
