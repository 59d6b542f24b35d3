/*
 * Registers the rating description type with a TypeDescriptionContext through
 * WebRatingDescriptionMetadata.Register, which also registers the number event arguments on first
 * registration with that context.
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
    public class WebRatingDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context)
        {
            WebRatingDescriptionMetadata.Register(context);
        }
    }
}
