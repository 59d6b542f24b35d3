// The members of DataPresenterBase that no folder holds, written from the calls of 102's classes and
// of the program (240, 014, 058, 234): the data source and the records made from it, the field
// layouts, the active and selected items, the settings, the undo history and the grid's events.
// The grid does the plain work these names say; drawing is left to its view and panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors.Windows.Controls.Events;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Selection;

namespace Synetors.Windows.DataPresenter
{
    public abstract partial class DataPresenterBase
    {
        /// <summary>
        /// The grid a panel or presenter belongs to, inherited down the element tree.
        /// </summary>
        public static readonly DependencyProperty DataPresenterProperty = DependencyProperty.RegisterAttached(
            "DataPresenter", typeof(DataPresenterBase), typeof(DataPresenterBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            nameof(DataSource), typeof(IEnumerable), typeof(DataPresenterBase),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnDataSourcePropertyChanged(e)));

        public static readonly DependencyProperty ActiveRecordProperty = DependencyProperty.Register(
            nameof(ActiveRecord), typeof(Record), typeof(DataPresenterBase),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnActiveRecordChanged(e)));

        public static readonly DependencyProperty ActiveCellProperty = DependencyProperty.Register(
            nameof(ActiveCell), typeof(Cell), typeof(DataPresenterBase),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnActiveCellChanged(e)));

        public static readonly DependencyProperty ScrollingModeProperty = DependencyProperty.Register(
            nameof(ScrollingMode), typeof(ScrollingMode), typeof(DataPresenterBase));

        private static readonly ResourceManager Strings = new ResourceManager("Synetors.Windows.DataPresenter.strings", typeof(DataPresenterBase).Assembly);

        private readonly RecordManager _recordManager;
        private readonly FieldLayoutCollection _fieldLayouts;
        private readonly SelectedItemHolder _selectedItems;
        private readonly HashSet<Record> _initializeRecordSuspended = new HashSet<Record>();
        private readonly HashSet<DataRecord> _assumedFilteredOutRecords = new HashSet<DataRecord>();
        private DataItemsCollection _dataItems;
        private FieldLayoutSettings _fieldLayoutSettings;
        private FieldSettings _fieldSettings;
        private DataPresenterHistory _history;
        private ViewBase _currentView;
        private Cell _cellInEditMode;
        private bool _isInitializing;
        internal Cell CellRaisedDataValueChanged;
        internal DataRecord _recordWhoseChangesAreBeingDiscarded;
        internal DeferredDataSourceChangeInfo _deferredDataSourceInternalChangeInfo;
        private double? _cachedHorizValue;
        private double? _cachedVertValue;

        protected DataPresenterBase()
        {
            _fieldLayouts = new FieldLayoutCollection(this);
            _recordManager = new RecordManager(this, null, null);
            _selectedItems = new SelectedItemHolder(this);
            SetValue(DataPresenterProperty, this);
        }

        /// <summary>
        /// A change of the data source that waits for an asynchronous source to be ready.
        /// </summary>
        internal class DeferredDataSourceChangeInfo
        {
            internal DependencyPropertyChangedEventArgs PropertyChangedEventArgs;
        }

        internal static string GetString(string name, params object[] args)
        {
            string text = null;
            try
            {
                text = Strings.GetString(name);
            }
            catch (MissingManifestResourceException)
            {
            }
            text = text ?? name;
            return args.Length == 0 ? text : string.Format(text, args);
        }

        #region Data

        public IEnumerable DataSource
        {
            get => (IEnumerable)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// The items shown when no DataSource is set.
        /// </summary>
        public DataItemsCollection DataItems => _dataItems ?? (_dataItems = new DataItemsCollection(this));

        internal IEnumerable DataSourceInternal => DataSource ?? (IEnumerable)_dataItems;

        public RecordManager RecordManager => _recordManager;

        /// <summary>
        /// The top-level records, in the order the grid shows them.
        /// </summary>
        public RecordCollection Records => _recordManager.Current;

        public FieldLayoutCollection FieldLayouts => _fieldLayouts;

        public FieldLayout DefaultFieldLayout => _fieldLayouts.FirstOrDefault(fl => fl.IsDefault) ?? _fieldLayouts.FirstOrDefault();

        private void OnDataSourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The application hears of the new source before its records are made, so it can set the
            // layouts up for it; while XAML is still setting the grid's properties, the records wait
            // for its field layouts and settings.
            this.OnDataSourceChanged(new RoutedPropertyChangedEventArgs<IEnumerable>((IEnumerable)e.OldValue, (IEnumerable)e.NewValue));
            if (!_isInitializing)
                this.InitializeRecordManagerDataSource();
        }

        public override void BeginInit()
        {
            _isInitializing = true;
            base.BeginInit();
        }

        public override void EndInit()
        {
            base.EndInit();
            _isInitializing = false;
            if (this.DataSourceInternal != null)
                this.InitializeRecordManagerDataSource();
        }

        internal void InitializeRecordManagerDataSource()
        {
            this.ActiveRecord = null;
            _selectedItems.ClearAllSelected();
            _recordManager.DataSource = this.DataSourceInternal;
        }

        /// <summary>
        /// The top-level records were made again for the source's items: an active record whose item
        /// left the source is active no longer.
        /// </summary>
        internal void OnRootCollectionChanged()
        {
            if (this.ActiveRecord is DataRecord active && active.IsDeleted)
                this.ActiveRecord = null;
        }

        internal void InternalAddLogicalChild(object item) => this.AddLogicalChild(item);

        internal void InternalRemoveLogicalChild(object item) => this.RemoveLogicalChild(item);

        /// <summary>
        /// Where the record stands among all the records the grid shows, children under their parents.
        /// </summary>
        internal long GetOverallRecordPosition(Record record)
        {
            long position = 0;
            return Find(this.Records, record, ref position) ? position : -1;
        }

        private static bool Find(IEnumerable<Record> records, Record target, ref long position)
        {
            foreach (var record in records)
            {
                if (record == target)
                    return true;
                position++;
                var children = record.ChildRecordsIfNeeded;
                if (children != null && Find(children, target, ref position))
                    return true;
            }
            return false;
        }

        #endregion

        #region Active and selected items

        public Record ActiveRecord
        {
            get => (Record)GetValue(ActiveRecordProperty);
            set => SetValue(ActiveRecordProperty, value);
        }

        internal Record ActiveRecordInternal => this.ActiveRecord;

        public Cell ActiveCell
        {
            get => (Cell)GetValue(ActiveCellProperty);
            set => SetValue(ActiveCellProperty, value);
        }

        /// <summary>
        /// The data item of the active record; setting it activates the record of that item.
        /// </summary>
        public object ActiveDataItem
        {
            get => (this.ActiveRecord as DataRecord)?.DataItem;
            set
            {
                var record = value == null ? null : _recordManager.GetPreviouslyCachedDataRecord(value);
                if (this.ActiveRecord != record && (record != null || value == null))
                    this.ActiveRecord = record;
            }
        }

        public SelectedItemHolder SelectedItems => _selectedItems;

        private void OnActiveRecordChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is Record oldRecord)
            {
                if (this.ActiveCell != null && this.ActiveCell.Record == oldRecord)
                    this.ActiveCell = null;
                if (oldRecord is DataRecord oldData && oldData.IsDataChanged)
                    oldData.Update();
                oldRecord.RaisePropertyChangedEventInternal(nameof(Record.IsActive));
            }

            var record = e.NewValue as Record;
            if (record != null)
            {
                record.RaisePropertyChangedEventInternal(nameof(Record.IsActive));
                _recordManager.SetCurrentItemFromActiveRecord();
                this.RecordActivated?.Invoke(this, new RecordActivatedEventArgs { Record = record });
            }
        }

        private void OnActiveCellChanged(DependencyPropertyChangedEventArgs e)
        {
            var oldCell = e.OldValue as Cell;
            if (oldCell != null && oldCell == _cellInEditMode)
                this.EndCellEditMode(true);

            var cell = e.NewValue as Cell;
            if (cell != null)
            {
                if (this.ActiveRecord != cell.Record)
                    this.ActiveRecord = cell.Record;
                this.CellActivated?.Invoke(this, new CellActivatedEventArgs { Cell = cell });
            }
        }

        /// <summary>
        /// The cell being edited.
        /// </summary>
        internal Cell CellInEditMode => _cellInEditMode;

        /// <summary>
        /// Puts the active cell in edit mode when its record allows editing it.
        /// </summary>
        internal bool StartCellEditMode()
        {
            var cell = this.ActiveCell;
            if (cell == null || _cellInEditMode == cell || !cell.Record.GetIsEditingAllowed(cell.Field))
                return false;
            _cellInEditMode = cell;
            cell.Record.BeginEdit();
            this.EditModeStarted?.Invoke(this, new EditModeStartedEventArgs { Cell = cell });
            return true;
        }

        /// <summary>
        /// Leaves edit mode; without acceptChanges the record's edit is cancelled.
        /// </summary>
        internal bool EndCellEditMode(bool acceptChanges)
        {
            var cell = _cellInEditMode;
            if (cell == null)
                return false;
            var ending = new EditModeEndingEventArgs { Cell = cell, AcceptChanges = acceptChanges };
            this.EditModeEnding?.Invoke(this, ending);
            if (ending.Cancel)
                return false;
            _cellInEditMode = null;
            if (!ending.AcceptChanges)
                cell.Record.CancelUpdate();
            this.EditModeEnded?.Invoke(this, new EditModeEndedEventArgs { Cell = cell });
            return true;
        }

        #endregion

        #region Settings

        public ScrollingMode ScrollingMode
        {
            get => (ScrollingMode)GetValue(ScrollingModeProperty);
            set => SetValue(ScrollingModeProperty, value);
        }

        public FieldLayoutSettings FieldLayoutSettings
        {
            get => _fieldLayoutSettings ?? (_fieldLayoutSettings = new FieldLayoutSettings());
            set => _fieldLayoutSettings = value;
        }

        internal bool HasFieldLayoutSettings => _fieldLayoutSettings != null;

        public FieldSettings FieldSettings
        {
            get => _fieldSettings ?? (_fieldSettings = new FieldSettings());
            set => _fieldSettings = value;
        }

        internal bool HasFieldSettings => _fieldSettings != null;

        internal FieldSettings FieldSettingsIfAllocated => _fieldSettings;

        public bool AutoFit { get; set; }

        public bool IsUndoEnabled { get; set; }

        public bool IsNestedDataDisplayEnabled { get; set; } = true;

        public string RecordNumberSeparator { get; set; } = ".";

        public GroupByArea GroupByArea { get; } = new GroupByArea();

        /// <summary>
        /// The view that lays the records out; a grid shows its records as rows.
        /// </summary>
        internal ViewBase CurrentViewInternal => _currentView ?? (_currentView = new GridView());

        internal bool IsTreeView => this.CurrentViewInternal.IsTreeView;

        /// <summary>
        /// Fields can be fixed to an edge when the view has an orientation to fix them along.
        /// </summary>
        internal bool IsFixedFieldsSupportedResolved => this.CurrentViewInternal.HasLogicalOrientation;

        internal virtual bool IsReportControl => false;

        /// <summary>
        /// A control that lays itself out at once (a report) rather than when the dispatcher gets to it.
        /// </summary>
        internal bool IsSynchronousControl => this.IsReportControl;

        internal DataPresenterHistory History => _history ?? (_history = new DataPresenterHistory());

        internal DataSourceManager DataSourceManager => new DataSourceManager(this);

        internal CustomizationsManager CustomizationsManager => new CustomizationsManager(this);

        #endregion

        #region Commands

        /// <summary>
        /// Runs a grid command on the active record or cell: moving the active cell, entering and
        /// leaving edit mode, committing the active record. Returns whether it ran.
        /// </summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            var executing = new ExecutingCommandEventArgs(command);
            this.ExecutingCommand?.Invoke(this, executing);
            if (executing.Cancel)
                return false;

            var record = this.ActiveRecord as DataRecord;
            var cell = this.ActiveCell;
            if (command == DataPresenterCommands.StartEditMode)
                return this.StartCellEditMode();
            if (command == DataPresenterCommands.EndEditModeAndCommitRecord)
                return this.EndCellEditMode(true) | (record != null && record.Update());
            if (command == DataPresenterCommands.EndEditModeAndDiscardChanges)
                return this.EndCellEditMode(false);
            if (command == DataPresenterCommands.CommitChangesToActiveRecord)
                return record != null && record.Update();
            if (command == DataPresenterCommands.CellRight || command == DataPresenterCommands.CellNextByTab)
                return this.MoveActiveCell(cell, +1, 0);
            if (command == DataPresenterCommands.CellPreviousByTab)
                return this.MoveActiveCell(cell, -1, 0);
            if (command == DataPresenterCommands.CellBelow)
                return this.MoveActiveCell(cell, 0, +1);
            if (command == DataPresenterCommands.DeleteSelectedDataRecords)
                return this.DeleteSelectedDataRecords();
            if (command == DataPresenterCommands.Copy)
                return this.CopyToClipboard();
            if (command == DataPresenterCommands.Paste)
                return this.PasteFromClipboard();
            return false;
        }

        /// <summary>
        /// The grid's keys: Delete removes the selected records, Ctrl+C and Ctrl+V copy and paste, F2
        /// edits the active cell, Enter and Escape leave edit mode, Tab moves to the next cell.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool editing = _cellInEditMode != null;
            RoutedCommand command = null;
            if (e.Key == Key.Delete && !editing)
                command = DataPresenterCommands.DeleteSelectedDataRecords;
            else if (e.Key == Key.C && control && !editing)
                command = DataPresenterCommands.Copy;
            else if (e.Key == Key.V && control && !editing)
                command = DataPresenterCommands.Paste;
            else if (e.Key == Key.F2)
                command = DataPresenterCommands.StartEditMode;
            else if (e.Key == Key.Enter && editing)
                command = DataPresenterCommands.EndEditModeAndCommitRecord;
            else if (e.Key == Key.Escape && editing)
                command = DataPresenterCommands.EndEditModeAndDiscardChanges;
            else if (e.Key == Key.Tab)
                command = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? DataPresenterCommands.CellPreviousByTab : DataPresenterCommands.CellNextByTab;
            if (command != null)
                e.Handled = this.ExecuteCommand(command);
        }

        /// <summary>
        /// Deletes the selected data records (the active one when none is selected), once the
        /// application and, when asked, the user agree.
        /// </summary>
        private bool DeleteSelectedDataRecords()
        {
            var records = _selectedItems.Records.Cast<Record>().OfType<DataRecord>().ToList();
            if (records.Count == 0 && this.ActiveRecord is DataRecord active)
                records.Add(active);
            records = records.Where(r => r.CanDelete).ToList();
            if (records.Count == 0)
                return false;

            var deleting = new RecordsDeletingEventArgs { Records = records, DisplayPromptMessage = true };
            this.RecordsDeleting?.Invoke(this, deleting);
            if (deleting.Cancel)
                return false;
            if (deleting.DisplayPromptMessage
                && Utilities.ShowMessageBox(this, GetString(records.Count == 1 ? "DeleteRecordMessage" : "DeleteRecordsMessage", records.Count),
                    GetString("DeleteRecordsMessageTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return false;

            _selectedItems.Records.Clear();
            if (records.Contains(this.ActiveRecord))
                this.ActiveRecord = null;
            if (this.IsUndoEnabled)
                this.History.PerformAction(new DeleteRecordsAction(this, records.ToArray(), true), null);
            else
            {
                foreach (var record in records)
                    record.DeleteHelper();
            }
            this.OnRecordsDeleted(new RecordsDeletedEventArgs());
            return true;
        }

        /// <summary>
        /// The cells copied: the selected cells, else the cells of the selected records, else the
        /// active cell; a line for each record, the values separated by tabs.
        /// </summary>
        private bool CopyToClipboard()
        {
            var cells = _selectedItems.Cells.Cast<Cell>().ToList();
            if (cells.Count == 0)
                cells = _selectedItems.Records.Cast<Record>().OfType<DataRecord>()
                    .SelectMany(r => r.FieldLayout.Fields.Where(f => f.VisibilityResolved == Visibility.Visible).Select(f => r.Cells[f])).ToList();
            if (cells.Count == 0 && this.ActiveCell != null)
                cells.Add(this.ActiveCell);
            if (cells.Count == 0)
                return false;

            var lines = cells.GroupBy(c => c.Record)
                .Select(g => string.Join("\t", g.Select(c => c.Record.GetCellText(c.Field))));
            Clipboard.SetText(string.Join(Environment.NewLine, lines));
            return true;
        }

        /// <summary>
        /// Puts the clipboard's lines into the records from the active one down, its tab-separated
        /// values into the cells from the active cell across; a value that does not fit its cell is
        /// reported through ClipboardOperationError.
        /// </summary>
        private bool PasteFromClipboard()
        {
            var start = this.ActiveCell;
            if (start == null || !Clipboard.ContainsText())
                return false;

            var lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            var records = this.Records.OfType<DataRecord>().ToList();
            var fields = start.Field.Owner.Fields.Where(f => f.VisibilityResolved == Visibility.Visible).ToList();
            int firstRecord = records.IndexOf(start.Record);
            int firstField = fields.IndexOf(start.Field);
            for (int i = 0; i < lines.Length && firstRecord + i < records.Count; i++)
            {
                var record = records[firstRecord + i];
                var values = lines[i].Split('\t');
                for (int j = 0; j < values.Length && firstField + j < fields.Count; j++)
                {
                    var field = fields[firstField + j];
                    if (!record.GetIsEditingAllowed(field))
                    {
                        this.RaiseClipboardOperationError(ClipboardError.ReadOnlyCell, GetString("ClipboardError_ReadOnlyCell", field.Label ?? field.Name));
                        continue;
                    }
                    object value = values[j].Length == 0 ? null : Synetors.CoreUtilities.ConvertDataValue(values[j], field.EditAsTypeResolved, field.ConverterCultureResolved, null);
                    if (value == null && values[j].Length > 0)
                    {
                        this.RaiseClipboardOperationError(ClipboardError.ConversionError, GetString("ClipboardError_ConversionError", values[j], field.Label ?? field.Name));
                        continue;
                    }
                    record.SetCellValue(field, value, true);
                }
                record.Update();
            }
            return true;
        }

        /// <summary>
        /// Tells the application of a cell the paste could not fill, and the user unless it says not to.
        /// </summary>
        private void RaiseClipboardOperationError(ClipboardError error, string message)
        {
            var args = new ClipboardOperationErrorEventArgs { Error = error, Message = message, DisplayErrorMessage = true };
            this.ClipboardOperationError?.Invoke(this, args);
            if (args.DisplayErrorMessage)
                Utilities.ShowMessageBox(this, message, GetString("ClipboardErrorMessageTitle"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private bool MoveActiveCell(Cell cell, int fieldStep, int recordStep)
        {
            if (cell == null)
                return false;
            var fields = cell.Field.Owner.Fields.Where(f => f.VisibilityResolved == Visibility.Visible).ToList();
            var records = this.Records.OfType<DataRecord>().ToList();
            int f = fields.IndexOf(cell.Field) + fieldStep;
            int r = records.IndexOf(cell.Record) + recordStep;
            if (f >= fields.Count && recordStep == 0)
            {
                f = 0;
                r++;
            }
            else if (f < 0)
            {
                f = fields.Count - 1;
                r--;
            }
            if (r < 0 || r >= records.Count || f < 0 || f >= fields.Count)
                return false;
            this.EndCellEditMode(true);
            this.ActiveCell = records[r].Cells[fields[f]];
            return true;
        }

        #endregion

        #region Filters and initialization

        internal void AddAssumedFilteredOutRecord(DataRecord record) => _assumedFilteredOutRecords.Add(record);

        internal void RemoveAssumedFilteredOutRecord(DataRecord record) => _assumedFilteredOutRecords.Remove(record);

        /// <summary>
        /// A record left edit mode: its filter state is evaluated again.
        /// </summary>
        internal void ProcessRecordWithPendingFilterHelper(DataRecord record) => record.ApplyFiltersHelper();

        /// <summary>
        /// Holds back InitializeRecord for the record; true when it was held back already.
        /// </summary>
        internal bool SuspendInitializeRecordFor(Record record) => !_initializeRecordSuspended.Add(record);

        internal void ResumeInitializeRecordFor(Record record) => _initializeRecordSuspended.Remove(record);

        internal bool IsInitializeRecordSuspendedFor(Record record) => _initializeRecordSuspended.Contains(record);

        /// <summary>
        /// The sorted fields of a layout changed: its records are sorted again.
        /// </summary>
        internal void OnSortCriteriaChanged(FieldLayout fieldLayout)
        {
            if (_recordManager.FieldLayout == fieldLayout)
                _recordManager.Resort();
            this.Sorted?.Invoke(this, new SortedEventArgs());
        }

        /// <summary>
        /// The styles generated for the layouts are stale: the grid measures and draws again.
        /// </summary>
        internal void InvalidateGeneratedStyles(bool regenerateTemplates, bool invalidateItemsHost, bool async)
        {
            this.InvalidateMeasure();
        }

        internal void InvalidateItemsHost() => this.InvalidateMeasure();

        internal void RaiseCellsInViewChangedAsyncHelper()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                this.RecordsInViewChanged?.Invoke(this, new RecordsInViewChangedEventArgs())));
        }

        #endregion

        #region Events

        public event RoutedPropertyChangedEventHandler<IEnumerable> DataSourceChanged;
        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized;
        public event EventHandler<FieldPositionChangingEventArgs> FieldPositionChanging;
        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;
        public event EventHandler<AssigningFieldLayoutToItemEventArgs> AssigningFieldLayoutToItem;
        public event EventHandler<InitializeRecordEventArgs> InitializeRecord;
        public event EventHandler<InitializeTemplateAddRecordEventArgs> InitializeTemplateAddRecord;
        public event EventHandler<RecordAddingEventArgs> RecordAdding;
        public event EventHandler<RecordAddedEventArgs> RecordAdded;
        public event EventHandler<RecordsDeletedEventArgs> RecordsDeleted;
        public event EventHandler<RecordsDeletingEventArgs> RecordsDeleting;
        public event EventHandler<CellUpdatingEventArgs> CellUpdating;
        public event EventHandler<CellUpdatedEventArgs> CellUpdated;
        public event EventHandler<CellChangedEventArgs> CellChanged;
        public event EventHandler<CellActivatedEventArgs> CellActivated;
        public event EventHandler<RecordActivatedEventArgs> RecordActivated;
        public event EventHandler<RecordUpdatingEventArgs> RecordUpdating;
        public event EventHandler<RecordUpdatedEventArgs> RecordUpdated;
        public event EventHandler<RecordUpdateCancelingEventArgs> RecordUpdateCanceling;
        public event EventHandler<RecordUpdateCanceledEventArgs> RecordUpdateCanceled;
        public event EventHandler<DataValueChangedEventArgs> DataValueChanged;
        public event EventHandler<DataErrorEventArgs> DataError;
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
        public event EventHandler<CustomFilterSelectionControlOpeningEventArgs> CustomFilterSelectionControlOpening;

        protected virtual void OnDataSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args) => DataSourceChanged?.Invoke(this, args);

        protected virtual void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args) => FieldLayoutInitialized?.Invoke(this, args);

        protected virtual void OnFieldPositionChanging(FieldPositionChangingEventArgs args) => FieldPositionChanging?.Invoke(this, args);

        protected virtual void OnRecordAdded(RecordAddedEventArgs args) => RecordAdded?.Invoke(this, args);

        protected virtual void OnRecordsDeleted(RecordsDeletedEventArgs args) => RecordsDeleted?.Invoke(this, args);

        internal void RaiseFieldLayoutInitialized(FieldLayout fieldLayout) => this.OnFieldLayoutInitialized(new FieldLayoutInitializedEventArgs(fieldLayout));

        internal void RaiseSelectedItemsChanged(Type type) => this.SelectedItemsChanged?.Invoke(this, new SelectedItemsChangedEventArgs { Type = type });

        internal void RaiseAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs args) => this.AssigningFieldLayoutToItem?.Invoke(this, args);

        internal void RaiseInitializeRecord(Record record, bool reInitialize) => this.InitializeRecord?.Invoke(this, new InitializeRecordEventArgs(record, reInitialize));

        internal void RaiseInitializeTemplateAddRecord(DataRecord record) => this.InitializeTemplateAddRecord?.Invoke(this, new InitializeTemplateAddRecordEventArgs(record));

        internal void RaiseRecordAdding(RecordAddingEventArgs args) => this.RecordAdding?.Invoke(this, args);

        internal void RaiseRecordAdded(RecordAddedEventArgs args) => this.OnRecordAdded(args);

        internal void RaiseCellUpdating(CellUpdatingEventArgs args) => this.CellUpdating?.Invoke(this, args);

        internal void RaiseCellUpdated(CellUpdatedEventArgs args) => this.CellUpdated?.Invoke(this, args);

        internal void RaiseRecordUpdating(RecordUpdatingEventArgs args) => this.RecordUpdating?.Invoke(this, args);

        internal void RaiseRecordUpdated(RecordUpdatedEventArgs args) => this.RecordUpdated?.Invoke(this, args);

        internal void RaiseRecordUpdateCanceling(RecordUpdateCancelingEventArgs args) => this.RecordUpdateCanceling?.Invoke(this, args);

        internal void RaiseRecordUpdateCanceled(RecordUpdateCanceledEventArgs args) => this.RecordUpdateCanceled?.Invoke(this, args);

        internal void RaiseDataValueChanged(DataValueChangedEventArgs args) => this.DataValueChanged?.Invoke(this, args);

        internal void RaiseCustomFilterSelectionControlOpening(CustomFilterSelectionControlOpeningEventArgs args) => this.CustomFilterSelectionControlOpening?.Invoke(this, args);

        internal void RaiseRecordExpandedOrCollapsed(Record record, bool expanded)
        {
            if (expanded)
                this.RecordExpanded?.Invoke(this, new RecordExpandedEventArgs { Record = record });
            else
                this.RecordCollapsed?.Invoke(this, new RecordCollapsedEventArgs { Record = record });
        }

        internal void RaiseDataError(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message, bool suppressErrorMessage)
        {
            this.RaiseDataError(new DataErrorInfo(record, field, exception, operation, message), suppressErrorMessage);
        }

        internal void RaiseDataError(DataErrorInfo errorInfo) => this.RaiseDataError(errorInfo, false);

        /// <summary>
        /// Tells the application of a data error; unless it or the caller says otherwise, the user is
        /// shown the message.
        /// </summary>
        internal void RaiseDataError(DataErrorInfo errorInfo, bool suppressErrorMessage)
        {
            var args = new DataErrorEventArgs(errorInfo) { ShowErrorMessage = !suppressErrorMessage };
            this.DataError?.Invoke(this, args);
            if (args.ShowErrorMessage)
            {
                string message = errorInfo.Exception == null ? errorInfo.Message : errorInfo.Message + Environment.NewLine + errorInfo.Exception.Message;
                Utilities.ShowMessageBox(this, message, GetString("DataErrorMessageTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        /// <summary>
        /// The position of the first record in view among all the records; the grid shows them from
        /// the first.
        /// </summary>
        int IViewPanelInfo.OverallScrollPosition => 0;

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) => false;

        /// <summary>
        /// The most the vertical scroll position can be; the grid shows all its records at once.
        /// </summary>
        double Synetors.Controls.ISupportScrollHelper.VerticalMax => 0;

        public partial class SelectedItemHolder
        {
            public IEnumerator<ISelectableItem> GetEnumerator()
            {
                for (int i = 0, count = this.Count; i < count; i++)
                    yield return this.GetItem(i);
            }

            IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
        }
    }

    /// <summary>
    /// What the grid knows of its data source's items.
    /// </summary>
    internal class DataSourceManager
    {
        private readonly DataPresenterBase _dataPresenter;

        internal DataSourceManager(DataPresenterBase dataPresenter)
        {
            _dataPresenter = dataPresenter;
        }

        /// <summary>
        /// The type of the source's items: from its generic list type, else from its first item.
        /// </summary>
        internal Type GetManufacturedType(bool fromItems)
        {
            var rm = _dataPresenter.RecordManager;
            return rm.ItemType ?? (fromItems && rm.Unsorted.Count > 0 ? rm.Unsorted[0].DataItem?.GetType() : null);
        }
    }

    /// <summary>
    /// The user's changes to the layouts (widths, order, sorting) that the grid saves and loads.
    /// </summary>
    internal class CustomizationsManager
    {
        private readonly DataPresenterBase _dataPresenter;

        internal CustomizationsManager(DataPresenterBase dataPresenter)
        {
            _dataPresenter = dataPresenter;
        }

        /// <summary>
        /// Puts loaded customizations on fields that have just been bound; the program loads none, so
        /// there are none to put.
        /// </summary>
        internal void ApplyCustomizations()
        {
        }
    }

    /// <summary>
    /// The grid's undo history: the actions done, undone last first.
    /// </summary>
    internal class DataPresenterHistory
    {
        private readonly Stack<DataPresenterAction> _undo = new Stack<DataPresenterAction>();

        internal int Count => _undo.Count;

        internal bool PerformAction(DataPresenterAction action, object context)
        {
            if (!action.Perform())
                return false;
            _undo.Push(action);
            return true;
        }

        internal void AddUndoActionInternal(DataPresenterAction action) => _undo.Push(action);

        internal bool Undo() => _undo.Count > 0 && _undo.Pop().Undo();

        /// <summary>
        /// A layout's customizations were cleared: actions on its fields can no longer be undone.
        /// </summary>
        internal void OnCustomizationsChanged(FieldLayout fieldLayout, CustomizationType customizations)
        {
            var kept = _undo.Reverse().Where(a => !a.Affects(fieldLayout)).ToList();
            _undo.Clear();
            foreach (var action in kept)
                _undo.Push(action);
        }
    }

    /// <summary>
    /// An action the grid can undo.
    /// </summary>
    internal abstract class DataPresenterAction
    {
        internal abstract bool Perform();

        internal abstract bool Undo();

        internal abstract bool Affects(FieldLayout fieldLayout);
    }

    /// <summary>
    /// Setting one cell's value; undone by setting the value it had.
    /// </summary>
    internal class SingleCellValueAction : DataPresenterAction
    {
        private readonly object _value;
        private readonly bool _useConverter;
        private readonly DataRecord _record;
        private readonly Field _field;
        private object _undoValue;
        private readonly bool _isCommittingEdit;

        internal SingleCellValueAction(object value, bool useConverter, DataRecord record, Field field, object undoValue, bool isCommittingEdit)
        {
            _value = value;
            _useConverter = useConverter;
            _record = record;
            _field = field;
            _undoValue = undoValue;
            _isCommittingEdit = isCommittingEdit;
        }

        internal override bool Perform()
        {
            if (_undoValue == DataRecord.UndoValueMissing)
                _undoValue = _record.GetCellValue(_field, _useConverter);
            return _record.SetCellValue(_field, _value, _useConverter, false, false, DataRecord.UndoValueMissing, _isCommittingEdit);
        }

        internal override bool Undo() => _record.SetCellValue(_field, _undoValue, _useConverter, false, false, DataRecord.UndoValueMissing, false);

        internal override bool Affects(FieldLayout fieldLayout) => _field.Owner == fieldLayout;
    }

    /// <summary>
    /// Deleting records (or, added to the history when a record is added, its removal); undone by
    /// putting their items back.
    /// </summary>
    internal class DeleteRecordsAction : DataPresenterAction
    {
        private readonly DataPresenterBase _dataPresenter;
        private readonly Record[] _records;
        private readonly bool _performDelete;
        private readonly List<Tuple<IList, int, object>> _removed = new List<Tuple<IList, int, object>>();

        internal DeleteRecordsAction(DataPresenterBase dataPresenter, Record[] records, bool performDelete)
        {
            _dataPresenter = dataPresenter;
            _records = records;
            _performDelete = performDelete;
        }

        internal override bool Perform()
        {
            foreach (var record in _records.OfType<DataRecord>())
            {
                var list = record.RecordManager?.List;
                if (list != null)
                    _removed.Add(Tuple.Create(list, record.DataItemIndex, record.DataItem));
                record.DeleteHelper();
            }
            return true;
        }

        /// <summary>
        /// Removes the added records' items again, or puts the deleted items back where they were.
        /// </summary>
        internal override bool Undo()
        {
            if (!_performDelete && _removed.Count == 0)
                return this.Perform();
            foreach (var removed in Enumerable.Reverse(_removed))
                removed.Item1.Insert(Math.Min(Math.Max(removed.Item2, 0), removed.Item1.Count), removed.Item3);
            return true;
        }

        internal override bool Affects(FieldLayout fieldLayout) => false;
    }
}
