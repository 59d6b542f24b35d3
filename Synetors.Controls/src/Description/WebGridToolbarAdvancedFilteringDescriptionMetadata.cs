/*
 * Registers WebGridToolbarAdvancedFiltering with a constructor and a table built on the
 * WebGridToolbarBaseAction table. Register first registers the base action type, then
 * EnsureMetadata fills the static table once. On a context that does not yet report the table,
 * EnsureMetadata marks it seen and registers WebOverlaySettings for the OverlaySettings entry. The
 * constructor and the table are registered last.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridToolbarAdvancedFilteringDescriptionMetadata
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
            // Unlike the base action, this is registered inside EnsureMetadata, so it happens only
            // when HasMetadata did not report the table.
            Synetors.Controls.Description.WebOverlaySettingsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Worked example: the base fill leaves __qualifiedNameTS as GridToolbarBaseAction and
            // __tagNameWC as igc-grid-toolbar-base-action. The lines below replace both, while the
            // base Name, __manageCollectionInMarkup and __tagNameWCSubstitutable entries stay in
            // the final table.
            Synetors.Controls.Description.WebGridToolbarBaseActionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarAdvancedFiltering";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-advanced-filtering";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__portalChildrenWC"] = "Boolean";
            metadata["__manageItemInMarkup"] = "Boolean";
            metadata["OverlaySettings"] = "ExportedType:WebOverlaySettings";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebGridToolbarBaseActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridToolbarAdvancedFiltering", () => { return new Synetors.Controls.Description.WebGridToolbarAdvancedFilteringDescription(); });
            context.Register("WebGridToolbarAdvancedFiltering", _metadata);
        }
    }
}
