// WebGridPinningActionsDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A class is responsible for the description for WebGridPinningActions
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridPinningActionsDescription : WebGridActionsBaseDirectiveDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override String Type { get { return "WebGridPinningActions"; } }
    }

    /// <summary>
    /// A class is responsible for loading the metadata for WebGridPinningActions
    /// </summary>
    public class WebGridPinningActionsDescriptionMetadata
    {
        /// <summary>
        /// Created on first use and reused for every later context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the dictionary once, then marks it seen in a context that does not yet know it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The return and the mark step are the whole effect here; no dependency registration
            // follows.
            if (context.HasMetadata(_metadata))
                return;
            else
                context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Fills the metadata
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base actions keys are written first, so the entries below replace any duplicates
            // with this type's values.
            WebGridActionsBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
            // No property keys are added after this point; only type-level entries such as the
            // qualified and tag names.
            metadata["__qualifiedNameTS"] = "String:GridPinningActions";
            metadata["__tagNameWC"] = "String:igc-grid-pinning-actions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // A __skipSuffix flag from the base fill is removed, so this type's metadata carries
            // no such flag.
            if (metadata.ContainsKey("__skipSuffix"))
                metadata.Remove("__skipSuffix");
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The base actions metadata is registered before this type, so it is already in the
            // context when this name is added.
            WebGridActionsBaseDirectiveDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            // The factory returns a new pinning-actions description on each call.
            context.RegisterDescriptionConstructor(
                "WebGridPinningActions",
                () => (new WebGridPinningActionsDescription())
            );
            // Registers the shared dictionary, which holds the base keys merged with these
            // entries.
            context.Register("WebGridPinningActions", _metadata);
        }
    }
}
