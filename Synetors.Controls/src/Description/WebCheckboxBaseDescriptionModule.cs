using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata type for WebCheckboxBase.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCheckboxBaseDescriptionModule
    {
            /// <summary>
            /// Registers metadata for the WebCheckboxBase type.            /// </summary>
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // Event arguments are registered before the base type; the base metadata also
                // registers them, and the seen-check keeps the second pass from repeating work.
                WebCheckboxChangeEventArgsDescriptionMetadata.Register(context);
                WebCheckboxBaseDescriptionMetadata.Register(context);
            }
    }
}
