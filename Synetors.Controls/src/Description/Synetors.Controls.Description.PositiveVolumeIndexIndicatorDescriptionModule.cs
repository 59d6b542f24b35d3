/*
 * Entry point for "PositiveVolumeIndexIndicator": Register only forwards the context to
 * PositiveVolumeIndexIndicatorDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class PositiveVolumeIndexIndicatorDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            PositiveVolumeIndexIndicatorDescriptionMetadata.Register(context);
        }
    }
}
