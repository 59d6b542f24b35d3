/*
 * Registers three scale description modules and five scatter series modules, including bubble and
 * high-density scatter, then the scatter core module, all against one shared context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartScatterDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            SizeScaleDescriptionModule.Register(context);
            ValueBrushScaleDescriptionModule.Register(context);
            CustomPaletteColorScaleDescriptionModule.Register(context);
            BubbleSeriesDescriptionModule.Register(context);
            ScatterSeriesDescriptionModule.Register(context);
            ScatterLineSeriesDescriptionModule.Register(context);
            ScatterSplineSeriesDescriptionModule.Register(context);
            HighDensityScatterSeriesDescriptionModule.Register(context);
            // Called last here, it adds the numeric X and Y axis modules and the chart core module
            // to the same context.
            DataChartScatterCoreDescriptionModule.Register(context);
        }
    }
}
