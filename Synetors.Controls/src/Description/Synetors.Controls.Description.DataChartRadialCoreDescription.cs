/*
 * Registers the category angle axis and numeric radius axis description modules, then the data
 * chart core module, into the one context it receives.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartRadialCoreDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            CategoryAngleAxisDescriptionModule.Register(context);
            NumericRadiusAxisDescriptionModule.Register(context);
            DataChartCoreDescriptionModule.Register(context);
        }
    }
}
