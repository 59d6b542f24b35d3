/*
 * Registers radial column series metadata under "RadialColumnSeries", together with a constructor
 * that creates a RadialColumnSeriesDescription. The dictionary holds the anchored radial series
 * entries plus RadiusX and RadiusY as doubles. The anchored radial base is registered before this
 * type's dictionary is built once and marked in the context.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RadialColumnSeriesDescriptionMetadata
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
			metadata["RadiusX"] = "Number:double";
			metadata["RadiusY"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
            AnchoredRadialSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RadialColumnSeries", () => new RadialColumnSeriesDescription());
			context.Register("RadialColumnSeries", _metadata);
		}
	}
}
