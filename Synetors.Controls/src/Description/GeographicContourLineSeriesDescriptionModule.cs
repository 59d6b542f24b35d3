namespace Synetors.Controls.Description
{
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// Provides metadata to register all of the dependencies of <see cref="GeographicContourLineSeriesDescriptionMetadata" />.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicContourLineSeriesDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for GeographicContourLineSeriesDescription and required dependencies with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // Only GeographicContourLineSeriesDescriptionMetadata.Register is called here; every
            // other registration comes through it.
            GeographicContourLineSeriesDescriptionMetadata.Register(context);
        }
    }
}
