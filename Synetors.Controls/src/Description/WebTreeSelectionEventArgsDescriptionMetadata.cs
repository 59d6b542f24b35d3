/*
 * Builds and registers the metadata for tree selection event args. The first time a context sees
 * the dictionary, EnsureMetadata marks it and registers the detail type's metadata, which in turn
 * registers WebTreeItem. This gives the chain args, then detail, then item. Register then always
 * adds the "WebTreeSelectionEventArgs" constructor and the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeSelectionEventArgsDescription class.
    /// </summary>
    public class WebTreeSelectionEventArgsDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// The dictionary is created and filled once; later calls only run the per-context check.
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

            // Marking first means that if the dependency chain returns here, it ends at the
            // HasMetadata check.
            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            WebTreeSelectionEventArgsDetailDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:TreeSelectionEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // The ExportedType name must match the name
            // WebTreeSelectionEventArgsDetailDescriptionMetadata registers,
            // "WebTreeSelectionEventArgsDetail".
            metadata["Detail"] = "ExportedType:WebTreeSelectionEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeSelectionEventArgs",
                () => new WebTreeSelectionEventArgsDescription());
            context.Register("WebTreeSelectionEventArgs", _metadata);
        }


        #endregion
    }
}
