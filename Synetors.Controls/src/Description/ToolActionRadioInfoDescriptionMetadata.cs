/*
 * Registers ToolActionRadioInfo metadata. The dictionary combines the ToolActionInfo entries with
 * four radio keys. Register passes the ToolActionInfo base type to the context first. It then
 * builds or reuses the static dictionary, and finally registers a ToolActionRadioInfoDescription
 * factory and the dictionary under "ToolActionRadioInfo".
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

    public class ToolActionRadioInfoDescriptionMetadata
    {
        /// <summary>
        /// Filled on the first Register call and then shared by every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When the context already reports this dictionary, MarkSeen is skipped but
            // registration in Register continues.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries come first, so a matching key below would overwrite the base value.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            // These four keys match the four properties of ToolActionRadioInfoDescription. Unlike
            // ToolActionRadio, there is no IsManual or color entry.
            metadata["IsChecked"] = "Boolean";
            metadata["IsToggleable"] = "Boolean";
            metadata["Channel"] = "String";
            metadata["ShorthandTitle"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The base type reaches the context before this one.
            ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionRadioInfo", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionRadioInfoDescription();
                });
            context.Register("ToolActionRadioInfo", _metadata);
        }
    }
}
#pragma warning restore 1591
