/*
 * Registers range area series metadata under "RangeAreaSeries", with a constructor for
 * RangeAreaSeriesDescription. FillMetadata adds no keys of its own, so the dictionary holds only
 * the horizontal range category series entries. It is still a separate dictionary instance from
 * the base class's.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RangeAreaSeriesDescriptionMetadata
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
		}

		public static void Register(TypeDescriptionContext context)
		{
            HorizontalRangeCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RangeAreaSeries", () => new RangeAreaSeriesDescription());
			context.Register("RangeAreaSeries", _metadata);
		}
	}
}
