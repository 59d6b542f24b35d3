/*
 * Registers TileGeneratorMapImagery descriptions with a TypeDescriptionContext. The
 * GeographicMapImagery base is registered first. This type's map is then built once from the base
 * entries plus a TileGenerator entry, marked seen in the context, and registered with a factory
 * under "TileGeneratorMapImagery".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Maps.TileGeneratorMapImagery types to the description environment for use in XAML designer and property grid

	public class TileGeneratorMapImageryDescriptionMetadata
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
		}


		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);

			// Assigned after the base entries are copied, so this value wins if the base map
			// already has the key. "ExportedType" names no target type, unlike the TileImagery
			// entry used for TileSeries.
			metadata["TileGenerator"] = "ExportedType";
		}

		public static void Register(TypeDescriptionContext context)
		{
            GeographicMapImageryDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TileGeneratorMapImagery", () => new TileGeneratorMapImageryDescription());
			context.Register("TileGeneratorMapImagery", _metadata);
		}

	}
}
