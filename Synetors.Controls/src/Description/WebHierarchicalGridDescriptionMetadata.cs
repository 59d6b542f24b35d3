/*
 * Builds and registers the metadata for the hierarchical grid. FillMetadata starts from the base
 * directive's dictionary, removes one inherited flag, and adds the grid's own tag, properties and
 * settings. Register first registers the base directive, then the toolbar types once per context,
 * and finally a factory and the dictionary under WebHierarchicalGrid.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class WebHierarchicalGridDescriptionMetadata
    {
        /// <summary>
        /// This is applied after the grid's own entries, so __deferAttachWC and the import settings
        /// end up with these values.
        /// </summary>
        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["__deferAttachWC"] = @"Boolean";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
        }

        static void RegisterOtherTypes(TypeDescriptionContext context)
        {
            WebGridToolbarDescriptionMetadata.Register(context);
            WebGridToolbarActionsDescriptionMetadata.Register(context);
            WebGridToolbarTitleDescriptionMetadata.Register(context);
            WebGridToolbarExporterDescriptionMetadata.Register(context);
            WebGridToolbarHidingDescriptionMetadata.Register(context);
            WebGridToolbarPinningDescriptionMetadata.Register(context);
            WebGridToolbarAdvancedFilteringDescriptionMetadata.Register(context);
            WebGridToolbarBaseActionDescriptionMetadata.Register(context);
            WebGridToolbarContentDescriptionMetadata.Register(context);
        }
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Only the toolbar types depend on the seen mark here. The base directive is registered
        /// from Register instead.
        /// </summary>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            RegisterOtherTypes(context);
        }

        /// <summary>
        /// The base fill already contains the base grid directive's entries. Those are overwritten
        /// where keys repeat, so __qualifiedNameTS ends up as HierarchicalGrid.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            WebHierarchicalGridBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = @"String:HierarchicalGrid";
            metadata["__tagNameWC"] = @"String:igc-hierarchical-grid";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            // The base directive's fill sets __skipSuffix, and removing it here keeps it out of
            // the grid's dictionary. The base's own dictionary still contains it.
            if (metadata.ContainsKey("__skipSuffix"))
                metadata.Remove("__skipSuffix");
            // The companion @ngQueryList key is a separate entry tied to ChildLayoutList. It
            // should be kept or removed along with it.
            metadata["ChildLayoutList"] = @"Collection:WebRowIsland:RowIslandCollection:WebRowIsland";
            metadata["ChildLayoutList@ngQueryList"] = @"childLayoutList";
            metadata["Id"] = @"String";
            metadata["DataRef"] = @"(w:Data,p:Data)DataRef::object";
            metadata["TotalItemCount"] = @"Number:double";
            metadata["ExpandChildren"] = @"Boolean";
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// The base directive's metadata is registered before this type's. After that, the factory
        /// and the dictionary are registered on each call.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebHierarchicalGridBaseDirectiveDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebHierarchicalGrid", () =>
            {
                return new WebHierarchicalGridDescription();
            });
            context.Register("WebHierarchicalGrid", _metadata);
        }


    }
}
