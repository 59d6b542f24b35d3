/*
 * Describes the grid head-selector template details type to a TypeDescriptionContext. The string
 * table is created on the first call and reused for every later call and every context. Register
 * marks the table in the context, then adds a factory for
 * WebHeadSelectorTemplateDetailsDescription and the table under "WebHeadSelectorTemplateDetails".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebHeadSelectorTemplateDetailsDescriptionMetadata
    {
        /// <summary>
        /// Created on first use, then shared by every later Register call and every context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Only the mark is skipped when the context already holds this table; Register still
            // adds the factory and the table again afterwards.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Entries are set by indexer, so keys already in the dictionary are replaced instead of
        /// raising a duplicate-key exception.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:HeadSelectorTemplateDetails";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
            metadata["SelectedCount"] = "Number:double";
            metadata["TotalCount"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebHeadSelectorTemplateDetails", () => { return new WebHeadSelectorTemplateDetailsDescription(); });
            context.Register("WebHeadSelectorTemplateDetails", _metadata);
        }
    }
}
