using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TemplateSectionHeaderCellInfoDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TemplateSectionHeaderCellInfoDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            SectionHeaderCellInfoDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Registers the TemplateSectionHeaderCellInfo metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            SectionHeaderCellInfoDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TemplateSectionHeaderCellInfo", () => { return new TemplateSectionHeaderCellInfoDescription();});
            context.Register("TemplateSectionHeaderCellInfo", _metadata);
        }

        #endregion
    }
}
