/*
 * Describes a dashboard tile group description as a sort description with a different Type. It
 * adds no properties and inherits Field and SortDirection from
 * DashboardTileSortDescriptionDescription.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileGroupDescriptionDescription : DashboardTileSortDescriptionDescription
    {
        public override string Type
        {
            get {
                return "DashboardTileGroupDescription";
            }
        }
        public DashboardTileGroupDescriptionDescription()
        {
        }
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "DashboardTileGroupDescription";
    }
}
