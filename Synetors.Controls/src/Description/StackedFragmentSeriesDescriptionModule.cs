/*
 * Exposes a public Register entry point for StackedFragmentSeries that passes the context
 * unchanged to StackedFragmentSeriesDescriptionMetadata.Register, which builds the dictionary and
 * registers the type with its event-argument types.
 */
namespace Synetors.Controls.Description
{
    
    /// <summary>
    /// Registration helper for the Synetors.Controls.Description.StackedFragmentSeries clientDownConvertibleType
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate()]
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    #pragma warning disable 108
    public  class StackedFragmentSeriesDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context) 
        {
            StackedFragmentSeriesDescriptionMetadata.Register(context);
        }
    }
}
