using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the polar series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartPolarSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The core module goes first so the polar axes exist before the series are registered.
			DataChartPolarSeriesDescriptionCoreModule.Register(context);
			PolarScatterSeriesDescriptionMetadata.Register(context);
			PolarLineSeriesDescriptionMetadata.Register(context);
			PolarAreaSeriesDescriptionMetadata.Register(context);
            PolarSplineAreaSeriesDescriptionMetadata.Register(context);
            PolarSplineSeriesDescriptionMetadata.Register(context);
        }
    }
}
