/*
 * Entry point for registering the customization description. It forwards the context to
 * DashboardTileCustomizationDescriptionMetadata.Register and has no dependencies of its own.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileCustomizationDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DashboardTileCustomizationDescriptionMetadata.Register(context);
        }
    }
}
