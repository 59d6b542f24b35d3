using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the scatter series assembly
    /// </summary>
    [DontObfuscate]
    public class GeographicMapScatterSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The core module goes first. The size and color scales are registered here because
			// proportional symbol and high density series can reference them.
			GeographicMapScatterSeriesDescriptionCoreModule.Register(context);
            GeographicSymbolSeriesDescriptionMetadata.Register(context);
            GeographicProportionalSymbolSeriesDescriptionMetadata.Register(context);
            GeographicHighDensityScatterSeriesDescriptionMetadata.Register(context);
            SizeScaleDescriptionMetadata.Register(context);
            ColorScaleDescriptionMetadata.Register(context);
			CustomPaletteColorScaleDescriptionMetadata.Register(context);
        }

    }
}
