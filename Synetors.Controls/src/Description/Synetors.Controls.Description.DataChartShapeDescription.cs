/*
 * Registers the scatter area, contour, polygon and polyline series description modules, then the
 * shape core module, which adds numeric X and Y axes and the chart core to the same context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartShapeDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            ScatterAreaSeriesDescriptionModule.Register(context);
            ScatterContourSeriesDescriptionModule.Register(context);
            ScatterPolygonSeriesDescriptionModule.Register(context);
            ScatterPolylineSeriesDescriptionModule.Register(context);
            DataChartShapeCoreDescriptionModule.Register(context);
        }
    }
}
