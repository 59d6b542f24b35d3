using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TemplateCellInfoDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TemplateCellInfoDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            CellInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
        }

        /// <summary>
        /// Registers the TemplateCellInfo metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            CellInfoDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TemplateCellInfo", () => { return new TemplateCellInfoDescription();});
            context.Register("TemplateCellInfo", _metadata);
        }

        #endregion
    }
}
