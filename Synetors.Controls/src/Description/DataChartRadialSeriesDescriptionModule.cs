using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the radial series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartRadialSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The core module goes first so the chart and radial axes exist before the series are
			// registered.
			DataChartRadialSeriesDescriptionCoreModule.Register(context);
			RadialLineSeriesDescriptionMetadata.Register(context);
			RadialColumnSeriesDescriptionMetadata.Register(context);
			RadialAreaSeriesDescriptionMetadata.Register(context);
			RadialPieSeriesDescriptionMetadata.Register(context);
        }
    }
}
