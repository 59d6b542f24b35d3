/*
 * Builds and registers the table for the abstract WebGridToolbarContent type. That type is the
 * element type of the toolbar Tools collection and the starting fill for WebGridToolbarActions. No
 * constructor is registered for it.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;


    public class WebGridToolbarContentDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
			// Holds the two tag names igc-grid-toolbar-actions and igc-grid-toolbar-title in one
			// comma-separated string; WebGridToolbarActions keeps this entry when it builds on
			// this fill.
			metadata["__tagNameWCSubstitutable"] = "String:igc-grid-toolbar-actions,igc-grid-toolbar-title";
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
            metadata["__qualifiedNameTS"] = "String:GridToolbarContent";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-content";
            metadata["__manageCollectionInMarkup"] = "Boolean";
            metadata["Name"] = "String";
            RegisterOtherMetadata(metadata);
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.Register("WebGridToolbarContent", _metadata);
        }
    }
}
