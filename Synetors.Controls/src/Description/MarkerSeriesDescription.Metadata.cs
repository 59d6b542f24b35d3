/*
 * Builds the metadata for the abstract MarkerSeries description by layering marker properties over
 * the general series metadata. Register first registers the base series metadata. It then fills
 * this type's own static map, which holds the series entries plus the marker ones, and registers
 * that map under MarkerSeries. No factory is registered, matching the description class being
 * abstract.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;


using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Styling;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
	public class MarkerSeriesDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		#region Initialization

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
			// Base entries go in first so that any marker key with the same name overwrites the
			// series value.
			SeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["MarkerType"] = "ExportedType:string:MarkerType";
			metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
			metadata["ActualMarkerType"] = "ExportedType:string:MarkerType";
			metadata["ActualMarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
			metadata["IsCustomMarkerCircular"] = "Boolean";
			metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
			metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
			metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
			metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
			// Templates are carried as DataRef references with an object value type rather than as
			// inline values.
			metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
			metadata["MarkerThickness"] = "Number:double";
			metadata["MarkerSize"] = "Number:double";
			metadata["ActualMarkerTemplateRef"] = "(w:ActualMarkerTemplate,p:ActualMarkerTemplate)DataRef::object";
			metadata["MarkerBrush"] = "Brush";
			metadata["ActualMarkerBrush"] = "Brush";
			metadata["MarkerOutline"] = "Brush";
			metadata["ActualMarkerOutline"] = "Brush";
        }

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			SeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// There is no RegisterDescriptionConstructor call, because MarkerSeriesDescription
			// cannot be instantiated.
			context.Register("MarkerSeries", _metadata);
        }

		#endregion

	}
}
