/*
 * Lazily builds one static table that maps entry names to type strings for WebGridSelectionRange.
 * It registers that table, with a constructor for WebGridSelectionRangeDescription, in a
 * TypeDescriptionContext. Register calls EnsureMetadata first, so the table exists before either
 * context call. This type has no base table and no dependent types to register.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridSelectionRangeDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // HasMetadata is checked on every call; a context that already reports this table
            // skips MarkSeen, but Register still runs both registrations afterward.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:GridSelectionRange";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Unlike the WebGridSelectionRangeDetail table, this one carries __isPlainObject as
            // well as __isTSPlainInterface.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            // All four bounds are typed Number:double, matching the double properties of the
            // description class.
            metadata["RowStart"] = "Number:double";
            metadata["RowEnd"] = "Number:double";
            metadata["ColumnStart"] = "Number:double";
            metadata["ColumnEnd"] = "Number:double";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridSelectionRange", () => { return new Synetors.Controls.Description.WebGridSelectionRangeDescription(); });
            context.Register("WebGridSelectionRange", _metadata);
        }
    }
}
