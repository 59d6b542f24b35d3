/*
 * Registers WebGridToolbar with a constructor and a static entry table. EnsureMetadata fills the
 * table once per process. When a context does not report the table yet, EnsureMetadata marks it
 * seen and registers the grid directive and content types the table names. Register then always
 * adds the constructor and the table, whether or not that check returned early.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridToolbarDescriptionMetadata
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
            // Marking comes first, so the dependency registrations below run only on the path
            // where HasMetadata did not report this table.
            context.MarkSeen(_metadata);
            // Registers the types named by the Grid and Tools entries.
            Synetors.Controls.Description.WebGridBaseDirectiveDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridToolbarContentDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:GridToolbar";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__portalChildrenWC"] = "Boolean";
            metadata["__manageCollectionInMarkup"] = "Boolean";
            metadata["__manageItemInMarkup"] = "Boolean";
            metadata["__mustUseNGParentAnchor"] = "Boolean";
            metadata["ShowProgress"] = "Boolean";
            metadata["Grid"] = "ExportedType:WebGridBaseDirective";
            metadata["Name"] = "String";
            // The element type WebGridToolbarContent is registered in EnsureMetadata; concrete
            // items such as WebGridToolbarActions are registered through their own module classes.
            metadata["Tools"] = "Collection:WebGridToolbarContent:WebGridToolbarContentCollection:WebGridToolbarContent";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The constructor is registered before the table, the same order used by the other
            // metadata classes for concrete descriptions.
            context.RegisterDescriptionConstructor("WebGridToolbar", () => { return new Synetors.Controls.Description.WebGridToolbarDescription(); });
            context.Register("WebGridToolbar", _metadata);
        }
    }
}
