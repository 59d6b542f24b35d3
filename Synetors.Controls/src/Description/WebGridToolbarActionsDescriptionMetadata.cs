/*
 * Builds the WebGridToolbarActions table on top of the WebGridToolbarContent table and registers
 * it with a constructor. Register first registers the content base type and the
 * WebGridToolbarBaseAction element type, then ensures this table. Both types named here are
 * therefore in the context before this one is added.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridToolbarActionsDescriptionMetadata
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
            // Worked example: the base fill sets __qualifiedNameTS to GridToolbarContent and
            // __tagNameWC to igc-grid-toolbar-content. The next two lines overwrite both, while
            // Name, __manageCollectionInMarkup and __tagNameWCSubstitutable keep the base values.
            Synetors.Controls.Description.WebGridToolbarContentDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarActions";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-actions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // The Collection string lists WebGridToolbarBaseAction, then
            // WebGridToolbarBaseActionCollection, then WebGridToolbarBaseAction again; that
            // element type is registered in Register.
            metadata["Actions"] = "Collection:WebGridToolbarBaseAction:WebGridToolbarBaseActionCollection:WebGridToolbarBaseAction";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // These calls sit outside EnsureMetadata, so they run on every Register call, even
            // when the context already reports this table.
            Synetors.Controls.Description.WebGridToolbarContentDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridToolbarBaseActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridToolbarActions", () => { return new Synetors.Controls.Description.WebGridToolbarActionsDescription(); });
            context.Register("WebGridToolbarActions", _metadata);
        }
    }
}
