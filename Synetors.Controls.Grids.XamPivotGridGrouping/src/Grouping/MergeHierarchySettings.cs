using System.ComponentModel;
using Synetors.Olap;

namespace Synetors.Controls.Grids.Grouping
{
    /// <summary>
    /// Which areas of a <see cref="GroupingFlatDataSource"/> merge their hierarchies into one, and
    /// whether the measure list stands in front of or behind a merged hierarchy.
    /// </summary>
    public class MergeHierarchySettings : INotifyPropertyChanged
    {
        private bool _allowMergeOfColumns;
        private bool _allowMergeOfRows;
        private bool _allowMergeOfRowsGroups;
        private bool _measureListInFrontOfColumns;
        private bool _measureListInFrontOfRows;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The data source these settings belong to; it reads them when it builds its data.
        /// </summary>
        protected internal IOlapViewModel OlapViewModel { get; set; }

        public bool AllowMergeOfColumns
        {
            get { return _allowMergeOfColumns; }
            set { Set(ref _allowMergeOfColumns, value, "AllowMergeOfColumns", false); }
        }

        public bool AllowMergeOfRows
        {
            get { return _allowMergeOfRows; }
            set { Set(ref _allowMergeOfRows, value, "AllowMergeOfRows", false); }
        }

        public bool AllowMergeOfRowsGroups
        {
            get { return _allowMergeOfRowsGroups; }
            set { Set(ref _allowMergeOfRowsGroups, value, "AllowMergeOfRowsGroups", false); }
        }

        public bool MeasureListInFrontOfColumns
        {
            get { return _measureListInFrontOfColumns; }
            set { SetMeasureListInFrontOfColumns(value, true); }
        }

        public bool MeasureListInFrontOfRows
        {
            get { return _measureListInFrontOfRows; }
            set { SetMeasureListInFrontOfRows(value, true); }
        }

        /// <summary>
        /// Moves the measure list in front of or behind the merged column hierarchy; the data source
        /// passes refreshGrid false while it is already moving the list itself.
        /// </summary>
        public void SetMeasureListInFrontOfColumns(bool value, bool refreshGrid)
        {
            Set(ref _measureListInFrontOfColumns, value, "MeasureListInFrontOfColumns", refreshGrid);
        }

        public void SetMeasureListInFrontOfRows(bool value, bool refreshGrid)
        {
            Set(ref _measureListInFrontOfRows, value, "MeasureListInFrontOfRows", refreshGrid);
        }

        private void Set(ref bool field, bool value, string propertyName, bool refreshGrid)
        {
            if (field == value)
                return;

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (refreshGrid)
                (OlapViewModel as DataSourceBase)?.RefreshGrid();
        }
    }
}
