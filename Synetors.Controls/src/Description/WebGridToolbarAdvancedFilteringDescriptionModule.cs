/*
 * Forwards a context to WebGridToolbarAdvancedFilteringDescriptionMetadata.Register, which also
 * registers the base action and overlay settings types.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;


    [SwiftExposedToObjC()]
    [DontObfuscate()]
    public class WebGridToolbarAdvancedFilteringDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebGridToolbarAdvancedFilteringDescriptionMetadata.Register(context);
        }
    }
}
