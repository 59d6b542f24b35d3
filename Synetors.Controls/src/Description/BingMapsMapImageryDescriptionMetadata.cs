/*
 * Builds the property-type table for Bing Maps imagery descriptions and registers it as
 * "BingMapsMapImagery". The table starts from the geographic map imagery base entries and adds the
 * Bing properties. It is filled once and shared by all contexts.
 */
namespace Synetors.Controls.Description
{
using System;
using System.Collections.Generic;
	public class BingMapsMapImageryDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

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
			// Base entries go in first, so a Bing key with the same name replaces the base value.
			GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);
			metadata["IsInitialized"] = "Boolean";
			metadata["IsDeferredLoad"] = "Boolean";
			metadata["TilePath"] = "String";
			metadata["ActualTilePath"] = "String";
			metadata["SubDomains"] = "Collection:String:SubDomainsCollection:String";
			metadata["ActualSubDomains"] = "Collection:String:SubDomainsCollection:String";
			metadata["BingImageryRestUri"] = "String";
			metadata["ActualBingImageryRestUri"] = "String";
			metadata["CultureName"] = "String";
			metadata["ApiKey"] = "String";
			metadata["ImageryStyle"] = "ExportedType:string:BingMapsImageryStyle";
metadata["ImageryStyle@names"] = "Aerial;AerialWithLabels;Road;CanvasDark;CanvasLight;CanvasGray";
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			// The base is registered before this type's own metadata, factory and table. The
			// factory and table registration run on every call, not only the first for a context.
			GeographicMapImageryDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("BingMapsMapImagery", () => new BingMapsMapImageryDescription());
			context.Register("BingMapsMapImagery", _metadata);
		}
	}
}
