/*
 * Registers the bar series description module, then the vertical category core, which supplies the
 * numeric X, category Y and chart core registrations.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartVerticalCategoryDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            BarSeriesDescriptionModule.Register(context);
            DataChartVerticalCategoryCoreDescriptionModule.Register(context);
        }
    }
}
