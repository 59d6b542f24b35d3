using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the tile series assembly
    /// </summary>
    [DontObfuscate]
	public class GeographicMapTileSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// TileGeneratorMapImagery is registered again after the core module also registered
			// it; the module is kept complete without relying on the core module's contents.
			GeographicMapTileSeriesDescriptionCoreModule.Register(context);
            GeographicTileSeriesDescriptionMetadata.Register(context);
			TileGeneratorMapImageryDescriptionMetadata.Register(context);
            HeatTileGeneratorDescriptionMetadata.Register(context);
        }

    }
}
