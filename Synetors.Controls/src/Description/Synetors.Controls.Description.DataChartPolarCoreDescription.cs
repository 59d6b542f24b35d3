/*
 * Registers the numeric angle and numeric radius axis description modules, then the data chart
 * core module, all into the one context passed in.
 */
using Synetors;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartPolarCoreDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            NumericAngleAxisDescriptionModule.Register(context);
            NumericRadiusAxisDescriptionModule.Register(context);
            DataChartCoreDescriptionModule.Register(context);
        }
    }
}
