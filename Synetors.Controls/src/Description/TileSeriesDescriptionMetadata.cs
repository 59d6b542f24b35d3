/*
 * Registers TileSeries descriptions with a TypeDescriptionContext. The ShapeSeriesBase base is
 * registered first. This type's map, made of the base entries plus TileImagery, is then built once
 * and registered with a factory under "TileSeries".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Maps.TileSeries types to the description environment for use in XAML designer and property grid

	public class TileSeriesDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
            // Runs only when a context first sees this map, and only after MarkSeen. That way the
            // GeographicMapImagery type named by the TileImagery entry is registered once for each
            // context.
            GeographicMapImageryDescriptionMetadata.Register(context);
        }


		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			ShapeSeriesBaseDescriptionMetadata.FillMetadata(metadata);

			metadata["TileImagery"] = "ExportedType:GeographicMapImagery";
		}

		public static void Register(TypeDescriptionContext context)
		{
            ShapeSeriesBaseDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TileSeries", () => new TileSeriesDescription());
			context.Register("TileSeries", _metadata);
		}

	}
}
