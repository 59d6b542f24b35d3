/*
 * Registers the numeric X axis and category Y axis description modules, then the data chart core
 * module, into the context it receives.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartVerticalCategoryCoreDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            NumericXAxisDescriptionModule.Register(context);
            CategoryYAxisDescriptionModule.Register(context);
            DataChartCoreDescriptionModule.Register(context);
        }
    }
}
