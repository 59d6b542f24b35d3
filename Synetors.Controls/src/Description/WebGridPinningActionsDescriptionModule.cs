// WebGridPinningActionsDescriptionModule.cs

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// WebGridPinningActions module
    /// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscate]
    public class WebGridPinningActionsDescriptionModule
    {
        /// <summary>
        /// Registers metadata with the type description context
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Load dependent modules
            WebGridActionsBaseDirectiveDescriptionModule.Register(context);
            // The base module registers first, then this type.
            WebGridPinningActionsDescriptionMetadata.Register(context);
        }
    }
}
