/*
 * Registers four radial series description modules and the others-category context module, then
 * the radial core module, which adds the category angle axis, the numeric radius axis and the
 * chart core to the same context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartRadialDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            RadialAreaSeriesDescriptionModule.Register(context);
            RadialColumnSeriesDescriptionModule.Register(context);
            RadialLineSeriesDescriptionModule.Register(context);
            RadialPieSeriesDescriptionModule.Register(context);
            OthersCategoryContextDescriptionModule.Register(context);
            DataChartRadialCoreDescriptionModule.Register(context);
        }
    }
}
