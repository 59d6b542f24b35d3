/*
 * Provides one static entry point that passes a context to the button options metadata
 * registration.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class GridColumnButtonOptionsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnButtonOptionsDescriptionMetadata.Register(context);
        }
    }
}
