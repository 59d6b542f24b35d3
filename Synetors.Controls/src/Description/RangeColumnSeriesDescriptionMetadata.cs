/*
 * Registers range column series metadata under "RangeColumnSeries", with a constructor for
 * RangeColumnSeriesDescription. The horizontal range category series is registered first. The
 * dictionary is then built once from the horizontal range category entries plus RadiusX and
 * RadiusY as doubles.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RangeColumnSeriesDescriptionMetadata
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
			HorizontalRangeCategorySeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["RadiusX"] = "Number:double";
			metadata["RadiusY"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
            HorizontalRangeCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RangeColumnSeries", () => new RangeColumnSeriesDescription());
			context.Register("RangeColumnSeries", _metadata);
		}
	}
}
