/*
 * Forwards a context to WebGridToolbarDescriptionMetadata.Register, which registers the toolbar
 * together with its grid directive and content types.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;


    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebGridToolbarDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebGridToolbarDescriptionMetadata.Register(context);
        }
    }
}
