/*
 * Registers WebGridSortingStrategy with a constructor and a table that holds only marker entries
 * and no property entries. The table is built once into a static dictionary, and the context is
 * asked whether it already holds that table. Register then records the constructor and the table
 * whatever that check returned.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridSortingStrategyDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null)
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
            metadata["__qualifiedNameTS"] = "String:GridSortingStrategy";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Carries __isPlainObject and __skipSuffix, but unlike the selection range tables it
            // has no __marshalByValue entry, matching the description class, which has no
            // __marshalByValue field.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridSortingStrategy", () => { return new Synetors.Controls.Description.WebGridSortingStrategyDescription(); });
            context.Register("WebGridSortingStrategy", _metadata);
        }
    }
}
