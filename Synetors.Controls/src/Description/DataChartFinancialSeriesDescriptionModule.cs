using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A module used for registering metadata on types in the financial series assembly
    /// </summary>
    [DontObfuscate]
    public class DataChartFinancialSeriesDescriptionModule
    {
        /// <summary>
        /// Static method used to register metadata
        /// </summary>
        /// <param name="context">Current TypeDescription context</param>
        public static void Register(TypeDescriptionContext context)
        {
			// The chart and category X / numeric Y axes are registered directly here, not through
			// a core module.
			DataChartDescriptionCoreModule.Register(context);
			CategoryXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);
			FinancialPriceSeriesDescriptionMetadata.Register(context);
        }
    }
}
