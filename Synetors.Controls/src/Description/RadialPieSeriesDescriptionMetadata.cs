/*
 * Registers radial pie series metadata under "RadialPieSeries", with a constructor for
 * RadialPieSeriesDescription. The anchored radial series is registered before this dictionary is
 * built. The dictionary adds two radii, a legend label path, a legend empty-values mode and an
 * inset-outline flag to the anchored entries.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	
	public class RadialPieSeriesDescriptionMetadata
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
			metadata["LegendLabelMemberPath"] = "String";
			// LegendEmptyValuesMode is a string on the description, and the @names entry lists its
			// three accepted names.
			metadata["LegendEmptyValuesMode"] = "ExportedType:string:LegendEmptyValuesMode";
			metadata["LegendEmptyValuesMode@names"] = "AlwaysHidden;AlwaysVisible;ShowWhenNoOthersCategory";
			metadata["UseInsetOutlines"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
            AnchoredRadialSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RadialPieSeries", () => new RadialPieSeriesDescription());
			context.Register("RadialPieSeries", _metadata);
		}
	}
}
