using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the description metadata of the button group.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebButtonGroupDescriptionModule
    {
        /// <summary>
        /// Used to register all known description metadata.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Toggle buttons are registered before the group, so their metadata is already in the
            // context when the group's is added.
            WebToggleButtonDescriptionModule.Register(context);

            WebButtonGroupDescriptionMetadata.Register(context);
        }
    }
}
