/*
 * Registers radial line series metadata under "RadialLineSeries", with a constructor for
 * RadialLineSeriesDescription. The anchored radial series is registered first. The shared
 * dictionary is then built once from the anchored entries plus one enum-style property.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RadialLineSeriesDescriptionMetadata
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
			  return;

			context.MarkSeen(_metadata); 

		}

              
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			AnchoredRadialSeriesDescriptionMetadata.FillMetadata(metadata);
			// The description holds UnknownValuePlotting as a string, and the @names entry lists
			// the two names it can take, LinearInterpolate and DontPlot.
			metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
			metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
		}

		public static void Register(TypeDescriptionContext context)
		{
            AnchoredRadialSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RadialLineSeries", () => new RadialLineSeriesDescription());
			context.Register("RadialLineSeries", _metadata);
		}
	}
}
