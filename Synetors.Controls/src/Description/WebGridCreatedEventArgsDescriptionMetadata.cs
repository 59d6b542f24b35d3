/*
 * Registers the grid-created event-args description with a TypeDescriptionContext. The shared
 * dictionary is built lazily. EnsureMetadata then skips contexts that already hold it; otherwise
 * it marks the dictionary seen and registers the created-detail metadata it depends on. Register
 * then adds a parameterless constructor factory and the dictionary under
 * "WebGridCreatedEventArgs".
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
        public class WebGridCreatedEventArgsDescriptionMetadata
        {
            static private System.Collections.Generic.Dictionary<string, string> _metadata;

            static private void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }

                // An early return here only skips the marking and the detail registration;
                // Register still re-registers the constructor and the dictionary.
                if (context.HasMetadata(_metadata))
                    return;

                context.MarkSeen(_metadata);

                WebGridCreatedEventArgsDetailDescriptionMetadata.Register(context);
            }
  
            internal static void FillMetadata(Dictionary<string,string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:GridCreatedEventArgs";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                metadata["__marshalByValue"] = "Boolean";
                metadata["__skipSuffix"] = "Boolean";
                // Names the detail type by its Type string; EnsureMetadata registers that type's
                // metadata beforehand.
                metadata["Detail"] = "ExportedType:WebGridCreatedEventArgsDetail";
            }

            /// <summary>
            /// EnsureMetadata has to run first so that _metadata is non-null when it is passed to
            /// context.Register.
            /// </summary>
            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                {
                    context.RegisterDescriptionConstructor("WebGridCreatedEventArgs", () => new WebGridCreatedEventArgsDescription());
                }

                context.Register("WebGridCreatedEventArgs", _metadata);
            }
        }
}
