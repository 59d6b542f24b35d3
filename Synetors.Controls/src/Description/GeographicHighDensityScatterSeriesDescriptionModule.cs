namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides metadata to register all of the dependencies of <see cref="GeographicHighDensityScatterSeriesDescriptionMetadata" />.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicHighDensityScatterSeriesDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for GeographicHighDensityScatterSeriesDescription and required dependencies with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // Only GeographicHighDensityScatterSeriesDescriptionMetadata.Register is called here;
            // every other registration comes through it.
            GeographicHighDensityScatterSeriesDescriptionMetadata.Register(context);
        }
    }
}
