/*
 * Builds the layout-change event-args table and registers it with a factory under
 * "WebLayoutChangeEventArgs". The table flags __marshalByValue and types Detail as an exported
 * detail type. The first time a context lacks the table, the detail type's metadata is registered
 * too, so Detail's type is described in that context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebLayoutChangeEventArgsDescriptionMetadata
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
            // Reached only when the context had not marked this table; because marking comes
            // first, a repeat Register does not register the detail type again.
            WebLayoutChangeEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:LayoutChangeEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebLayoutChangeEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebLayoutChangeEventArgs", () => { return new WebLayoutChangeEventArgsDescription(); });
            context.Register("WebLayoutChangeEventArgs", _metadata);
        }
    }
}
