/*
 * Registers the radio control's description types with a given TypeDescriptionContext in one call:
 * first the change event arguments' metadata, then the radio's own metadata.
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
    public class WebRadioDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context)
        {
            WebRadioChangeEventArgsDescriptionMetadata.Register(context);
            WebRadioDescriptionMetadata.Register(context);
        }
    }
}
