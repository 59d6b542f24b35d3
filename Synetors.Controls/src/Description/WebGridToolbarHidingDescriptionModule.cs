/*
 * Registers the column-actions directive module before the hiding metadata. The metadata's own
 * Register separately registers the base directive's metadata as well.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarHidingDescriptionModule 
    {
       public static void Register(TypeDescriptionContext context) 
       {
            Synetors.Controls.Description.WebBaseToolbarColumnActionsDirectiveDescriptionModule.Register(context);
            Synetors.Controls.Description.WebGridToolbarHidingDescriptionMetadata.Register(context);
       }
    }
}
