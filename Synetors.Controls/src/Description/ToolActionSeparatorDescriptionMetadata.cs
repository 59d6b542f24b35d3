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

    public class ToolActionSeparatorDescriptionMetadata
    {
        /// <summary>
        /// Built once, while null, and reused for every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Only MarkSeen is skipped on this path. The factory and dictionary are still
            // registered by Register.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base keys are copied first, so these two keys overwrite any base key with the same
            // name.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            // Number:double matches the double-typed Size property of
            // ToolActionSeparatorDescription.
            metadata["Size"] = "Number:double";
            metadata["IsGroupHeaderSeparator"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The ToolAction base is registered before the separator.
            ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionSeparator", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionSeparatorDescription();
                });
            context.Register("ToolActionSeparator", _metadata);
        }
    }
}
#pragma warning restore 1591
