/*
 * Builds the entry table for WebGridSelectionRangeEventArgs and registers it with its constructor,
 * and also registers the detail type it refers to. EnsureMetadata fills the static table once.
 * When a context does not report the table, EnsureMetadata marks it seen and then registers
 * WebGridSelectionRangeDetail, the type named by the Detail entry.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridSelectionRangeEventArgsDescriptionMetadata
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
            // The detail type is registered only on the path where HasMetadata did not report this
            // table, so repeated Register calls on such a context skip this step.
            Synetors.Controls.Description.WebGridSelectionRangeDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:GridSelectionRangeEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            // The name after ExportedType: is the same key that the nested
            // WebGridSelectionRangeDetailDescriptionMetadata.Register call uses.
            metadata["Detail"] = "ExportedType:WebGridSelectionRangeDetail";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridSelectionRangeEventArgs", () => { return new Synetors.Controls.Description.WebGridSelectionRangeEventArgsDescription(); });
            context.Register("WebGridSelectionRangeEventArgs", _metadata);
        }
    }
}
