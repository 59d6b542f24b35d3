// WebGridEditingActionsDescriptionMetadata.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A class is responsible for loading the metadata for WebGridEditingActions
    /// </summary>
    public class WebGridEditingActionsDescriptionMetadata
    {
        /// <summary>
        /// Built once on the first Register and then shared by every context passed in. Each
        /// context receives this same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The context is asked whether it already knows this dictionary instance. Only on the
            // first visit is the dictionary marked as seen.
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
            // The base keys are written first, so any key also assigned below ends up with this
            // type's value.
            WebGridActionsBaseDirectiveDescriptionMetadata.FillMetadata(metadata);

        metadata["__qualifiedNameTS"] = "String:GridEditingActions";
        metadata["__tagNameWC"] = "String:igc-grid-editing-actions";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        // A __skipSuffix entry left by the base fill is dropped, so this type's metadata carries
        // no such flag.
        if (metadata.ContainsKey("__skipSuffix"))
            metadata.Remove("__skipSuffix");
        // The four row actions are described as plain Boolean properties, keyed by their property
        // names.
        metadata["AddRow"] = "Boolean";
        metadata["EditRow"] = "Boolean";
        metadata["DeleteRow"] = "Boolean";
        metadata["AddChild"] = "Boolean";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The base metadata is registered before this type's own entries, so it is already in
            // the context when this type's name is added.
            WebGridActionsBaseDirectiveDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            // The factory builds a new, empty description object each time it is invoked for this
            // name.
            context.RegisterDescriptionConstructor(
                "WebGridEditingActions",
                () => (new WebGridEditingActionsDescription())
            );
            context.Register("WebGridEditingActions", _metadata);
        }
    }

    /// <summary>
    /// WebGridEditingActions module
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscate]
    public class WebGridEditingActionsDescriptionModule
    {
        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Load dependent modules
            WebGridActionsBaseDirectiveDescriptionModule.Register(context);
            // Its Register calls the base metadata's Register again, so that call runs twice on
            // this path. EnsureMetadata skips only its own marking step; the constructor and
            // context.Register calls are repeated.
            WebGridEditingActionsDescriptionMetadata.Register(context);
        }
    }
}
