using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the description metadata of the button base.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebButtonBaseDescriptionModule
    {
        /// <summary>
        /// Used to register all known description metadata.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public static void Register(TypeDescriptionContext context)
        {
        }
    }
}
