using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TemplateSectionHeaderDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TemplateSectionHeaderDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            TemplateSectionHeaderCellUpdatingEventArgsDescriptionMetadata.Register(context);
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            SectionHeaderDescriptionMetadata.FillMetadata(metadata);
            metadata["CellUpdatingRef"] = "EventRef:TemplateSectionHeaderCellUpdatingEventHandler:cellUpdating";
            metadata["CellUpdatingRef@args"] = "TemplateSectionHeaderCellUpdatingEventArgs";
        }

        /// <summary>
        /// Registers the TemplateSectionHeader metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            SectionHeaderDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TemplateSectionHeader", () => { return new TemplateSectionHeaderDescription();});
            context.Register("TemplateSectionHeader", _metadata);
        }

        #endregion
    }
}
