/*
 * Holds a field name and sort direction and compares by value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [TSEmitModuleDefinitions]
    [JsonAPIMarshalByValue]
    public class DataSourceSortDescription
    {
        private string _field;
        private ListSortDirection _sortDirection;

        public DataSourceSortDescription()
            : base()
        {
        }
        public DataSourceSortDescription(string fld)
        {
            Field = fld;
        }
        public DataSourceSortDescription(string fld, ListSortDirection direction)
        {
            Field = fld;
            SortDirection = direction;
        }

        public string Field
        {
            get { return _field; }
            set { _field = value; }
        }

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set { _sortDirection = value; }
        }

        /// <summary>
        /// Two descriptions are equal when both field and direction match; any other kind of object
        /// falls back to object's reference equality.
        /// </summary>
        public override bool Equals(object other)
        {
            DataSourceSortDescription otherField = other as DataSourceSortDescription;
            if (otherField == null)
            {
                return base.Equals(other);
            }

            return otherField.Field == Field && otherField.SortDirection == SortDirection;
        }

        [TSSuppressWidgetMember]
        public override int GetHashCode()
        {
            // Multiplies the field's hash by 17 and adds the direction's numeric value, with a
            // null field counting as 0, so equal descriptions hash alike.
            return (this.Field != null ? this.Field.GetHashCode() : 0) * 17 + (int)this.SortDirection;
        }
    }
}
