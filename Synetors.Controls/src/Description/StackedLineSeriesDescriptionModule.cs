/*
 * Public entry point that registers StackedLineSeries by passing the context to
 * StackedLineSeriesDescriptionMetadata.Register, which registers the horizontal stacked base type
 * first.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Registration helper for the Synetors.Controls.Description.StackedLineSeries clientDownConvertibleType
    /// </summary>
    [DontObfuscate(), SwiftExposedToObjC()]
    #pragma warning disable 108
    public  class StackedLineSeriesDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context) 
        {
            StackedLineSeriesDescriptionMetadata.Register(context);
        }
    }
}
