/*
 * Public entry point for StackedSplineAreaSeries. It passes the context to
 * StackedSplineAreaSeriesDescriptionMetadata.Register, which registers the horizontal stacked base
 * type before this one.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Registration helper for the Synetors.Controls.Description.StackedSplineAreaSeries clientDownConvertibleType
    /// </summary>
    [DontObfuscate(), SwiftExposedToObjC()]
    #pragma warning disable 108
    public  class StackedSplineAreaSeriesDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context) 
        {
            StackedSplineAreaSeriesDescriptionMetadata.Register(context);
        }
    }
}
