using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TemplateHeaderCellInfoDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TemplateHeaderCellInfoDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            TemplateCellInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["IsFilterUIVisible"] = "Boolean";
        }

        /// <summary>
        /// Registers the TemplateHeaderCellInfo metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            TemplateCellInfoDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TemplateHeaderCellInfo", () => { return new TemplateHeaderCellInfoDescription();});
            context.Register("TemplateHeaderCellInfo", _metadata);
        }

        #endregion
    }
}
