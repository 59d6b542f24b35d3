using System.Collections.Generic;
using System.Runtime.CompilerServices;
//----------------------------------------------------------------------
// ScatterLineSeriesDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterLineSeriesDescriptionMetadata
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
			ScatterBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
			metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
		}
		public static void Register(TypeDescriptionContext context)
		{
			ScatterBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ScatterLineSeries", () => new ScatterLineSeriesDescription());
			context.Register("ScatterLineSeries", _metadata);
		}
	}
}
// ScatterLineSeriesDescription Ends
//----------------------------------------------------------------------
// ScatterLineSeriesDescriptionModule Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate]
	public class ScatterLineSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterLineSeriesDescriptionMetadata.Register(context);
		}
	}
}
// ScatterLineSeriesDescriptionModule Ends
//----------------------------------------------------------------------
