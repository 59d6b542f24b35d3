/*
 * Describes a dashboard tile sort description with two strings, Field and SortDirection, and
 * serves as the base of the group description. Type is virtual so that the subclass can report its
 * own name.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileSortDescriptionDescription : Description
    {
        private string _field;
        /// <summary>
        /// SortDirection is kept as a free string. The metadata lists Ascending and Descending as
        /// its names, but the setter accepts any value, including null.
        /// </summary>
        private string _sortDirection;
        public virtual string Type
        {
            get {
                return "DashboardTileSortDescription";
            }
        }
        public DashboardTileSortDescriptionDescription()
        {
        }
        [System.Runtime.CompilerServices.ClientName("field")]
        public string Field
        {
            get {
                return this._field;
            }
            set {
                this._field = value;
                MarkDirty("Field");
            }
        }
        [System.Runtime.CompilerServices.ClientName("sortDirection")]
        public string SortDirection
        {
            get {
                return this._sortDirection;
            }
            set {
                this._sortDirection = value;
                MarkDirty("SortDirection");
            }
        }
        /// <summary>
        /// __marshalByValue is set to true and its alias equals Type. The metadata lists the flag
        /// as Boolean.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "DashboardTileSortDescription";
    }
}
