/*
 * Registers the data pie chart description, then the proportional category angle axis and numeric
 * radius axis modules, in that order, on one TypeDescriptionContext.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class @DataPieChartCoreDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
            DataPieChartDescriptionMetadata.Register(context);
            ProportionalCategoryAngleAxisDescriptionModule.Register(context);
            NumericRadiusAxisDescriptionModule.Register(context);
        }
    }
}
