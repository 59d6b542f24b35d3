/*
 * Registers the button description by delegating to its metadata class, which first registers the
 * base tool-action metadata.
 */
using System.Runtime.CompilerServices;
using Runtime = System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [Runtime::DontObfuscate]
    public class ToolActionButtonDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
        {
            ToolActionButtonDescriptionMetadata.Register(context);
        }
    }
}
