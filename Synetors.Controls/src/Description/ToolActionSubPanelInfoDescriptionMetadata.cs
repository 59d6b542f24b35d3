/*
 * Registers ToolActionSubPanelInfo metadata, made of the ToolActionInfo entries plus ItemSpacing.
 * Register passes the ToolActionInfo base to the context first. It then builds or reuses the
 * static dictionary, and finally registers a ToolActionSubPanelInfoDescription factory and the
 * dictionary under the type name.
 */
#pragma warning disable
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Xml.Serialization;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1591

    public class ToolActionSubPanelInfoDescriptionMetadata
    {
        /// <summary>
        /// Assigned only while null, so all contexts share one instance.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Returning early skips MarkSeen only. The factory and the dictionary are still
            // registered afterwards.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries first; ItemSpacing, typed Number:double, matches the double property on
            // the description.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["ItemSpacing"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The ToolActionInfo base is registered ahead of this type.
            ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ToolActionSubPanelInfo", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionSubPanelInfoDescription();
                });
            // The key matches the Type string of ToolActionSubPanelInfoDescription.
            context.Register("ToolActionSubPanelInfo", _metadata);
        }
    }
}
#pragma warning restore 1591
