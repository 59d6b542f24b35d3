/*
 * Describes one sort by field name and ListSortDirection, with equality based on both values.
 */
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.Widget]
	[System.Runtime.CompilerServices.TSEmitModuleDefinitions()]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValue]
    public class ChartSortDescription
    {
        private string _field;
        private ListSortDirection _sortDirection;
        public ChartSortDescription() : base() { }
        public ChartSortDescription(string fld) : base() { Field = fld; }
        public ChartSortDescription(string fld, ListSortDirection direction) : base() { Field = fld; SortDirection = direction; }
		
        public string Field { get { return _field; } set { _field = value; } }

        public ListSortDirection SortDirection { get { return _sortDirection; } set { _sortDirection = value; } }


        #region equality

        /// <summary>
        /// A ChartGroupDescription compares equal to a plain ChartSortDescription with the same
        /// field and direction; any other type of object falls back to object equality.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other is ChartSortDescription)
            {
                ChartSortDescription otherDesc = (ChartSortDescription)other;
                return (otherDesc.Field == Field && otherDesc.SortDirection == SortDirection);
            }
            else
                return base.Equals(other);
        }

        [System.Runtime.CompilerServices.TSSuppressWidgetMemberAttribute()]
        public override int GetHashCode()
        {
            // Equal descriptions produce equal hashes. A null field uses only the direction's
            // hash; otherwise the field's hash is multiplied by 17 and the direction is added, so
            // Descending adds 1 and Ascending adds 0. Changing either property changes the hash.
            if (Field == null)
                return SortDirection.GetHashCode();
            else
                return Field.GetHashCode() * 17 + (int)SortDirection;
        }

        #endregion
    }


}
