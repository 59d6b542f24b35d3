/*
 * Register has an empty body, so it leaves any context it is given unchanged.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataChartVisualDataDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
        }
    }
}
