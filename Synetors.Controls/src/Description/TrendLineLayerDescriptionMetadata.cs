/*
 * Builds the TrendLineLayer property map on top of the annotation layer map and registers it.
 * Register registers the base type first, then fills and marks its own map, then adds the
 * constructor and map under "TrendLineLayer".
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class TrendLineLayerDescriptionMetadata
	{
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
			// Base entries go in first, so any key also set below ends up with the value assigned
			// in this method.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
			// Keys with an @ suffix attach an extra setting to the property named before the @
			// rather than naming a property of their own.
			metadata["TargetSeriesRef@nameBinding"] = "true";
			metadata["ActualTargetSeriesRef"] = "(w:ActualTargetSeries,p:ActualTargetSeries)DataRef::object";
			metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
			// Fourteen names separated by semicolons, starting with None; adding a trend line kind
			// means extending this list as well as whatever reads the string property.
			metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
			metadata["TrendLinePeriod"] = "Number:int";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Base registration runs before EnsureMetadata, so the annotation layer's entries are
			// in the context before this layer's.
			AnnotationLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TrendLineLayer", () => { return new TrendLineLayerDescription(); });
			context.Register("TrendLineLayer", _metadata);
		}
	}
}
