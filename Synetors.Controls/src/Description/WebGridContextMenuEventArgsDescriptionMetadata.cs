/*
 * Registers the context-menu event-args description with a TypeDescriptionContext. A static
 * dictionary mapping keys to type tags is built once, the context is marked as having seen it, and
 * the Detail type's metadata is registered as a dependency. Register then adds a parameterless
 * constructor factory and the dictionary under "WebGridContextMenuEventArgs", which matches the
 * description's Type value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.TextFormatting;
using Synetors.Samples.Framework;
using Synetors.Framework;
using Synetors.Collections;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
        public class WebGridContextMenuEventArgsDescriptionMetadata
        {
            /// <summary>
            /// Shared by every context; built on the first EnsureMetadata call and reused
            /// afterwards.
            /// </summary>
            static private System.Collections.Generic.Dictionary<string, string> _metadata;

            static private void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }

                // A context that already holds this dictionary skips the marking and the nested
                // registration, but Register still adds the constructor and metadata again.
                if (context.HasMetadata(_metadata))
                    return;

                // Marking comes before the nested Register, so the context records this type
                // before any dependent registration runs.
                context.MarkSeen(_metadata);

                WebGridContextMenuEventArgsDetailDescriptionMetadata.Register(context);
            }
  
            internal static void FillMetadata(Dictionary<string,string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:GridContextMenuEventArgs";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                metadata["__marshalByValue"] = "Boolean";
                metadata["__skipSuffix"] = "Boolean";
                metadata["Detail"] = "ExportedType:WebGridContextMenuEventArgsDetail";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                {
                    context.RegisterDescriptionConstructor("WebGridContextMenuEventArgs", () => new WebGridContextMenuEventArgsDescription());
                }

                context.Register("WebGridContextMenuEventArgs", _metadata);
            }
        }
}
