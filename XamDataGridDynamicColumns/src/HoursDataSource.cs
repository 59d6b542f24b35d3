/*
 * Builds a fixed list of hour choices when constructed, pairing each number with its text so the
 * list can serve as name and value options.
 */
using System.Collections.ObjectModel;

namespace XamDataGridDynamicColumns
{
    public class HoursDataSource
    {
        public ObservableCollection<DataItem> Hours { get; set; }

        public HoursDataSource()
        {
            PopulateHours();
        }

        private void PopulateHours()
        {
            var hoursList = new ObservableCollection<DataItem>();

            //Collection of all hour possibilities
            for (var i = 1; i < 160; i++)
            {
                // Produces 159 items, from 1 to 159; the loop bound is exclusive, so 160 is never
                // added.
                hoursList.Add(new DataItem {Name = i.ToString(), Value = i});
            }
            Hours = hoursList;
        }
    }

    public class DataItem
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
