/*
 * Grid subclass that stops field positions from changing, picks a scrolling mode from the source's
 * row count, and marks selected rows. The scrolling mode is recomputed before the base handler
 * runs whenever the data source changes, a record is added or records are deleted.
 * OnSelectedItemsChanged copies the grid's selection into each BindableDynamicDictionary's
 * Selected flag. It paints every row presenter gray when selected and white when not.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Application;
    using Synetors.Windows.DataPresenter;
    using Synetors.Windows.DataPresenter.Events;
    using Extensions.Core;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public partial class XamDataGridEx
    {
        public XamDataGridEx()
        {
            InitializeComponent();
        }

        #region Data Grid Events

        protected override void OnFieldPositionChanging(FieldPositionChangingEventArgs args)
        {
            // Every field move is cancelled, so users cannot reorder columns by dragging.
            args.Cancel = true;
        }

        protected override void OnDataSourceChanged(RoutedPropertyChangedEventArgs<System.Collections.IEnumerable> args)
        {
            this.SetScrollingMode();
            base.OnDataSourceChanged(args);
        }

        protected override void OnRecordAdded(RecordAddedEventArgs args)
        {
            this.SetScrollingMode();
            base.OnRecordAdded(args);

        }

        protected override void OnRecordsDeleted(RecordsDeletedEventArgs args)
        {
            this.SetScrollingMode();
            base.OnRecordsDeleted(args);
        }

        #endregion

        private void SetScrollingMode()
        {
            // Resetting to Immediate first lets a smaller or unrecognised source switch back after
            // a larger one.
            this.ScrollingMode = ScrollingMode.Immediate;
            var sourceEnumerable = this.DataSource;
            if (sourceEnumerable != null)
            {
                int rowCount = 0;
                var dictionaryCollection = sourceEnumerable as ObservableCollection<BindableDynamicDictionary>;
                if (dictionaryCollection != null)
                {
                    // Only ObservableCollection of BindableDynamicDictionary, DataTable and
                    // DataView sources are counted; any other source counts as zero rows.
                    rowCount = dictionaryCollection.Count();
                }
                else
                {
                    var dataTable = sourceEnumerable as DataTable;
                    if (dataTable != null)
                    {
                        rowCount = dataTable.Rows.Count;
                    }
                    else
                    {
                        var dataView = sourceEnumerable as DataView;
                        if (dataView != null)
                        {
                            rowCount = dataView.Count;
                        }
                    }
                }
                // 100 rows stays Immediate; 101 rows switches to Deferred.
                if (rowCount > 100)
                {
                    this.ScrollingMode = ScrollingMode.Deferred;
                }
            }
        }

        private void OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var grid = sender as XamDataGrid;
            if (grid == null) return;
            // The gray brush is looked up from application resources on every selection change.
            var selectedBrush = (SolidColorBrush)System.Windows.Application.Current.FindResource("BRASATEC_Brush_Gray_4");
            var sourceItems = grid.DataSource as ObservableCollection<BindableDynamicDictionary>;
            if (sourceItems != null)
            {
                // DataRecord.DataItemIndex is matched against the source position, so sorting or
                // filtering the displayed records does not affect which items are marked.
                var selectedIndices = grid.SelectedItems
                    .Records
                    .OfType<DataRecord>()
                    .Select(t => t.DataItemIndex)
                    .ToList();
                // Each source item's Selected flag is set from whether its source index is among
                // the selected records' DataItemIndex values.
                for (int i = 0; i < sourceItems.Count; i++)
                {
                    sourceItems[i].Selected = selectedIndices.Contains(i);
                    var recordPresenter = RecordPresenter.FromRecord(grid.Records[i]);
                    // Only rows that currently have a presenter are painted.
                    if (recordPresenter != null) recordPresenter.Background = grid.Records[i].IsSelected ? selectedBrush : Brushes.White;
                }
            }
            else if (grid.DataSource is DataTable || grid.DataSource is DataView)
            {
                // For table or view sources only the row backgrounds change, because these sources
                // have no Selected flag to set; other source types are left alone.
                for (int i = 0; i < grid.Records.Count; i++)
                {
                    var recordPresenter = RecordPresenter.FromRecord(grid.Records[i]);
                    if (recordPresenter != null)
                    {
                        recordPresenter.Background = grid.Records[i].IsSelected ? selectedBrush : Brushes.White;
                    }
                }
            }
        }
    }
}
