/*
 * Lists, by key and type string, the properties an anchored radial series adds to the radial base
 * description, and registers them with a TypeDescriptionContext. FillMetadata writes the radial
 * base entries first and then its own, so same-named keys here override the inherited ones.
 * Register registers the radial base first and then this type's dictionary. No constructor
 * delegate is registered, because the matching description class is abstract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
using System.Windows.Media;
namespace Synetors.Controls.Description {

    /// <summary>
    /// Metadata for description.
    /// </summary>
    public class AnchoredRadialSeriesDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The static dictionary is filled only once, on the first call. Each context is then
        /// checked and marked seen only if it does not already report having it.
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

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.RadialBaseDescriptionMetadata.FillMetadata(metadata);
            // Only bool properties are typed "Boolean"; the Number entries carry the C# numeric
            // type after the colon.
            metadata["UseCategoryNormalizedValues"] = "Boolean";
            metadata["ValueMemberPath"] = "String";
            metadata["HighlightedValueMemberPath"] = "String";
            metadata["ValueMemberAsLegendLabel"] = "String";
            metadata["ValueMemberAsLegendUnit"] = "String";
            metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
            // Fourteen semicolon-separated names, the same list the anchored category series
            // metadata uses.
            metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
            metadata["TrendLineBrush"] = "Brush";
            metadata["ActualTrendLineBrush"] = "Brush";
            metadata["TrendLineThickness"] = "Number:double";
            metadata["TrendLineDashArray"] = "DoubleCollection:double";
            metadata["TrendLinePeriod"] = "Number:int";
            // Typed "Number:int" to match the int TrendLineZIndex property.
            metadata["TrendLineZIndex"] = "Number:int";
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.RadialBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The key "AnchoredRadialSeries" equals the Type string of
            // AnchoredRadialSeriesDescription.
            context.Register("AnchoredRadialSeries", _metadata);


        }
    }
}
