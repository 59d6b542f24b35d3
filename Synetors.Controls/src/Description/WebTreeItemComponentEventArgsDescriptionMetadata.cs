/*
 * Builds and registers the metadata for tree item component event args. FillMetadata writes a
 * short fixed set of keys, among them a Detail entry that points at WebTreeItem. On the first pass
 * for a context, EnsureMetadata marks the dictionary and then registers
 * WebTreeItemDescriptionMetadata, so the item type is known before this type is added. Register
 * then adds the constructor and the dictionary under "WebTreeItemComponentEventArgs".
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeItemComponentEventArgsDescription class.
    /// </summary>
    public class WebTreeItemComponentEventArgsDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// The static dictionary is filled once and shared, while the HasMetadata check is made per
        /// context.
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

            // Marking before registering WebTreeItem means a registration path that returns here
            // stops at the HasMetadata check.
            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            WebTreeItemDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:TreeItemComponentEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // The ExportedType entry names WebTreeItem, the type registered just above as a
            // dependency; renaming it there requires the same change here.
            metadata["Detail"] = "ExportedType:WebTreeItem";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeItemComponentEventArgs",
                () => new WebTreeItemComponentEventArgsDescription());
            context.Register("WebTreeItemComponentEventArgs", _metadata);
        }


        #endregion
    }
}
