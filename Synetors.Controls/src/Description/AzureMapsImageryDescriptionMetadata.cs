/*
 * Builds the property-type table for Azure Maps imagery descriptions and registers it with a
 * TypeDescriptionContext as "AzureMapsImagery". Register registers the geographic map imagery base
 * first. It then fills the shared table once, marks it seen on the context, and registers a
 * factory and the table under that name.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;

	public class AzureMapsImageryDescriptionMetadata
	{	
		/// <summary>
		/// Filled once and shared by every context, so all of them receive this same dictionary
		/// instance.
		/// </summary>
		static Dictionary<string, string> _metadata;	

		static void EnsureMetadata(TypeDescriptionContext context)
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
			// Base entries go in first, so any key set below replaces a base value of the same
			// name.
			GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);
			metadata["CultureName"] = "String";
			metadata["ApiKey"] = "String";
			metadata["ApiVersion"] = "String";
			metadata["ImageryStyle"] = "ExportedType:string:AzureMapsImageryStyle";
			metadata["ImageryStyle@names"] = "Road;Satellite;DarkGrey;LabelsRoadOverlay;LabelsDarkGreyOverlay;HybridRoadOverlay;HybridDarkGreyOverlay;TerraOverlay;WeatherRadarOverlay;WeatherInfraredOverlay;TrafficAbsoluteOverlay;TrafficRelativeOverlay;TrafficRelativeDarkOverlay;TrafficDelayOverlay;TrafficReducedOverlay";
			metadata["LocalizedView"] = "String";
			metadata["Timestamp"] = "Date";
		}

		public static void Register(TypeDescriptionContext context)
		{
			GeographicMapImageryDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("AzureMapsImagery", () => new AzureMapsImageryDescription());

			context.Register("AzureMapsImagery", _metadata);
		}
	}
}
