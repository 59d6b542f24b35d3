/*
 * Exposes a single registration entry point that forwards the context to
 * WebGridToolbarExporterDescriptionMetadata.Register, which also registers the base toolbar
 * directive.
 */
namespace Synetors.Controls.Description 
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute(), System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridToolbarExporterDescriptionModule 
    {
       public static void Register(TypeDescriptionContext context) 
       {
            Synetors.Controls.Description.WebGridToolbarExporterDescriptionMetadata.Register(context);
       }
    }
}
