/*
 * Registers the ToolActionPerformedEventArgs type with a TypeDescriptionContext. Register first
 * calls EnsureMetadata, which builds or reuses a static property-to-type dictionary and registers
 * ToolActionEventDetail metadata unless the context already reports this dictionary. Register then
 * adds a description factory and the dictionary under the type name.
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

    public class ToolActionPerformedEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Built on the first Register call and then reused for every later context. It is only
        /// assigned while null, so it is never rebuilt.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // An early return here skips both MarkSeen and the ToolActionEventDetail registration.
            // Register still goes on to add the factory and the dictionary.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

            ToolActionEventDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["IsAggregate"] = "Boolean";
            // Detail and DetailCollection both name ToolActionEventDetail, which is why
            // EnsureMetadata registers that type's metadata.
            metadata["Detail"] = "ExportedType:ToolActionEventDetail";
            metadata["DetailCollection"] = "Collection:ToolActionEventDetail:ToolActionEventDetailCollection:ToolActionEventDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            EnsureMetadata(context);

            // The factory returns a new description object on each call.
            context.RegisterDescriptionConstructor("ToolActionPerformedEventArgs", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionPerformedEventArgsDescription();
                });
            context.Register("ToolActionPerformedEventArgs", _metadata);
        }
    }
}
#pragma warning restore 1591
