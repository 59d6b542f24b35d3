/*
 * Builds and registers the metadata for a tree item. FillMetadata writes the tag name and import
 * keys plus one entry per property, with no base fill. EnsureMetadata fills the shared dictionary
 * once, marks it in the context and then calls Register again. Register always finishes by adding
 * the "WebTreeItem" constructor and the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeItemDescription class.
    /// </summary>
    public class WebTreeItemDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// Shared by every context; only the marking and the nested Register depend on whether this
        /// context has already seen the dictionary.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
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

            // The nested Register returns to EnsureMetadata, and the recursion stops only because
            // HasMetadata then reports the dictionary marked just above.
            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            Register(context);

        }

        /// <summary>
        /// No base fill is called, so all keys for the tree item are written here.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:TreeItem";
            metadata["__tagNameWC"] = "String:igc-tree-item";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // Parent refers to the same type being registered, which is why this type's own
            // Register is used as its dependency step.
            metadata["Parent"] = "ExportedType:WebTreeItem";
            metadata["Level"] = "Number:double";
            metadata["Label"] = "String";
            metadata["Expanded"] = "Boolean";
            metadata["Active"] = "Boolean";
            metadata["Disabled"] = "Boolean";
            metadata["Selected"] = "Boolean";
            metadata["Loading"] = "Boolean";
            metadata["Value"] = "Unknown";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeItem",
                () => new WebTreeItemDescription());
            context.Register("WebTreeItem", _metadata);
        }


        #endregion
    }
}
