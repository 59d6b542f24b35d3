/*
 * Registers ToolActionSeparatorInfo metadata, made of the ToolActionInfo entries plus Size and
 * IsGroupHeaderSeparator. Register passes the ToolActionInfo base to the context first. It then
 * builds or reuses the static dictionary, and finally registers a factory for
 * ToolActionSeparatorInfoDescription and the dictionary under the type name.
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

    public class ToolActionSeparatorInfoDescriptionMetadata
    {
        /// <summary>
        /// Assigned only while null, so every context gets the same instance.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // An early return here skips only MarkSeen. Register still completes both
            // registrations.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries first; the two keys below then overwrite any same-named base entry.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["Size"] = "Number:double";
            metadata["IsGroupHeaderSeparator"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The ToolActionInfo base is handed to the context ahead of this type.
            ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            // The factory returns a new ToolActionSeparatorInfoDescription on each call.
            context.RegisterDescriptionConstructor("ToolActionSeparatorInfo", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionSeparatorInfoDescription();
                });
            context.Register("ToolActionSeparatorInfo", _metadata);
        }
    }
}
#pragma warning restore 1591
