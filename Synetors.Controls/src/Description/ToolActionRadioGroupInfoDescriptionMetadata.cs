/*
 * Registers ToolActionRadioGroupInfo metadata. The dictionary is built from the ToolActionInfo
 * entries plus SelectedTextStyle and SelectedTextColor. Register passes the ToolActionInfo base to
 * the context first. It then builds or reuses the static dictionary, and finally registers a
 * ToolActionRadioGroupInfoDescription factory and the dictionary under the type name.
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

    public class ToolActionRadioGroupInfoDescriptionMetadata
    {
        /// <summary>
        /// Created only while null, so every context receives the same dictionary instance.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Returning early skips only MarkSeen. The later registrations in Register still
            // happen.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base set here is ToolActionInfo, not ToolAction, matching the description's base
            // class.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["SelectedTextStyle"] = "String";
            // This is String, unlike the Brush used for the same key in the ToolActionRadioGroup
            // metadata.
            metadata["SelectedTextColor"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The base is registered ahead of this type.
            ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionRadioGroupInfo", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionRadioGroupInfoDescription();
                });
            context.Register("ToolActionRadioGroupInfo", _metadata);
        }
    }
}
#pragma warning restore 1591
