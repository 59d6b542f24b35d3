using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata type for WebChip.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebChipDescriptionModule
    {
            /// <summary>
            /// Registers metadata for the WebChip type.            /// </summary>
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // Only the chip metadata is registered; its event argument dependency is pulled in
                // from EnsureMetadata.
                WebChipDescriptionMetadata.Register(context);
            }
    }
}
