/*
 * Registers the grid-created detail description, layering it over the base event-detail metadata.
 * FillMetadata copies the base entries first and then sets its own. Register registers the base
 * type before running its own EnsureMetadata, constructor factory and dictionary registration.
 * EnsureMetadata also registers the hierarchical grid metadata that the Grid entry refers to.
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
using Synetors.DataSources;
using System.Xml.Serialization;

namespace Synetors.Controls.Description
{
        public class WebGridCreatedEventArgsDetailDescriptionMetadata
        {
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

                // Grid is tagged ExportedType:WebHierarchicalGrid, so that type's metadata is
                // registered as a dependency.
                WebHierarchicalGridDescriptionMetadata.Register(context);
            }
  
            internal static void FillMetadata(Dictionary<string,string> metadata)
            {
// Base entries go in first, so any key set below replaces the base value. For example, a base
// __qualifiedNameTS would end up as "String:GridCreatedEventArgsDetail".
WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
                metadata["__qualifiedNameTS"] = "String:GridCreatedEventArgsDetail";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                metadata["__marshalByValue"] = "Boolean";
                metadata["__skipSuffix"] = "Boolean";
                metadata["ParentID"] = "Unknown";
                metadata["Grid"] = "ExportedType:WebHierarchicalGrid";
                metadata["ParentRowData"] = "Unknown";
            }

            public static void Register(TypeDescriptionContext context)
            {
// Runs on every Register call, ahead of the HasMetadata check in EnsureMetadata, so it is not
// skipped for a context that has already seen this type.
WebBaseEventArgsDetailDescriptionMetadata.Register(context);
                EnsureMetadata(context);
                {
                    context.RegisterDescriptionConstructor("WebGridCreatedEventArgsDetail", () => new WebGridCreatedEventArgsDetailDescription());
                }

                context.Register("WebGridCreatedEventArgsDetail", _metadata);
            }
        }
}
