/*
 * Registers five polar series description modules with the given context, then the polar core
 * module, which adds the numeric angle axis, the numeric radius axis and the chart core to the
 * same context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartPolarDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            PolarAreaSeriesDescriptionModule.Register(context);
            PolarLineSeriesDescriptionModule.Register(context);
            PolarScatterSeriesDescriptionModule.Register(context);
            PolarSplineSeriesDescriptionModule.Register(context);
            PolarSplineAreaSeriesDescriptionModule.Register(context);
            DataChartPolarCoreDescriptionModule.Register(context);
        }
    }
}
