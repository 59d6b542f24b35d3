// WebGridGroupingStrategyDescription.cs

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A class is responsible for the description for WebGridGroupingStrategy
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebGridGroupingStrategyDescription : WebGridSortingStrategyDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override String Type { get { return "WebGridGroupingStrategy"; } }
    }

    /// <summary>
    /// A class is responsible for loading the metadata for WebGridGroupingStrategy
    /// </summary>
    public class WebGridGroupingStrategyDescriptionMetadata
    {
        /// <summary>
        /// Shared across contexts; the sorting strategy entries are copied in when this is first
        /// filled.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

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
            // Inherited entries are copied first, and the lines below override the name and
            // package.
            WebGridSortingStrategyDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:GridGroupingStrategy";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Marked as a plain object instead of a marshal by value type.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
        }

        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // The sorting strategy must be registered before the derived grouping strategy.
            WebGridSortingStrategyDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "WebGridGroupingStrategy",
                () => (new WebGridGroupingStrategyDescription())
            );
            context.Register("WebGridGroupingStrategy", _metadata);
        }
    }
}
