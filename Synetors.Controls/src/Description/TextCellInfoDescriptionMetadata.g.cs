using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TextCellInfoDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TextCellInfoDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            CellInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["TextValue"] = "String";
        }

        /// <summary>
        /// Registers the TextCellInfo metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            CellInfoDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TextCellInfo", () => { return new TextCellInfoDescription();});
            context.Register("TextCellInfo", _metadata);
        }

        #endregion
    }
}
