using System.Collections.Generic;
using System.Runtime.CompilerServices;
//----------------------------------------------------------------------
// ScatterSeriesDescription Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	public class ScatterSeriesDescriptionMetadata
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
		}
		public static void Register(TypeDescriptionContext context)
		{
			ScatterBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ScatterSeries", () => new ScatterSeriesDescription());
			context.Register("ScatterSeries", _metadata);
		}
	}
}
// ScatterSeriesDescription Ends
//----------------------------------------------------------------------
// ScatterSeriesDescriptionModule Begins
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate]
	public class ScatterSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterSeriesDescriptionMetadata.Register(context);
		}
	}
}
// ScatterSeriesDescriptionModule Ends
//----------------------------------------------------------------------
