using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the stacked series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartStackedSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// Stacked series reuse the horizontal category core, which gives the category X and
			// numeric Y axes.
			DataChartCategorySeriesDescriptionCoreModule.Register(context);
			StackedColumnSeriesDescriptionMetadata.Register(context);
			StackedAreaSeriesDescriptionMetadata.Register(context);
			StackedLineSeriesDescriptionMetadata.Register(context);
			// The bar variants are registered here without a CategoryYAxis or NumericXAxis
			// registration.
			StackedBarSeriesDescriptionMetadata.Register(context);
			StackedSplineSeriesDescriptionMetadata.Register(context);
			StackedSplineAreaSeriesDescriptionMetadata.Register(context);
			Stacked100ColumnSeriesDescriptionMetadata.Register(context);
			Stacked100AreaSeriesDescriptionMetadata.Register(context);
			Stacked100LineSeriesDescriptionMetadata.Register(context);
			Stacked100BarSeriesDescriptionMetadata.Register(context);
			Stacked100SplineSeriesDescriptionMetadata.Register(context);
			Stacked100SplineAreaSeriesDescriptionMetadata.Register(context);
			// Fragment series describe the individual parts inside a stacked series, so they are
			// registered with the stacked types.
			StackedFragmentSeriesDescriptionMetadata.Register(context);
        }
    }

}
