/*
 * Extends the geographic map imagery metadata with a TilePath string entry. Register registers the
 * base type first, then builds this type's dictionary once, and registers it with a constructor
 * for OpenStreetMapImagery.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OpenStreetMapImageryDescriptionMetadata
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
			// Base entries are copied first; if the base already held a TilePath key, the
			// assignment below would overwrite it.
			GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);
			metadata["TilePath"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			GeographicMapImageryDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OpenStreetMapImagery", () =>
            {
                return new OpenStreetMapImageryDescription();
            });
			context.Register("OpenStreetMapImagery", _metadata);
		}
	}
}
