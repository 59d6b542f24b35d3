/*
 * Mirrors sort descriptions to and from SortDescription objects, matching items by field name
 * alone and copying field and direction when converting.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [WidgetTreatAsCollection("Synetors.Controls.DataSource.DataSourceSortDescription")]
    public class DataSourceSortDescriptionCollection
        : SyncableObservableCollection<DataSourceSortDescription, SortDescription>
    {
        public DataSourceSortDescriptionCollection()
            : base()
        {
            // Only the field name takes part in the match; two items with opposite directions
            // still match.
            this.Compare = (s1, s2) => 
            {
                if (s1.Field == s2.PropertyName)
                {
                    return true;
                }

                return false;
            };

            this.CreateFrom = (s2) => new DataSourceSortDescription(s2.PropertyName, s2.Direction);
            this.CreateTo = (s1) => { ListSortDirection direction = s1.SortDirection; return new SortDescription(s1.Field, direction); };
        }
    }
}
