using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TemplateHeaderDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TemplateHeaderDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            TemplateHeaderCellUpdatingEventArgsDescriptionMetadata.Register(context);
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            HeaderDescriptionMetadata.FillMetadata(metadata);
            metadata["CellUpdatingRef"] = "EventRef:TemplateHeaderCellUpdatingEventHandler:cellUpdating";
            metadata["CellUpdatingRef@args"] = "TemplateHeaderCellUpdatingEventArgs";
        }

        /// <summary>
        /// Registers the TemplateHeader metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            HeaderDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TemplateHeader", () => { return new TemplateHeaderDescription();});
            context.Register("TemplateHeader", _metadata);
        }

        #endregion
    }
}
