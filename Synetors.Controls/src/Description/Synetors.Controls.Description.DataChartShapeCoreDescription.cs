/*
 * Registers the numeric X and numeric Y axis description modules, then the data chart core module,
 * making the same calls in the same order as the scatter core module.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartShapeCoreDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            NumericXAxisDescriptionModule.Register(context);
            NumericYAxisDescriptionModule.Register(context);
            DataChartCoreDescriptionModule.Register(context);
        }
    }
}
