using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class StraightNumericAxisBaseDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                StraightNumericAxisBaseDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            NumericAxisBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["ScaleMode"] = "ExportedType:string:NumericScaleMode";
            metadata["ScaleMode@names"] = "Linear;Logarithmic";
        }

        /// <summary>
        /// Registers the StraightNumericAxisBase metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            NumericAxisBaseDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.Register("StraightNumericAxisBase", _metadata);
        }

        #endregion
    }
}
