/*
 * Registers the numeric X and numeric Y axis description modules, then the data chart core module,
 * into the context it is given.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartScatterCoreDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            NumericXAxisDescriptionModule.Register(context);
            NumericYAxisDescriptionModule.Register(context);
            DataChartCoreDescriptionModule.Register(context);
        }
    }
}
