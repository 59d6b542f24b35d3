/*
 * Registers the column-actions directive module and then the pinning metadata, whose Register also
 * registers the base directive's metadata itself.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarPinningDescriptionModule 
    {
       public static void Register(TypeDescriptionContext context) 
       {
            Synetors.Controls.Description.WebBaseToolbarColumnActionsDirectiveDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarPinningDescriptionMetadata.Register(context);
       }
    }
}
