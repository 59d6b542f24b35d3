/*
 * Gives one static entry point that hands a type description context to the tile series metadata
 * registration.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class GeographicTileSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GeographicTileSeriesDescriptionMetadata.Register(context);
        }
    }
}
