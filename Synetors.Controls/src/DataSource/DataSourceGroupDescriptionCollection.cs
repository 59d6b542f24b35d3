/*
 * Keeps group descriptions in sync with a collection of SortDescription, converting each way by
 * field name and direction.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Controls.DataSource;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [WidgetTreatAsCollection("Synetors.Controls.DataSource.DataSourceGroupDescription")]
    public class DataSourceGroupDescriptionCollection
        : SyncableObservableCollection<DataSourceGroupDescription, SortDescription>
    {
        public DataSourceGroupDescriptionCollection()
            : base()
        {
            // Items match when the field equals the property name; direction is not compared.
            this.Compare = (s1, s2) => 
            {
                if (s1.Field == s2.PropertyName)
                {
                    return true;
                }

                return false;
            };

            // Each conversion builds a new object carrying the same field and direction.
            this.CreateFrom = (s2) => new DataSourceGroupDescription(s2.PropertyName, s2.Direction);
            this.CreateTo = (s1) => { ListSortDirection direction = s1.SortDirection; return new SortDescription(s1.Field, direction); };
        }
    }
}
