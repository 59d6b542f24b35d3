/*
 * Builds the list-header table, which holds only type-level entries, and registers it with a
 * WebListHeaderDescription factory under "WebListHeader". The dictionary is made once and reused.
 * Register marks it in the context through EnsureMetadata before adding the factory and the table,
 * and no other types are registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebListHeaderDescriptionMetadata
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
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Values are set by indexer, so filling the same dictionary again overwrites entries
        /// rather than throwing.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ListHeader";
            metadata["__tagNameWC"] = "String:igc-list-header";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

        /// <summary>
        /// The key string must stay equal to WebListHeaderDescription.Type.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebListHeader", () => { return new WebListHeaderDescription(); });
            context.Register("WebListHeader", _metadata);
        }
    }
}
