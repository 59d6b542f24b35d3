using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
//----------------------------------------------------------------------
// ScatterContourSeriesDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterContourSeriesDescriptionMetadata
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
			ValueBrushScaleDescriptionMetadata.Register(context);
			ContourValueResolverDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			ScatterTriangulationSeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["ValueMemberPath"] = "String";
			metadata["ValueMemberAsLegendLabel"] = "String";
			metadata["ValueMemberAsLegendUnit"] = "String";
			metadata["FillScale"] = "ExportedType:ValueBrushScale";
			metadata["ActualFillScale"] = "ExportedType:ValueBrushScale";
			metadata["ValueResolver"] = "ExportedType:ContourValueResolver";
		}
		public static void Register(TypeDescriptionContext context)
		{
			ScatterTriangulationSeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ScatterContourSeries", () => new ScatterContourSeriesDescription());
			context.Register("ScatterContourSeries", _metadata);
		}
	}
}
// ScatterContourSeriesDescription Ends
//----------------------------------------------------------------------
// ScatterContourSeriesDescriptionModule Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate]
	public class ScatterContourSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterContourSeriesDescriptionMetadata.Register(context);
		}
	}
}
// ScatterContourSeriesDescriptionModule Ends
//----------------------------------------------------------------------
