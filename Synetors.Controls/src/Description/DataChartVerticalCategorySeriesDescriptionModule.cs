using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the vertical category series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartVerticalCategorySeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">The current description context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// Reuses the horizontal core registrations, then adds the swapped axis pair:
			// categories on Y, numbers on X.
			DataChartCategorySeriesDescriptionCoreModule.Register(context);
			CategoryYAxisDescriptionMetadata.Register(context);
			NumericXAxisDescriptionMetadata.Register(context);
			BarSeriesDescriptionMetadata.Register(context);
        }
    }
}
