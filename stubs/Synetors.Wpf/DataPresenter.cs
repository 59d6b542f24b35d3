// A compile-only stand-in for the Synetors data grid (XamDataGrid and its field layouts, records,
// cells and events), written from the members that 014, 240 and their XAML use. WPF does not run
// here: the grid holds its data source, layouts and records but renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Synetors.Windows.Controls;
using Synetors.Windows.Controls.Events;
using Synetors.Windows.DataPresenter.Events;

[assembly: System.Windows.Markup.XmlnsDefinition("http://synetors.com/DataPresenter", "Synetors.Windows.DataPresenter")]

namespace Synetors.Windows.DataPresenter
{
    public enum ScrollingMode { Deferred, Immediate, DeferredWithScrollTips }

    public enum BindingType { Unbound, UseNameBinding, UseAlternateBinding }

    public enum FieldLengthUnitType { Auto, InitialAuto, Pixel, Star }

    public enum CellClickAction { Default, EnterEditModeIfAllowed, SelectCell, SelectRecord }

    public enum DataItemUpdateTrigger { Default, OnCellValueChange, OnRecordUpdate }

    public enum ClipboardError { CannotPasteOnReadOnlyDestinationCell, ConversionError, Other, ReadOnlyCell = CannotPasteOnReadOnlyDestinationCell }

    [Flags]
    public enum AllowClipboardOperations { None = 0, Copy = 1, Cut = 2, Paste = 4, ClearContents = 8, All = Copy | Cut | Paste | ClearContents }

    public struct FieldLength
    {
        public FieldLength(double value, FieldLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public FieldLength(double pixels) : this(pixels, FieldLengthUnitType.Pixel)
        {
        }

        public double Value { get; }

        public FieldLengthUnitType UnitType { get; }

        public static FieldLength Auto => new FieldLength(1, FieldLengthUnitType.Auto);
    }

