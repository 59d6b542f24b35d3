/*
 * Registers the zoom slider description types by passing the context on to
 * ZoomSliderDescriptionMetadata.Register and adding nothing else.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Charts;
using Synetors.WebHummingbird.Controls.Charts;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class ZoomSliderDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ZoomSliderDescriptionMetadata.Register(context);
        }
    }
}
