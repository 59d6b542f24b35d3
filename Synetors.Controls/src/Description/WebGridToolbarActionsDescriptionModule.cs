/*
 * Forwards a context to WebGridToolbarActionsDescriptionMetadata.Register, which also registers
 * the content base and action element types.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;


    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebGridToolbarActionsDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebGridToolbarActionsDescriptionMetadata.Register(context);
        }
    }
}
