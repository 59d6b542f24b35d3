/*
 * Builds and registers the shared table for the abstract WebGridToolbarBaseAction type, whose
 * entries derived action tables copy through FillMetadata. Register adds only the table and no
 * constructor, since the description class is abstract.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridToolbarBaseActionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
			// One comma-separated string holds four toolbar tag names; the
			// WebGridToolbarAdvancedFiltering table inherits this entry unchanged.
			metadata["__tagNameWCSubstitutable"] = "String:igc-grid-toolbar-advanced-filtering,igc-grid-toolbar-exporter,igc-grid-toolbar-hiding,igc-grid-toolbar-pinning";
        }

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
            metadata["__qualifiedNameTS"] = "String:GridToolbarBaseAction";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-base-action";
            metadata["__manageCollectionInMarkup"] = "Boolean";
            metadata["Name"] = "String";
            // Runs inside FillMetadata, so derived tables that call this fill also receive the
            // substitutable tag list.
            RegisterOtherMetadata(metadata);
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.Register("WebGridToolbarBaseAction", _metadata);
        }
    }
}
