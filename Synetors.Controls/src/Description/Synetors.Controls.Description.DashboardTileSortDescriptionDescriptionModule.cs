/*
 * Registers the sort description by forwarding the context to its metadata class. It has no other
 * dependencies to register first.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileSortDescriptionDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DashboardTileSortDescriptionDescriptionMetadata.Register(context);
        }
    }
}
