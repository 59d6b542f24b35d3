/*
 * Describes LineSeries for a TypeDescriptionContext by extending the base series metadata.
 * FillMetadata copies the HorizontalAnchoredCategorySeries entries into the map first and then
 * adds its own. Register registers the base type before this one.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LineSeriesDescription.</summary>
    public class LineSeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Runs before this class's own entries, so any key also set below overwrites the base
            // value, not the other way round.
            Synetors.Controls.Description.HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
            // The @names entry lists the accepted names separated by semicolons, here
            // LinearInterpolate and DontPlot.
            metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
        }
        
        /// <summary>Registers the describers for LineSeriesDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            // On every call, the base registration happens before this type's own registration.
            Synetors.Controls.Description.HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LineSeries", delegate() { return new LineSeriesDescription(); });
            context.Register("LineSeries", _metadata);
        }
    }
}
