/*
 * Maps each property that an anchored category series adds on top of a category series to a type
 * string, and registers the result with a TypeDescriptionContext. FillMetadata chains to the
 * category series metadata first and then writes its own keys. Because the dictionary indexer
 * replaces existing entries, a key written here wins over an inherited one of the same name.
 * Register also registers the base type first. Since the description class is abstract, only the
 * metadata is registered under "AnchoredCategorySeries" and no constructor delegate.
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
    public class AnchoredCategorySeriesDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Builds the dictionary on the first call only and keeps it in the static field for all
        /// later contexts. MarkSeen runs only when the context does not already report the
        /// dictionary.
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
            Synetors.Controls.Description.CategorySeriesDescriptionMetadata.FillMetadata(metadata);
            // Plain properties get a single type string. Exported enumeration properties get an
            // "ExportedType:string:<TypeName>" entry plus a companion "@names" key.
            metadata["ValueMemberPath"] = "String";
            metadata["HighlightedValueMemberPath"] = "String";
            metadata["ValueMemberAsLegendLabel"] = "String";
            metadata["ValueMemberAsLegendUnit"] = "String";
            metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
            // The "@names" value is a semicolon-separated list of allowed names; here there are
            // fourteen, from None to WeightedAverage.
            metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
            metadata["TrendLineBrush"] = "Brush";
            metadata["ActualTrendLineBrush"] = "Brush";
            // The part after the colon follows the C# property type: TrendLineThickness is double,
            // TrendLinePeriod is int.
            metadata["TrendLineThickness"] = "Number:double";
            metadata["TrendLineDashArray"] = "DoubleCollection:double";
            metadata["TrendLinePeriod"] = "Number:int";
            metadata["MarkerCollisionAvoidance"] = "ExportedType:string:CategorySeriesMarkerCollisionAvoidance";
            metadata["MarkerCollisionAvoidance@names"] = "None;Omit";
            metadata["ConsolidatedItemHitTestBehavior"] = "ExportedType:string:ConsolidatedItemHitTestBehavior";
            metadata["ConsolidatedItemHitTestBehavior@names"] = "Basic;NearestY";
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.CategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Registered after the base metadata, so the category series entries are already in
            // the context when this type's entries arrive.
            context.Register("AnchoredCategorySeries", _metadata);


        }
    }
}
