/*
 * Registers the sort module and then the group metadata. Because the group metadata also registers
 * the sort metadata, this path registers the sort type twice.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileGroupDescriptionDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DashboardTileSortDescriptionDescriptionModule.Register(context);
            DashboardTileGroupDescriptionDescriptionMetadata.Register(context);
        }
    }
}