    public static class DataPresenterCommands
    {
        public static readonly RoutedCommand Paste = new RoutedCommand("Paste", typeof(DataPresenterCommands));
        public static readonly RoutedCommand Copy = new RoutedCommand("Copy", typeof(DataPresenterCommands));
        public static readonly RoutedCommand StartEditMode = new RoutedCommand("StartEditMode", typeof(DataPresenterCommands));
        public static readonly RoutedCommand EndEditModeAndCommitRecord = new RoutedCommand("EndEditModeAndCommitRecord", typeof(DataPresenterCommands));
        public static readonly RoutedCommand EndEditModeAndDiscardChanges = new RoutedCommand("EndEditModeAndDiscardChanges", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CommitChangesToActiveRecord = new RoutedCommand("CommitChangesToActiveRecord", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CellBelow = new RoutedCommand("CellBelow", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CellRight = new RoutedCommand("CellRight", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CellNextByTab = new RoutedCommand("CellNextByTab", typeof(DataPresenterCommands));
    }

    public class FieldSettings
    {
        public CellClickAction CellClickAction { get; set; }
        public DataItemUpdateTrigger DataItemUpdateTrigger { get; set; }
        public bool? AllowEdit { get; set; }
        public Type EditAsType { get; set; }
        public double CellMaxHeight { get; set; } = double.NaN;
        public Style EditorStyle { get; set; }
        public Style LabelPresenterStyle { get; set; }
        public TextAlignment? LabelTextAlignment { get; set; }
    }

    public abstract class FieldItem : DependencyObject
    {
        public string Name { get; set; }
        public object Label { get; set; }
        public Type DataType { get; set; }
        public FieldLength Width { get; set; }
        public Style EditorStyle { get; set; }
        public Style CellValuePresenterStyle { get; set; }
        public FieldSettings Settings { get; } = new FieldSettings();
        public int Index { get; internal set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
        public FieldLength Height { get; set; }
        public Visibility Visibility { get; set; }
        public bool? AllowEdit { get; set; }
    }

    public class Field : FieldItem
    {
        public BindingType BindingType { get; set; }
        public BindingBase AlternateBinding { get; set; }
        public FieldLayout Owner { get; internal set; }
    }

    public class FieldCollection : ObservableCollection<Field>
    {
        public Field this[string name] => this.FirstOrDefault(f => f.Name == name);

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class FieldLayoutSettings
    {
        public SelectionType SelectionTypeRecord { get; set; }
        public SelectionType SelectionTypeCell { get; set; }
        public SelectionType SelectionTypeField { get; set; }
        public bool? AutoGenerateFields { get; set; }
        public bool? AllowAddNew { get; set; }
        public AllowClipboardOperations AllowClipboardOperations { get; set; } = AllowClipboardOperations.All;
    }

    [System.Windows.Markup.ContentProperty(nameof(Fields))]
    public class FieldLayout : DependencyObject
    {
        public FieldCollection Fields { get; } = new FieldCollection();
        public FieldLayoutSettings Settings { get; } = new FieldLayoutSettings();
        public object Key { get; set; }
        public bool IsDefault { get; set; }
    }

    public class FieldLayoutCollection : ObservableCollection<FieldLayout>
    {
        public bool IsUpdating { get; private set; }
    }

    public abstract class Record
    {
        public int Index { get; internal set; }
        public bool IsSelected { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpanded { get; set; }
        public virtual bool IsDataRecord => false;
        public virtual bool IsSpecialRecord => false;
        public FieldLayout FieldLayout { get; internal set; }
        public DataPresenterBase DataPresenter { get; internal set; }
        public object Tag { get; set; }
    }

    public class DataRecord : Record
    {
        public DataRecord(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; }
        public int DataItemIndex => Index;
        public override bool IsDataRecord => true;

        /// <summary>
        /// Drops the edits pending on the record; nothing is pending here.
        /// </summary>
        public void CancelUpdate()
        {
        }

        public bool IsAddRecord { get; internal set; }
        public bool? IsFilteredOut { get; internal set; }
        public CellCollection Cells { get; } = new CellCollection();
    }

    public class Cell
    {
        public Cell(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; }
        public Field Field { get; }
        public DataPresenterBase DataPresenter { get; set; }
        public object Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsSelected { get; set; }
        public bool IsInEditMode { get; internal set; }
    }

    public class FilterCell : Cell
    {
        public FilterCell(DataRecord record, Field field) : base(record, field)
        {
        }
    }

    public class CellCollection : Collection<Cell>
    {
        public Cell this[string fieldName] => this.FirstOrDefault(c => c.Field?.Name == fieldName);
        public Cell this[Field field] => this.FirstOrDefault(c => c.Field == field);
    }

    public abstract class RecordCollectionBase : ReadOnlyObservableCollection<Record>
    {
        protected RecordCollectionBase(ObservableCollection<Record> list) : base(list)
        {
        }
    }

    public class RecordCollection : RecordCollectionBase
    {
        internal readonly ObservableCollection<Record> Inner;

        public RecordCollection() : this(new ObservableCollection<Record>())
        {
        }

        private RecordCollection(ObservableCollection<Record> inner) : base(inner)
        {
            Inner = inner;
        }
    }

    public class SelectedRecordCollection : ObservableCollection<Record>
    {
    }

    public class SelectedCellCollection : ObservableCollection<Cell>
    {
    }

    /// <summary>
    /// The grid's common base: a data source, its field layouts and the records made from it.
    /// </summary>
    public class DataPresenterBase : Control
    {
        public class SelectedItemHolder
        {
            public SelectedRecordCollection Records { get; } = new SelectedRecordCollection();
            public SelectedCellCollection Cells { get; } = new SelectedCellCollection();
        }

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            nameof(DataSource), typeof(IEnumerable), typeof(DataPresenterBase),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPresenterBase)d).DataSourceChangedCore(e)));

        public static readonly DependencyProperty ActiveRecordProperty = DependencyProperty.Register(
            nameof(ActiveRecord), typeof(Record), typeof(DataPresenterBase));

        public static readonly DependencyProperty ActiveCellProperty = DependencyProperty.Register(
            nameof(ActiveCell), typeof(Cell), typeof(DataPresenterBase));

        public static readonly DependencyProperty ScrollingModeProperty = DependencyProperty.Register(
            nameof(ScrollingMode), typeof(ScrollingMode), typeof(DataPresenterBase));

        private readonly RecordCollection _records = new RecordCollection();

        public IEnumerable DataSource
        {
            get => (IEnumerable)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        public Record ActiveRecord
        {
            get => (Record)GetValue(ActiveRecordProperty);
            set => SetValue(ActiveRecordProperty, value);
        }

        public Cell ActiveCell
        {
            get => (Cell)GetValue(ActiveCellProperty);
            set => SetValue(ActiveCellProperty, value);
        }

        public ScrollingMode ScrollingMode
        {
            get => (ScrollingMode)GetValue(ScrollingModeProperty);
            set => SetValue(ScrollingModeProperty, value);
        }

        public RecordCollection Records => _records;

        public FieldLayoutCollection FieldLayouts { get; } = new FieldLayoutCollection();

        public FieldLayout DefaultFieldLayout => FieldLayouts.FirstOrDefault();

        public FieldLayoutSettings FieldLayoutSettings { get; set; } = new FieldLayoutSettings();

        public FieldSettings FieldSettings { get; set; } = new FieldSettings();

        public SelectedItemHolder SelectedItems { get; } = new SelectedItemHolder();

        public bool IsSynchronizedWithCurrentItem { get; set; }

        public bool AutoFit { get; set; }

        public object ActiveDataItem => (ActiveRecord as DataRecord)?.DataItem;

        public GroupByArea GroupByArea { get; } = new GroupByArea();

        public RecordManager RecordManager { get; } = new RecordManager();

        /// <summary>
        /// Runs a grid command on the active record or cell; nothing is shown here, so there is
        /// nothing to move or edit.
        /// </summary>
        public bool ExecuteCommand(RoutedCommand command) => false;

        public event RoutedPropertyChangedEventHandler<IEnumerable> DataSourceChanged;
        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized;
        public event EventHandler<FieldPositionChangingEventArgs> FieldPositionChanging;
        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;
        public event EventHandler<RecordAddedEventArgs> RecordAdded;
        public event EventHandler<RecordsDeletedEventArgs> RecordsDeleted;
        public event EventHandler<RecordsDeletingEventArgs> RecordsDeleting;
        public event EventHandler<CellUpdatedEventArgs> CellUpdated;
        public event EventHandler<CellChangedEventArgs> CellChanged;
        public event EventHandler<CellActivatedEventArgs> CellActivated;
        public event EventHandler<RecordActivatedEventArgs> RecordActivated;
        public event EventHandler<RecordUpdatedEventArgs> RecordUpdated;
        public event EventHandler<EditModeStartedEventArgs> EditModeStarted;
        public event EventHandler<EditModeEndingEventArgs> EditModeEnding;
        public event EventHandler<EditModeEndedEventArgs> EditModeEnded;
        public event EventHandler<ClipboardOperationErrorEventArgs> ClipboardOperationError;
        public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand;
        public event EventHandler<GroupedEventArgs> Grouped;
        public event EventHandler<SortedEventArgs> Sorted;
        public event EventHandler<RecordExpandedEventArgs> RecordExpanded;
        public event EventHandler<RecordCollapsedEventArgs> RecordCollapsed;
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged;

        /// <summary>
        /// Rebuilds the records from the new source, one data record for each item.
        /// </summary>
        private void DataSourceChangedCore(DependencyPropertyChangedEventArgs e)
        {
            _records.Inner.Clear();
            if (e.NewValue is IEnumerable items)
            {
                foreach (var item in items)
                    _records.Inner.Add(new DataRecord(item) { Index = _records.Inner.Count, DataPresenter = this, FieldLayout = DefaultFieldLayout });
            }
            OnDataSourceChanged(new RoutedPropertyChangedEventArgs<IEnumerable>((IEnumerable)e.OldValue, (IEnumerable)e.NewValue));
        }

        protected virtual void OnDataSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args) => DataSourceChanged?.Invoke(this, args);

        protected virtual void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args) => FieldLayoutInitialized?.Invoke(this, args);

        protected virtual void OnFieldPositionChanging(FieldPositionChangingEventArgs args) => FieldPositionChanging?.Invoke(this, args);

        protected virtual void OnRecordAdded(RecordAddedEventArgs args) => RecordAdded?.Invoke(this, args);

        protected virtual void OnRecordsDeleted(RecordsDeletedEventArgs args) => RecordsDeleted?.Invoke(this, args);
    }

    public class XamDataGrid : DataPresenterBase
    {
    }

    public class RecordPresenter : ContentControl
    {
        public Record Record { get; internal set; }
        public DataPresenterBase DataPresenter => Record?.DataPresenter;
        public bool IsAddRecord => (Record as DataRecord)?.IsAddRecord ?? false;

        /// <summary>
        /// No record is shown here, so no presenter is found.
        /// </summary>
        public static RecordPresenter FromRecord(Record record) => null;
    }

    public class DataRecordPresenter : RecordPresenter
    {
    }

    public class RecordManager
    {
        /// <summary>
        /// Turns the add-record row into a data record; there is no add-record row here.
        /// </summary>
        public void CommitAddRecord()
        {
        }
    }

    public class GroupByArea : Control
    {
        public event RoutedEventHandler Expanded;
        public event RoutedEventHandler Collapsed;
    }

    public class ValuePresenter : ContentControl
    {
        public Synetors.Windows.Editors.ValueEditor Editor { get; internal set; }
    }

    public class CellValuePresenter : ValuePresenter
    {
        public Cell Cell { get; internal set; }
        public Field Field => Cell?.Field;
        public DataRecord Record => Cell?.Record;
        public DataPresenterBase DataPresenter => Record?.DataPresenter;
        public object Value { get; set; }
        public bool IsInEditMode { get; set; }

        public static CellValuePresenter FromCell(Cell cell) => null;
    }
}

namespace Synetors.Windows.DataPresenter.Events
{
    public class CancelableRoutedEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class FieldLayoutInitializedEventArgs : RoutedEventArgs
    {
        public FieldLayoutInitializedEventArgs(FieldLayout fieldLayout)
        {
            FieldLayout = fieldLayout;
        }

