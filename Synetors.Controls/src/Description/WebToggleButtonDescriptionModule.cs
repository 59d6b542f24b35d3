/*
 * Registers the toggle button's metadata; there is no base module to run first.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebToggleButtonDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebToggleButtonDescriptionMetadata.Register(context);
        }
    }
}
