using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata type for WebCircularProgress.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCircularProgressDescriptionModule
    {
            /// <summary>
            /// Registers metadata for the WebCircularProgress type.            /// </summary>
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // The base module runs first so shared progress types are in place.
                WebProgressBaseDescriptionModule.Register(context);
                WebCircularProgressDescriptionMetadata.Register(context);
            }
    }
}
