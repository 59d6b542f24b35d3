/*
 * Registers the rating symbol description type with a TypeDescriptionContext by delegating to
 * WebRatingSymbolDescriptionMetadata.Register, which pulls in no other types.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Markup;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    
    
    [DontObfuscate()]
    [SwiftExposedToObjC()]
    public class WebRatingSymbolDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context)
        {
            WebRatingSymbolDescriptionMetadata.Register(context);
        }
    }
}
