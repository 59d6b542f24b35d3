using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the category series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartCategorySeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The core module first, so the chart, the anchored series base and the axes exist
			// before the concrete series are registered.
			DataChartCategorySeriesDescriptionCoreModule.Register(context);
			AreaSeriesDescriptionMetadata.Register(context);
			SplineAreaSeriesDescriptionMetadata.Register(context);
			LineSeriesDescriptionMetadata.Register(context);
			SplineSeriesDescriptionMetadata.Register(context);
            PointSeriesDescriptionMetadata.Register(context);
			ColumnSeriesDescriptionMetadata.Register(context);
			StepLineSeriesDescriptionMetadata.Register(context);
			StepAreaSeriesDescriptionMetadata.Register(context);
			WaterfallSeriesDescriptionMetadata.Register(context);
        }
    }
}
