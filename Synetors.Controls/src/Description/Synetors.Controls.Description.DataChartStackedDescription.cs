/*
 * Registers the stacked fragment series module, six stacked-100 and six stacked series modules,
 * and fragment modules for area, bar, column, line, spline and spline-area. It then registers two
 * core modules. Every call receives the same context, and the calls run in the order written.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartStackedDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            StackedFragmentSeriesDescriptionModule.Register(context);
            Stacked100AreaSeriesDescriptionModule.Register(context);
            Stacked100BarSeriesDescriptionModule.Register(context);
            Stacked100ColumnSeriesDescriptionModule.Register(context);
            Stacked100LineSeriesDescriptionModule.Register(context);
            Stacked100SplineSeriesDescriptionModule.Register(context);
            Stacked100SplineAreaSeriesDescriptionModule.Register(context);
            StackedAreaSeriesDescriptionModule.Register(context);
            StackedBarSeriesDescriptionModule.Register(context);
            StackedColumnSeriesDescriptionModule.Register(context);
            StackedLineSeriesDescriptionModule.Register(context);
            StackedSplineSeriesDescriptionModule.Register(context);
            StackedSplineAreaSeriesDescriptionModule.Register(context);
            AreaFragmentDescriptionModule.Register(context);
            BarFragmentDescriptionModule.Register(context);
            ColumnFragmentDescriptionModule.Register(context);
            LineFragmentDescriptionModule.Register(context);
            SplineFragmentDescriptionModule.Register(context);
            SplineAreaFragmentDescriptionModule.Register(context);
            // Two category cores are called here, one after the other. The vertical core, shown in
            // its own file, registers numeric X, category Y and the chart core module.
            DataChartCategoryCoreDescriptionModule.Register(context);
            DataChartVerticalCategoryCoreDescriptionModule.Register(context);
        }
    }
}
