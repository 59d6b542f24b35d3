/*
 * Builds and registers the metadata for a tree grid record. FillMetadata writes all keys itself,
 * with no base fill, and they include __isPlainObject, __marshalByValue and __skipSuffix.
 * EnsureMetadata creates the static dictionary once, marks it in the context, then calls Register
 * again. Register always ends by adding the "WebTreeGridRecord" constructor and dictionary.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeGridRecordDescription class.
    /// </summary>
    public class WebTreeGridRecordDescriptionMetadata
    {
        #region Fields

        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// The nested Register re-enters EnsureMetadata, and that second pass returns at the
        /// HasMetadata check only if the context reports the dictionary that was just marked. For
        /// one outer Register call, the constructor and Register calls then run twice.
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

            context.MarkSeen(_metadata);

            // the types this type depends on, so that they are added to the Description JSON
            // with $dependencies as well.
            Register(context);

        }

        /// <summary>
        /// Unlike the tree grid, this fill does not start from a base dictionary, so every entry
        /// the record needs appears here.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:TreeGridRecord";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Key"] = "Unknown";
            metadata["Data"] = "Unknown";
            metadata["Children"] = "Array:WebTreeGridRecordDescription:TreeGridRecord";
            // The RecordParent entry has a different form from the plain
            // "ExportedType:WebTreeItem" used for tree item parents; the exact string must be
            // kept.
            metadata["RecordParent"] = "(wc:Parent)ExportedType:WebTreeGridRecord";
            metadata["Level"] = "Number:double";
            metadata["IsFilteredOutParent"] = "Boolean";
            metadata["Expanded"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeGridRecord",
                () => new WebTreeGridRecordDescription());
            context.Register("WebTreeGridRecord", _metadata);
        }


        #endregion
    }
}
