using System.Collections.Generic;
using System.Runtime.CompilerServices;
//----------------------------------------------------------------------
// ScatterPolylineSeriesDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterPolylineSeriesDescriptionMetadata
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
		}
		public static void Register(TypeDescriptionContext context)
		{
			ShapeSeriesBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ScatterPolylineSeries", () => new ScatterPolylineSeriesDescription());
			context.Register("ScatterPolylineSeries", _metadata);
		}
	}
}
// ScatterPolylineSeriesDescription Ends
//----------------------------------------------------------------------
// ScatterPolylineSeriesDescriptionModule Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate]
	public class ScatterPolylineSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterPolylineSeriesDescriptionMetadata.Register(context);
		}
	}
}
// ScatterPolylineSeriesDescriptionModule Ends
//----------------------------------------------------------------------
