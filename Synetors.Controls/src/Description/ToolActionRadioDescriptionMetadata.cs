/*
 * Registers ToolActionRadio metadata. Its dictionary holds the ToolAction base entries plus the
 * radio's own property types. Register passes the base type to the context first. It then builds
 * or reuses the static dictionary, and finally registers a ToolActionRadioDescription factory and
 * the dictionary under "ToolActionRadio". Unlike the event-args metadata, EnsureMetadata here
 * registers no dependent types.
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

    public class ToolActionRadioDescriptionMetadata
    {
        /// <summary>
        /// Filled once, on the first Register call, and then shared by every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When the context already reports this dictionary, only MarkSeen is skipped. The
            // factory and dictionary registration in Register still run.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first. Indexer assignment replaces existing values, so any key
            // below that also appears in the base set overrides it. The result is the base keys
            // plus 13 radio keys: 5 String or Boolean and 8 Brush.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata["Channel"] = "String";
            metadata["ShorthandTitle"] = "String";
            metadata["IsChecked"] = "Boolean";
            metadata["IsManual"] = "Boolean";
            metadata["IsToggleable"] = "Boolean";
            // The color properties are strings on ToolActionRadioDescription but are typed Brush
            // here, and so is each Actual counterpart.
            metadata["UncheckedBackgroundColor"] = "Brush";
            metadata["ActualUncheckedBackgroundColor"] = "Brush";
            metadata["CheckedBackgroundColor"] = "Brush";
            metadata["ActualCheckedBackgroundColor"] = "Brush";
            metadata["UncheckedBorderColor"] = "Brush";
            metadata["ActualUncheckedBorderColor"] = "Brush";
            metadata["CheckedBorderColor"] = "Brush";
            metadata["ActualCheckedBorderColor"] = "Brush";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The base type is handed to the context before this type's own metadata.
            ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionRadio", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionRadioDescription();
                });
            context.Register("ToolActionRadio", _metadata);
        }
    }
}
#pragma warning restore 1591
