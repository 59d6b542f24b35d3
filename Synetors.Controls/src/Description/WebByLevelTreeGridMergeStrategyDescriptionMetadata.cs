/*
 * Describes WebByLevelTreeGridMergeStrategy as an extension of the default merge strategy's table
 * and registers it with a factory for WebByLevelTreeGridMergeStrategyDescription. Register files
 * the default strategy first. It then fills this type's table once into a static field and files
 * it under its own key, which matches the Type property of the description class.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebByLevelTreeGridMergeStrategy.
    /// </summary>
    public class WebByLevelTreeGridMergeStrategyDescriptionMetadata
    {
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

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Inherited entries are written first so the lines below replace any inherited entry
            // with the same key.
            WebDefaultMergeStrategyDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:ByLevelTreeGridMergeStrategy";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            // Unlike the button and calendar tables, this type names a grids package, and its
            // import path and type-import path differ from each other.
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            WebDefaultMergeStrategyDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebByLevelTreeGridMergeStrategy", () => new WebByLevelTreeGridMergeStrategyDescription());
            context.Register("WebByLevelTreeGridMergeStrategy", _metadata);
        }
    }
}
