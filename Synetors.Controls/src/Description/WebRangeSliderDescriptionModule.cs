/*
 * Registers everything the range slider description needs, in this order: the slider base module,
 * the value event arguments' metadata, then the range slider metadata, whose Register also
 * registers the slider base metadata again.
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
    public class WebRangeSliderDescriptionModule
    {
        
        public static void Register(TypeDescriptionContext context)
        {
            WebSliderBaseDescriptionModule.Register(context);
            WebRangeSliderValueEventArgsDescriptionMetadata.Register(context);
            WebRangeSliderDescriptionMetadata.Register(context);
        }
    }
}
