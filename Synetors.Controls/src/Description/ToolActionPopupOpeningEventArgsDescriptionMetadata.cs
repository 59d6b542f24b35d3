/*
 * Registers the ToolActionPopupOpeningEventArgs type with a TypeDescriptionContext. EnsureMetadata
 * fills a static dictionary with SourceAction and Cancel, then registers ToolAction metadata if
 * the context does not already report the dictionary. Register then adds a factory that creates
 * ToolActionPopupOpeningEventArgsDescription and stores the dictionary under the type name.
 */
#pragma warning disable
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Xml.Serialization;
using Synetors.Controls.Description;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1591

    public class ToolActionPopupOpeningEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already reports this dictionary skips MarkSeen and the ToolAction
            // registration.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

            ToolActionDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // SourceAction is an ExportedType of ToolAction, matching the
            // ToolActionDescription-typed property. That is why EnsureMetadata registers
            // ToolActionDescriptionMetadata.
            metadata["SourceAction"] = "ExportedType:ToolAction";
            metadata["Cancel"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            EnsureMetadata(context);

            // The registration key matches the Type string returned by
            // ToolActionPopupOpeningEventArgsDescription.
            context.RegisterDescriptionConstructor("ToolActionPopupOpeningEventArgs", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionPopupOpeningEventArgsDescription();
                });
            context.Register("ToolActionPopupOpeningEventArgs", _metadata);
        }
    }
}
#pragma warning restore 1591
