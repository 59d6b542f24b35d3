/*
 * Builds the list metadata table, which holds only type-level entries and no properties, and
 * registers it with a WebListDescription factory under "WebList". The table is created on the
 * first call and shared by every context. EnsureMetadata marks it the first time a given context
 * reports not having it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebListDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A repeat call skips just the mark; Register still adds the factory and the table
            // again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:List";
            metadata["__tagNameWC"] = "String:igc-list";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebList", () => { return new WebListDescription(); });
            context.Register("WebList", _metadata);
        }
    }
}
