using System.Collections.Generic;
using System.Runtime.CompilerServices;
//----------------------------------------------------------------------
// ScatterPolygonSeriesDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterPolygonSeriesDescriptionMetadata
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
			StyleDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			ShapeSeriesBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["ShapeStyle"] = "ExportedType:Style";
			metadata["MarkerType"] = "ExportedType:string:MarkerType";
			metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
			metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
			metadata["MarkerThickness"] = "Number:double";
			metadata["ActualMarkerTemplateRef"] = "(w:ActualMarkerTemplate,p:ActualMarkerTemplate)DataRef::object";
			metadata["MarkerBrush"] = "Brush";
			metadata["ActualMarkerBrush"] = "Brush";
			metadata["MarkerOutline"] = "Brush";
			metadata["ActualMarkerOutline"] = "Brush";
			metadata["MarkerCollisionAvoidance"] = "ExportedType:string:CollisionAvoidanceType";
			metadata["MarkerCollisionAvoidance@names"] = "None;Omit;Fade;OmitAndShift;FadeAndShift";
			metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
			metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
			metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
			metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
		}
		public static void Register(TypeDescriptionContext context)
		{
			ShapeSeriesBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ScatterPolygonSeries", () => new ScatterPolygonSeriesDescription());
			context.Register("ScatterPolygonSeries", _metadata);
		}
	}
}
// ScatterPolygonSeriesDescription Ends
//----------------------------------------------------------------------
// ScatterPolygonSeriesDescriptionModule Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate]
	public class ScatterPolygonSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterPolygonSeriesDescriptionMetadata.Register(context);
		}
	}
}
// ScatterPolygonSeriesDescriptionModule Ends
//----------------------------------------------------------------------
