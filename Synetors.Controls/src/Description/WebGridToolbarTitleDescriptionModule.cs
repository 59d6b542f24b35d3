/*
 * Forwards registration to WebGridToolbarTitleDescriptionMetadata.Register, which registers the
 * toolbar content base first.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarTitleDescriptionModule 
    {
       public static void Register(TypeDescriptionContext context) 
       {
            Synetors.Controls.Description.WebGridToolbarTitleDescriptionMetadata.Register(context);
       }
    }
}
