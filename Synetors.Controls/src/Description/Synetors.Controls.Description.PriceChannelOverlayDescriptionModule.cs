/*
 * Entry point for "PriceChannelOverlay": Register forwards the context to
 * PriceChannelOverlayDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class PriceChannelOverlayDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            PriceChannelOverlayDescriptionMetadata.Register(context);
        }
    }
}