        public FieldLayout FieldLayout { get; }
    }

    public class FieldPositionChangingEventArgs : CancelableRoutedEventArgs
    {
        public Field Field { get; set; }
    }

    public class SelectedItemsChangedEventArgs : RoutedEventArgs
    {
        public Type Type { get; set; }
    }

    public class RecordAddedEventArgs : RoutedEventArgs
    {
        public DataRecord Record { get; set; }
    }

    public class RecordsDeletedEventArgs : RoutedEventArgs
    {
    }

    public class RecordsDeletingEventArgs : CancelableRoutedEventArgs
    {
        public IEnumerable<DataRecord> Records { get; set; } = new DataRecord[0];
        public bool DisplayPromptMessage { get; set; }
    }

    public class CellUpdatedEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }
        public Field Field => Cell?.Field;
        public DataRecord Record => Cell?.Record;
    }

    public class CellChangedEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }
        public object NewValue { get; set; }
    }

    public class CellActivatedEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }
    }

    public class RecordActivatedEventArgs : RoutedEventArgs
    {
        public Record Record { get; set; }
    }

    public class RecordUpdatedEventArgs : RoutedEventArgs
    {
        public DataRecord Record { get; set; }
    }

    public class GroupedEventArgs : RoutedEventArgs
    {
    }

    public class SortedEventArgs : RoutedEventArgs
    {
    }

    public class RecordExpandedEventArgs : RoutedEventArgs
    {
        public Record Record { get; set; }
    }

    public class RecordCollapsedEventArgs : RoutedEventArgs
    {
        public Record Record { get; set; }
    }

    public class RecordsInViewChangedEventArgs : RoutedEventArgs
    {
    }

    public class EditModeStartedEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }
    }

    public class EditModeEndingEventArgs : CancelableRoutedEventArgs
    {
        public Cell Cell { get; set; }
        public bool AcceptChanges { get; set; }
    }

    public class EditModeEndedEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }
        public Synetors.Windows.Editors.ValueEditor Editor { get; set; }
    }

    public class ClipboardOperationErrorEventArgs : RoutedEventArgs
    {
        public ClipboardError Error { get; set; }
        public bool DisplayErrorMessage { get; set; }
        public string Message { get; set; }
    }
}
