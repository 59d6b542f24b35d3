/*
 * Registers ToolActionTextInput metadata, made of the ToolAction base entries plus a String Value
 * key. Register passes the base type to the context first. It then builds or reuses the static
 * dictionary, and finally registers a ToolActionTextInputDescription factory and the dictionary
 * under "ToolActionTextInput".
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

    public class ToolActionTextInputDescriptionMetadata
    {
        /// <summary>
        /// Built on the first Register call and reused for every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already reports this dictionary skips only MarkSeen. Register still
            // finishes.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base keys are copied first, so Value would overwrite a same-named base entry.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata["Value"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The ToolAction base reaches the context before this type.
            ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionTextInput", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionTextInputDescription();
                });
            // The key matches the Type string of ToolActionTextInputDescription.
            context.Register("ToolActionTextInput", _metadata);
        }
    }
}
#pragma warning restore 1591
