/*
 * Registers the tooltip's metadata, which also brings in the void event-args type on its first
 * sighting.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebTooltipDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebTooltipDescriptionMetadata.Register(context);
        }
    }
}
