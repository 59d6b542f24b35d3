/*
 * Registers the area series description with a TypeDescriptionContext, on top of the horizontal
 * anchored category series registration. Register runs the base Register first, then
 * EnsureMetadata builds a static dictionary on first use. Finally, a constructor delegate and that
 * dictionary are registered under "AreaSeries".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Metadata for description.
    /// </summary>
    public class AreaSeriesDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared dictionary on the first call only. A context that already reports it is
        /// not marked seen again.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Inherited entries are written first; the one added property, UnknownValuePlotting, goes
        /// in afterwards.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
            // Two allowed names, separated by a semicolon: LinearInterpolate and DontPlot.
            metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Unlike the abstract anchored types, AreaSeriesDescription can be constructed, so a
            // delegate is registered that returns a new instance on each call.
            context.RegisterDescriptionConstructor("AreaSeries", delegate() {
            return new Synetors.Controls.Description.AreaSeriesDescription();
            });
            context.Register("AreaSeries", _metadata);


        }
    }
}
