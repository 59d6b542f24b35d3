using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the tile series assembly
	/// </summary>
	[DontObfuscate]
	public class GeographicMapTileSeriesDescriptionCoreModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Tile generator imagery is added on top of the shared map and axis registrations.
			GeographicMapDescriptionCoreModule.Register(context);
			NumericXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);
			TileGeneratorMapImageryDescriptionMetadata.Register(context);
		}

	}
}
