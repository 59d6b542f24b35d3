using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>Custom XamGrid with some settings for working in the simulator</summary>
    /// <remarks>Inherits from XamDataGrid</remarks>
    internal partial class XamDataGridEx : Synetors.Windows.DataPresenter.XamDataGrid
    {
        public static readonly DependencyProperty ClipboardOptionsProperty = DependencyProperty.Register(
            "ClipboardOptions",
            typeof(ClipboardOption),
            typeof(XamDataGridEx),
            new FrameworkPropertyMetadata(
                ClipboardOption.All,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Initializes a new instance of the <see cref="XamDataGridEx" /> class</summary>
        public XamDataGridEx()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Sets the grid language from the app culture so numbers and dates format per the
            // user's setting; skipped in the designer where app settings are not available.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(SimulatorApp.AppSettings.CurrentCulture.IetfLanguageTag);
        }

        public ClipboardOption ClipboardOptions
        {
            get
            {
                return (ClipboardOption)GetValue(ClipboardOptionsProperty);
            }
            set
            {
                // The property setter also pushes the choice into the default field layout, but
                // only when set through this CLR property, not through bindings or styles that
                // call SetValue directly.
                SetValue(ClipboardOptionsProperty, value);
                switch (value)
                {
                    case ClipboardOption.None:
                        DefaultFieldLayout.Settings.AllowClipboardOperations = AllowClipboardOperations.None;
                        break;
                    case ClipboardOption.ReadOnly:
                        DefaultFieldLayout.Settings.AllowClipboardOperations = AllowClipboardOperations.Copy;
                        break;
                    case ClipboardOption.All:
                        DefaultFieldLayout.Settings.AllowClipboardOperations = AllowClipboardOperations.All;
                        break;
                    default:
                        // Any value outside the three enum members is rejected after it has
                        // already been stored.
                        throw new ArgumentOutOfRangeException("value");
                }
            }
        }

        public enum ClipboardOption
        {
            /// <summary>Clipboard copy/paste not allowed</summary>
            None = 0,

            /// <summary>Clipboard copy allowed, but not clipboard paste</summary>
            ReadOnly = 1,

            /// <summary>Clipboard copy/paste allowed</summary>
            All = 2
        }

        /// <summary>Overrides the OnFieldPositionChanging event to always cancel field repositioning</summary>
        /// <param name="args">FieldPositionChangingEventArgs</param>
        protected override void OnFieldPositionChanging(FieldPositionChangingEventArgs args)
        {
            // NOTE: This event gets fired when a scollbar is added or removed or when the width of the scrollbar changes (such as when
            // the number of items in the table show gets updated), so in those cases, we can exit because the row location never change.
            // In our case, we never want to reorganized the fields.
            args.Cancel = true;
        }

        /// <summary>Occurs when the <see cref="P:Synetors.Windows.DataPresenter.DataPresenterBase.DataSource" /> is changed for the <see cref="T:System.Windows.Controls.ItemsControl" /> or when the <see cref="P:Synetors.Windows.DataPresenter.FieldLayoutCollection.IsUpdating" /> on the <see
        /// cref="T:Synetors.Windows.DataPresenter.FieldLayoutCollection" /> becomes false.</summary>
        /// <param name="args">The arguments defining the change in the <see cref="P:System.Windows.Controls.ItemsControl.ItemsSource" />.</param>
        /// <seealso
        /// cref="P:System.Windows.Controls.ItemsControl.ItemsSource" />
        protected override void OnDataSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args)
        {
            SetScrollingMode();

            base.OnDataSourceChanged(args);
        }

        /// <summary>Occurs when a record is added to the data source.</summary>
        /// <param name="args">An <see cref="RecordAddedEventArgs" /> defining the event instance.</param>
        protected override void OnRecordAdded(RecordAddedEventArgs args)
        {
            SetScrollingMode();

            base.OnRecordAdded(args);
        }

        /// <summary>Occurs when records are removed from the datasource.</summary>
        /// <param name="args">An <see cref="RecordsDeletedEventArgs" /> defining the event instance.</param>
        protected override void OnRecordsDeleted(RecordsDeletedEventArgs args)
        {
            SetScrollingMode();

            base.OnRecordsDeleted(args);
        }

        private void SetScrollingMode()
        {
            // Defaults to immediate scrolling; only sources whose row count is recognised can
            // switch to deferred.
            ScrollingMode = ScrollingMode.Immediate;

            var dataSource = DataSource;
            if (dataSource != null)
            {
                var count = 0;

                var obCol = dataSource as ObservableCollection<BindableDynamicDictionary>;
                if (obCol != null)
                {
                    count = obCol.Count();
                }
                else if (dataSource is DataTable)
                {
                    count = (dataSource as DataTable).Rows.Count;
                }
                else if (dataSource is DataView)
                {
                    count = (dataSource as DataView).Count;
                }

                // Above 100 rows the grid defers scrolling and shows scroll tips, e.g. 101 rows
                // switch to deferred while 100 stay immediate. Other source types keep count 0 and
                // always scroll immediately.
                if (count > 100)
                {
                    ScrollingMode = ScrollingMode.DeferredWithScrollTips;
                }
            }
        }

        private void OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var dataGrid = sender as XamDataGrid;
            if (dataGrid == null)
            {
                return;
            }

            // For dictionary rows the Selected flag on each item is kept in step with the grid by
            // source position (DataItemIndex, so sorting does not matter), and rows are shaded by
            // hand.
            var dictionary = dataGrid.DataSource as ObservableCollection<BindableDynamicDictionary>;
            if (dictionary != null)
            {
                var dataSource = dictionary;

                if (dataSource != null)
                {
                    var selectedItemIndexes = dataGrid.SelectedItems.Records.OfType<DataRecord>().Select(t => t.DataItemIndex).ToList();

                    for (var i = 0; i < dataSource.Count; i++)
                    {
                        dataSource[i].Selected = selectedItemIndexes.Contains(i);
                        // RecordPresenter is null for rows not currently realised, so only visible
                        // rows get their background changed.
                        var rp = RecordPresenter.FromRecord((dataGrid).Records[i]);
                        if (rp != null) rp.Background = (dataGrid).Records[i].IsSelected ? (SolidColorBrush)new BrushConverter().ConvertFrom("#E8E8E8") : Brushes.White;
                    }
                }
            }
            else if ((dataGrid).DataSource is DataTable || (dataGrid).DataSource is DataView)
            {
                // Table and view sources have no Selected flag, so only the row shading follows
                // IsSelected.
                for (int i = 0; i < (dataGrid).Records.Count; i++)
                {
                    var rp = RecordPresenter.FromRecord((dataGrid).Records[i]);
                    if (rp != null) rp.Background = (dataGrid).Records[i].IsSelected ? (SolidColorBrush)new BrushConverter().ConvertFrom("#E8E8E8") : Brushes.White;
                }
            }
        }

        private void XamCheckEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // A null three-state value shows as indeterminate; forcing false makes an unset flag
            // show unchecked.
            var checkBox = Synetors.Windows.Utilities.GetDescendantFromType(sender as DependencyObject, typeof(CheckBox), true) as CheckBox;
            if (checkBox != null && checkBox.IsChecked == null)
            {
                checkBox.IsChecked = false;
            }
        }
    }
}
