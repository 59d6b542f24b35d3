/*
 * Registers "RadialAreaSeries" with a context. The base anchored radial types are registered
 * first. A static table is then filled once with the base entries plus an exported-type entry for
 * UnknownValuePlotting and its names list. It is marked seen unless already present, and then
 * registered with a RadialAreaSeriesDescription factory under the type name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class RadialAreaSeriesDescriptionMetadata
    {
        /// <summary>
        /// Created and filled only on the first EnsureMetadata call and reused for every context
        /// afterwards.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            AnchoredRadialSeriesDescriptionMetadata.FillMetadata(metadata);

            metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
            // A companion key formed by appending "@names" to the property name. Its value is a
            // semicolon-separated list, here two names, that goes with the "ExportedType" entry
            // above.
            metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
        }

        public static void Register(TypeDescriptionContext context)
        {
            AnchoredRadialSeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "RadialAreaSeries",
                () => { return new RadialAreaSeriesDescription(); });

            context.Register("RadialAreaSeries", _metadata);
        }
    }
}
