/*
 * Builds and registers the metadata for the tree selection event detail. FillMetadata lists
 * NewSelection as an array of WebTreeItemDescription with alias TreeItem, and it sets
 * __skipSuffix. The first time a context sees the dictionary, EnsureMetadata marks it and
 * registers WebTreeItemDescriptionMetadata. Register always ends by adding the
 * "WebTreeSelectionEventArgsDetail" constructor and the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeSelectionEventArgsDetailDescription class.
    /// </summary>
    public class WebTreeSelectionEventArgsDetailDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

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

            // Only the item type is registered as a dependency, since the sole property is an
            // array of items.
            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            WebTreeItemDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Unlike the args type above it, this dictionary includes __skipSuffix.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:TreeSelectionEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The array entry names the element description type and the alias TreeItem, which
            // matches the tree item's __qualifiedNameTS value.
            metadata["NewSelection"] = "Array:WebTreeItemDescription:TreeItem";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeSelectionEventArgsDetail",
                () => new WebTreeSelectionEventArgsDetailDescription());
            context.Register("WebTreeSelectionEventArgsDetail", _metadata);
        }


        #endregion
    }
}
