/*
 * Lazily builds and registers the entry table for WebGridSelectionRangeDetail, together with a
 * factory for its description. The table is filled once into a static dictionary. On each Register
 * call the context is asked whether it already has that table, and the table is marked seen if
 * not. The constructor and the table are then always registered under WebGridSelectionRangeDetail.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridSelectionRangeDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // The null check makes FillMetadata run once per process; later contexts reuse the
            // same dictionary.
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
            // Same keys as the WebGridSelectionRange table except that __isPlainObject is absent,
            // and __qualifiedNameTS names the detail type.
            metadata["__qualifiedNameTS"] = "String:GridSelectionRangeDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            metadata["RowStart"] = "Number:double";
            metadata["RowEnd"] = "Number:double";
            metadata["ColumnStart"] = "Number:double";
            metadata["ColumnEnd"] = "Number:double";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridSelectionRangeDetail", () => { return new Synetors.Controls.Description.WebGridSelectionRangeDetailDescription(); });
            context.Register("WebGridSelectionRangeDetail", _metadata);
        }
    }
}
