/*
 * Builds the list-item table, with type-level entries plus Selected typed as Boolean, and
 * registers it with a WebListItemDescription factory under "WebListItem". The table is created on
 * the first call and reused. EnsureMetadata marks it the first time a context reports not having
 * it, and no dependent types are registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebListItemDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Returning here skips only the mark, not the registrations in Register.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ListItem";
            metadata["__tagNameWC"] = "String:igc-list-item";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Selected"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebListItem", () => { return new WebListItemDescription(); });
            context.Register("WebListItem", _metadata);
        }
    }
}
