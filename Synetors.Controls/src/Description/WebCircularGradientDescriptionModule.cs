using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata type for WebCircularGradient.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCircularGradientDescriptionModule
    {
            /// <summary>
            /// Registers metadata for the WebCircularGradient type.            /// </summary>
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // This type has no dependencies, so registering its metadata is enough.
                WebCircularGradientDescriptionMetadata.Register(context);
            }
    }
}
