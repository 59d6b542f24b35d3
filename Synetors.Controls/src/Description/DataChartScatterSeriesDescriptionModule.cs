using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the scatter series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartScatterSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The scales are registered because bubble series can reference size and color scales.
			DataChartScatterSeriesDescriptionCoreModule.Register(context);
			ScatterSeriesDescriptionMetadata.Register(context);
			ScatterLineSeriesDescriptionMetadata.Register(context);
			ScatterSplineSeriesDescriptionMetadata.Register(context);
			BubbleSeriesDescriptionMetadata.Register(context);
            SizeScaleDescriptionMetadata.Register(context);
			ColorScaleDescriptionMetadata.Register(context);
			CustomPaletteColorScaleDescriptionMetadata.Register(context);
        }

    }
}
