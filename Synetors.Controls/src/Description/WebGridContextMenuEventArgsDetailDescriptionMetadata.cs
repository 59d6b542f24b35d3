/*
 * Registers the context-menu detail description with a TypeDescriptionContext and pulls in the
 * descriptions it refers to. The static dictionary is filled once. Then, for each context,
 * EnsureMetadata checks HasMetadata, marks the dictionary seen, and registers the cell and row
 * type metadata. Register follows with the constructor factory and the dictionary under
 * "WebGridContextMenuEventArgsDetail".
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
        public class WebGridContextMenuEventArgsDetailDescriptionMetadata
        {
            /// <summary>
            /// Lives for the process and is shared by every context.
            /// </summary>
            static private System.Collections.Generic.Dictionary<string, string> _metadata;

            static private void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }

                if (context.HasMetadata(_metadata))
                    return;

                context.MarkSeen(_metadata);

                // Cell and Row are registered because their entries below are ExportedType tags
                // naming those types; Event needs no registration because it is tagged Unknown.
                WebCellTypeDescriptionMetadata.Register(context);
                WebRowTypeDescriptionMetadata.Register(context);
            }
  
            /// <summary>
            /// Each value is a type tag, in some entries followed by a colon and a value such as
            /// "String:grids"; the bare "Boolean" entries carry only the tag.
            /// </summary>
            internal static void FillMetadata(Dictionary<string,string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:GridContextMenuEventArgsDetail";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                metadata["__marshalByValue"] = "Boolean";
                metadata["__skipSuffix"] = "Boolean";
                metadata["Cell"] = "ExportedType:WebCellType";
                metadata["Event"] = "Unknown";
                metadata["Row"] = "ExportedType:WebRowType";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                {
                    context.RegisterDescriptionConstructor("WebGridContextMenuEventArgsDetail", () => new WebGridContextMenuEventArgsDetailDescription());
                }

                context.Register("WebGridContextMenuEventArgsDetail", _metadata);
            }
        }
}
