/*
 * Entry point for "PriceVolumeTrendIndicator": Register forwards the context to
 * PriceVolumeTrendIndicatorDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class PriceVolumeTrendIndicatorDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            PriceVolumeTrendIndicatorDescriptionMetadata.Register(context);
        }
    }
}
