/*
 * Registers ToolActionSubPanel metadata, made of the ToolAction base entries plus ItemSpacing.
 * Register passes the base type to the context first. It then builds or reuses the static
 * dictionary, and finally registers a ToolActionSubPanelDescription factory and the dictionary
 * under "ToolActionSubPanel".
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

    public class ToolActionSubPanelDescriptionMetadata
    {
        /// <summary>
        /// Built on the first Register call and then shared by every later context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A repeat context only skips MarkSeen. Registration below in Register still runs.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries are copied first, so ItemSpacing would overwrite a same-named base key.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata["ItemSpacing"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {   
            // The base type reaches the context before this one.
            ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            // A new description object is returned on each factory call.
            context.RegisterDescriptionConstructor("ToolActionSubPanel", 
                () => { 
                    return new Synetors.Controls.Description.ToolActionSubPanelDescription();
                });
            context.Register("ToolActionSubPanel", _metadata);
        }
    }
}
#pragma warning restore 1591
