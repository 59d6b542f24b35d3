/*
 * Registers the radio group description type with a TypeDescriptionContext by delegating to
 * WebRadioGroupDescriptionMetadata.Register, which also brings in the change event arguments'
 * metadata.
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
    public class WebRadioGroupDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context)
        {
            WebRadioGroupDescriptionMetadata.Register(context);
        }
    }
}
