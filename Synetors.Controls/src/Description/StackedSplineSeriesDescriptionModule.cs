/*
 * Public entry point for StackedSplineSeries. It only passes the context to
 * StackedSplineSeriesDescriptionMetadata.Register, which registers the horizontal stacked base,
 * then the factory and the property dictionary.
 */
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Registration helper for the Synetors.Controls.Description.StackedSplineSeries clientDownConvertibleType
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate()]
    [System.Runtime.CompilerServices.SwiftExposedToObjC()]
    #pragma warning disable 108
    public  class StackedSplineSeriesDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context) 
        {
            StackedSplineSeriesDescriptionMetadata.Register(context);
        }
    }
}
