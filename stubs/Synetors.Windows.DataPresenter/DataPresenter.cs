// A stand-in for the Synetors DataPresenter's grid control (XamDataGrid), its commands and the
// arguments of its events, written from the members that 102, 014, 058, 234, 240 and their XAML use.
// Compiled into the Synetors.Windows.DataPresenter assembly (102), whose DataPresenterBase the grid
// derives from. WPF does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Windows.DataPresenter.Events;

[assembly: System.Windows.Markup.XmlnsDefinition("http://synetors.com/DataPresenter", "Synetors.Windows.DataPresenter")]

namespace Synetors.Windows.DataPresenter
{
    public enum ScrollingMode { Deferred, Immediate, DeferredWithScrollTips }

    public enum ClipboardError { CannotPasteOnReadOnlyDestinationCell, ConversionError, Other, ReadOnlyCell = CannotPasteOnReadOnlyDestinationCell }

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
        public static readonly RoutedCommand CellPreviousByTab = new RoutedCommand("CellPreviousByTab", typeof(DataPresenterCommands));
        public static readonly RoutedCommand DeleteSelectedDataRecords = new RoutedCommand("DeleteSelectedDataRecords", typeof(DataPresenterCommands));
    }

    /// <summary>
    /// The data grid: a DataPresenterBase shown as rows of cells.
    /// </summary>
    public class XamDataGrid : DataPresenterBase
    {
    }

    public class GroupByArea : Control
    {
        public event RoutedEventHandler Expanded;
        public event RoutedEventHandler Collapsed;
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
        public RecordAddedEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
    }

    public class RecordAddingEventArgs : CancelableRoutedEventArgs
    {
        public RecordAddingEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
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
        public CellUpdatedEventArgs(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; }
        public Field Field { get; }
        public Cell Cell => Record?.Cells[Field];
    }

    public class CellUpdatingEventArgs : CancelableRoutedEventArgs
    {
        public CellUpdatingEventArgs(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; }
        public Field Field { get; }
        public Cell Cell => Record?.Cells[Field];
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
        public RecordUpdatedEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
    }

    public enum RecordUpdatingAction { AcceptChanges, CancelUpdateRetainChanges, CancelUpdateDiscardChanges }

    public class RecordUpdatingEventArgs : CancelableRoutedEventArgs
    {
        public RecordUpdatingEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
        public RecordUpdatingAction Action { get; set; }
    }

    public class RecordUpdateCancelingEventArgs : CancelableRoutedEventArgs
    {
        public RecordUpdateCancelingEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
    }

    public class RecordUpdateCanceledEventArgs : RoutedEventArgs
    {
        public RecordUpdateCanceledEventArgs(DataRecord record)
        {
            Record = record;
        }

        public DataRecord Record { get; }
    }

    public class InitializeRecordEventArgs : RoutedEventArgs
    {
        public InitializeRecordEventArgs(Record record, bool reInitialize)
        {
            Record = record;
            ReInitialize = reInitialize;
        }

        public Record Record { get; }
        public bool ReInitialize { get; }
    }

    public class InitializeTemplateAddRecordEventArgs : RoutedEventArgs
    {
        public InitializeTemplateAddRecordEventArgs(DataRecord templateAddRecord)
        {
            TemplateAddRecord = templateAddRecord;
        }

        public DataRecord TemplateAddRecord { get; }
    }

    public class DataValueChangedEventArgs : RoutedEventArgs
    {
        public DataValueChangedEventArgs(DataRecord record, Field field, CellValuePresenter cellValuePresenter, IList<DataValueInfo> valueHistory)
        {
            Record = record;
            Field = field;
            CellValuePresenter = cellValuePresenter;
            ValueHistory = valueHistory;
        }

        public DataRecord Record { get; }
        public Field Field { get; }
        public CellValuePresenter CellValuePresenter { get; }
        public IList<DataValueInfo> ValueHistory { get; }
    }

    public class DataErrorEventArgs : RoutedEventArgs
    {
        public DataErrorEventArgs(DataErrorInfo dataError)
        {
            DataError = dataError;
        }

        public DataErrorInfo DataError { get; }
        public bool ShowErrorMessage { get; set; }
    }

    /// <summary>
    /// Lets the application pick the field layout of a data item before its record is made; the
    /// layout starts as the one found for the item.
    /// </summary>
    public class AssigningFieldLayoutToItemEventArgs : RoutedEventArgs
    {
        private FieldLayout _fieldLayout;

        internal AssigningFieldLayoutToItemEventArgs(object item, IEnumerable dataSource, FieldLayout fieldLayout, bool isAddRecord,
            DataPresenterBase dataPresenter, RecordCollectionBase parentCollection, Synetors.Windows.Internal.PropertyDescriptorProvider provider, int listIndex)
        {
            Item = item;
            ContainingList = dataSource;
            ParentCollection = parentCollection;
            ListIndex = listIndex;
            _fieldLayout = fieldLayout ?? dataPresenter.FieldLayouts.GetDefaultLayoutForItem(item, dataSource, parentCollection, provider);
        }

        public object Item { get; }
        public IEnumerable ContainingList { get; }
        public RecordCollectionBase ParentCollection { get; }
        public int ListIndex { get; }

        public FieldLayout FieldLayout
        {
            get => _fieldLayout;
            set
            {
                _fieldLayout = value;
                IsFieldLayoutExplicitlySet = true;
            }
        }

        internal bool IsFieldLayoutExplicitlySet { get; private set; }
    }

    public class CustomFilterSelectionControlOpeningEventArgs : CancelableRoutedEventArgs
    {
        public CustomFilterSelectionControlOpeningEventArgs(RecordFilter recordFilter, CustomFilterSelectionControl control, object filterType, FieldLayout fieldLayout, RecordManager recordManager)
        {
            RecordFilter = recordFilter;
            Control = control;
            FilterType = filterType;
            FieldLayout = fieldLayout;
            RecordManager = recordManager;
        }

        public RecordFilter RecordFilter { get; }
        public CustomFilterSelectionControl Control { get; }
        public object FilterType { get; }
        public FieldLayout FieldLayout { get; }
        public RecordManager RecordManager { get; }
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
