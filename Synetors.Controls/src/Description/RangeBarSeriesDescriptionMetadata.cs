/*
 * Registers range bar series metadata under "RangeBarSeries", with a constructor for
 * RangeBarSeriesDescription. The vertical range category series is registered first. The shared
 * dictionary is then built once from the vertical range category entries plus RadiusX and RadiusY
 * as doubles.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RangeBarSeriesDescriptionMetadata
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
			VerticalRangeCategorySeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["RadiusX"] = "Number:double";
			metadata["RadiusY"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
            VerticalRangeCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RangeBarSeries", () => new RangeBarSeriesDescription());
			context.Register("RangeBarSeries", _metadata);
		}
	}
}
