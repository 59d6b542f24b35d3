/*
 * Builds and registers the metadata for the tree grid description. FillMetadata first copies in
 * the base grid entries, then adds or overwrites the tree grid's own keys. It removes an inherited
 * __skipSuffix and lastly applies RegisterOtherMetadata. EnsureMetadata fills the shared static
 * dictionary once. The first time a context has not yet seen it, EnsureMetadata marks it and
 * registers the toolbar and record types it depends on. Register runs the base registration first,
 * then this, then adds the constructor and the dictionary under "WebTreeGrid".
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for WebTreeGridDescription class.
    /// </summary>
    public class WebTreeGridDescriptionMetadata
    {
        #region Fields

        /// <summary>
        /// Built on first use and kept for the life of the process; the same instance is handed to
        /// every context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        #endregion

        #region Metadata

        /// <summary>
        /// Called last in FillMetadata, so its values win over any earlier ones. Three of its keys
        /// repeat values already set in FillMetadata; only __deferAttachWC is new.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["__deferAttachWC"] = "Boolean";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        }

        /// <summary>
        /// Runs only when EnsureMetadata gets past its HasMetadata check, so each context registers
        /// these toolbar types through this path once.
        /// </summary>
        private static void RegisterOtherTypes(TypeDescriptionContext context)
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

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The early return skips only the marking and the dependency registration; Register
            // still goes on to add the constructor and metadata afterwards.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // The mark is set before any dependency is registered, so a chain of registrations
            // that leads back here meets the HasMetadata check with the mark already in place.
            context.MarkSeen(_metadata);

            RegisterOtherTypes(context);

            WebTreeGridRecordDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Base entries are written first so that the tree grid entries below overwrite any shared
        /// keys, such as __qualifiedNameTS.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            WebGridBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:TreeGrid";
            metadata["__tagNameWC"] = "String:igc-tree-grid";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Drops __skipSuffix if the base fill added it, so the tree grid dictionary never
            // carries it, while the record and detail types set it explicitly.
            if (metadata.ContainsKey("__skipSuffix"))
            {
                metadata.Remove("__skipSuffix");
            }

            // Keys without a leading "__" are the property names of WebTreeGridDescription and
            // must match the strings its setters pass to MarkDirty.
            metadata["ChildDataKey"] = "String";
            metadata["ForeignKey"] = "String";
            metadata["HasChildrenKey"] = "String";
            metadata["CascadeOnDelete"] = "Boolean";
            metadata["Id"] = "String";
            metadata["RootRecords"] = "Array:WebTreeGridRecordDescription:TreeGridRecord";
            metadata["ProcessedRootRecords"] = "Array:WebTreeGridRecordDescription:TreeGridRecord";
            metadata["DataRef"] = "(w:Data,p:Data)DataRef::object";
            metadata["ExpansionDepth"] = "Number:double";
            metadata["RowLoadingIndicatorTemplateRef"] = "(w:RowLoadingIndicatorTemplate,p:RowLoadingIndicatorTemplate)TemplateRef::object";

            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Base registration comes first, so the base type is known to the context before the tree
        /// grid adds its own entries.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            // Register creation method
            context.RegisterDescriptionConstructor("WebTreeGrid",
                () => new WebTreeGridDescription());

            context.Register("WebTreeGrid", _metadata);
        }


        #endregion
    }
}
