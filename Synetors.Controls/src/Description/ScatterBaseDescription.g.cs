using System;
using System.Collections.Generic;
//----------------------------------------------------------------------
// ScatterBaseDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterBaseDescriptionMetadata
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
			AssigningScatterStyleEventArgsDescriptionMetadata.Register(context);
			AssigningScatterMarkerStyleEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			MarkerSeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
			metadata["XAxisRef@nameBinding"] = "true";
			metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
			metadata["YAxisRef@nameBinding"] = "true";
			metadata["XMemberPath"] = "String";
			metadata["YMemberPath"] = "String";
			metadata["HighlightedXMemberPath"] = "String";
			metadata["HighlightedYMemberPath"] = "String";
			metadata["XMemberAsLegendLabel"] = "String";
			metadata["YMemberAsLegendLabel"] = "String";
			metadata["XMemberAsLegendUnit"] = "String";
			metadata["YMemberAsLegendUnit"] = "String";
			metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
			metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";
			metadata["TrendLineBrush"] = "Brush";
			metadata["ActualTrendLineBrush"] = "Brush";
			metadata["TrendLineThickness"] = "Number:double";
			metadata["TrendLineDashArray"] = "DoubleCollection:double";
			metadata["TrendLinePeriod"] = "Number:int";
			metadata["MarkerCollisionAvoidance"] = "ExportedType:string:CollisionAvoidanceType";
			metadata["MarkerCollisionAvoidance@names"] = "None;Omit;Fade;OmitAndShift;FadeAndShift";
			metadata["TrendLineZIndex"] = "Number:int";
			metadata["MaximumMarkers"] = "Number:int";
			metadata["ItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
			metadata["ItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";
			metadata["ItemSearchThreshold"] = "Number:int";
			metadata["ActualItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
			metadata["ActualItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";
			metadata["IsCustomScatterStyleAllowed"] = "Boolean";
			metadata["IsCustomScatterMarkerStyleAllowed"] = "Boolean";
			metadata["AssigningScatterStyleRef"] = "EventRef:AssigningScatterStyleEventHandler:assigningScatterStyle";
			metadata["AssigningScatterStyleRef@args"] = "AssigningScatterStyleEventArgs";
			metadata["AssigningScatterMarkerStyleRef"] = "EventRef:AssigningScatterMarkerStyleEventHandler:assigningScatterMarkerStyle";
			metadata["AssigningScatterMarkerStyleRef@args"] = "AssigningScatterMarkerStyleEventArgs";
		}
		public static void Register(TypeDescriptionContext context)
		{
			MarkerSeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("ScatterBase", _metadata);
		}
	}
}
// ScatterBaseDescription Ends
//----------------------------------------------------------------------
