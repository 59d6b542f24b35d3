namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides metadata to register all of the dependencies of <see cref="GeographicMapDescriptionMetadata" />.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicMapCoreDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for GeographicMapDescription and required dependencies with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {BingMapsMapImageryDescriptionModule.Register(context);
// The imagery modules are registered before the map itself so background content types are known
// first.
OpenStreetMapImageryDescriptionModule.Register(context);
CustomMapImageryDescriptionModule.Register(context);
ArcGISOnlineMapImageryDescriptionModule.Register(context);

            // The map comes last, after all imagery types.
            GeographicMapDescriptionMetadata.Register(context);
        }
    }
}
