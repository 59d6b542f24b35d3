using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata type for WebCheckbox.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebCheckboxDescriptionModule
    {
            /// <summary>
            /// Registers metadata for the WebCheckbox type.            /// </summary>
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {

                // The base module runs first so the base type and its event arguments are
                // registered before the checkbox that extends them.
                WebCheckboxBaseDescriptionModule.Register(context);
                WebCheckboxDescriptionMetadata.Register(context);
            }
    }
}
