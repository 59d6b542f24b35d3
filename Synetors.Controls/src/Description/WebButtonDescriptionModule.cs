using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the description metadata of the button.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebButtonDescriptionModule
    {
        /// <summary>
        /// Used to register all known description metadata.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The button base metadata is also registered by
            // WebButtonDescriptionMetadata.Register, which adds the base before the button.
            WebButtonBaseDescriptionModule.Register(context);

            WebButtonDescriptionMetadata.Register(context);
        }
    }
}
