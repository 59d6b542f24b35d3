// A stand-in for the cell core of the Synetors DataPresenter that 102's DataRecord uses and no folder
// holds: cells (bound and unbound), the record's cell collection, the history of a cell's values and
// the description of a data error. Compiled into the Synetors.Windows.DataPresenter assembly (102);
// written from the calls of 102 and the program, each member doing the plain work its name says: a
// bound cell reads and writes its record's data item, an unbound cell keeps its own value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Synetors.Windows.Selection;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// The value of a field in a data record.
    /// </summary>
    public class Cell : PropertyChangeNotifier, ISelectableItem
    {
        private bool _isSelected;
        private bool _isDataChanged;
        private List<DataValueInfo> _valueHistory;

        protected internal Cell(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; }

        public Field Field { get; }

        public DataPresenterBase DataPresenter => Record?.DataPresenter;

        public object Value
        {
            get => Record.GetCellValue(Field, false);
            set => Record.SetCellValue(Field, value, false);
        }

        internal object ConvertedValue => Record.GetCellValue(Field, true);

        public bool IsActive
        {
            get => DataPresenter?.ActiveCell == this;
            set
            {
                var dp = DataPresenter;
                if (dp != null)
                    dp.ActiveCell = value ? this : (dp.ActiveCell == this ? null : dp.ActiveCell);
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                var dp = DataPresenter;
                if (dp == null)
                    InternalSelect(value);
                else if (value)
                    dp.SelectedItems.Cells.Add(this);
                else
                    dp.SelectedItems.Cells.Remove(this);
            }
        }

        internal void InternalSelect(bool value)
        {
            if (_isSelected == value)
                return;
            _isSelected = value;
            RaisePropertyChangedEvent(nameof(IsSelected));
        }

        public bool IsInEditMode => DataPresenter?.CellInEditMode == this;

        public bool IsDataChanged => _isDataChanged;

        public bool? IsEnabled { get; set; }

        public bool? IsTabStop { get; set; }

        public Type EditAsType { get; set; }

        public Type EditorType { get; set; }

        internal Type EditAsTypeResolved => EditAsType ?? Field.EditAsTypeResolved;

        internal Type EditorTypeResolved => EditorType ?? Field.EditorTypeResolved;

        internal virtual bool IsUnbound => false;

        public object DataError => Record.GetCellDataError(Field);

        public bool HasDataError => Record.GetCellHasDataError(Field);

        internal CellValuePresenter AssociatedCellValuePresenterInternal { get; set; }

        public CellValuePresenter AssociatedCellValuePresenter => AssociatedCellValuePresenterInternal;

        internal IList<DataValueInfo> DataValueInfoHistoryCache => _valueHistory;

        internal void InternalSetDataChanged(bool value)
        {
            if (_isDataChanged == value)
                return;
            _isDataChanged = value;
            if (value)
                Record.OnEditValueChanged(false, true);
            RaisePropertyChangedEvent(nameof(IsDataChanged));
        }

        /// <summary>
        /// Leaves edit mode, keeping the edited value when acceptChanges is set.
        /// </summary>
        public void EndEditMode(bool acceptChanges, bool force)
        {
            var dp = DataPresenter;
            if (dp != null && dp.CellInEditMode == this)
                dp.EndCellEditMode(acceptChanges);
        }

        internal void AddDataValueChangedHistoryEntryForCurrentValue()
        {
            if (_valueHistory == null)
                _valueHistory = new List<DataValueInfo>();
            _valueHistory.Add(new DataValueInfo(Value, DateTime.Now));
        }

        internal void ClearDataValueChangedHistory(bool clearAll)
        {
            if (_valueHistory == null)
                return;
            if (clearAll)
                _valueHistory = null;
            else if (_valueHistory.Count > 1)
                _valueHistory.RemoveRange(0, _valueHistory.Count - 1);
        }

        internal void RaiseValueChangedNotifications()
        {
            RaisePropertyChangedEvent(nameof(Value));
            RaisePropertyChangedEvent(nameof(ConvertedValue));
        }

        internal void RaiseDataErrorNotifications()
        {
            RaisePropertyChangedEvent(nameof(DataError));
            RaisePropertyChangedEvent(nameof(HasDataError));
        }

        /// <summary>
        /// UI automation learns of value changes from the cell's presenter, which this grid does not
        /// show.
        /// </summary>
        internal void RaiseAutomationValueChanged(object oldValue, object newValue)
        {
        }
    }

    /// <summary>
    /// The cell of an unbound field: it keeps its own value, or follows its field's binding path on
    /// the data item.
    /// </summary>
    public class UnboundCell : Cell
    {
        private object _value;

        internal UnboundCell(DataRecord record, Field field) : base(record, field)
        {
        }

        internal override bool IsUnbound => true;

        internal bool HasUnboundDataEverBeenSet { get; private set; }

        internal object DataErrorInternal { get; set; }

        internal object ValueInternal
        {
            get
            {
                var path = (Field as UnboundField)?.BindingPath;
                if (!HasUnboundDataEverBeenSet && path != null && Record.DataItem != null)
                    return BindingEvaluator.GetValue(Record.DataItem, new System.Windows.Data.Binding { Path = path });
                return _value;
            }
            set
            {
                var path = (Field as UnboundField)?.BindingPath;
                if (!HasUnboundDataEverBeenSet && path != null && Record.DataItem != null
                    && BindingEvaluator.SetValue(Record.DataItem, new System.Windows.Data.Binding { Path = path }, value))
                {
                    RaiseValueChangedNotifications();
                    return;
                }
                _value = value;
                HasUnboundDataEverBeenSet = true;
                RaiseValueChangedNotifications();
            }
        }

        internal void RefreshBindings() => RaiseValueChangedNotifications();

        internal void RefreshCellValue() => RaiseValueChangedNotifications();
    }

    /// <summary>
    /// The cells of a data record, one for each field of its layout, made when first asked for.
    /// </summary>
    public class CellCollection : IEnumerable<Cell>
    {
        private readonly DataRecord _record;
        private readonly Dictionary<Field, Cell> _cells = new Dictionary<Field, Cell>();

        internal CellCollection(DataRecord record)
        {
            _record = record;
        }

        private FieldCollection Fields => _record.FieldLayout.Fields;

        public int Count => Fields.Count;

        public Cell this[Field field]
        {
            get
            {
                if (field == null)
                    throw new ArgumentNullException(nameof(field));
                if (!_cells.TryGetValue(field, out var cell))
                {
                    cell = field.BindingType == BindingType.Unbound ? new UnboundCell(_record, field) : new Cell(_record, field);
                    _cells[field] = cell;
                }
                return cell;
            }
        }

        public Cell this[int index] => this[Fields[index]];

        public Cell this[string fieldName] => Fields[fieldName] is Field field ? this[field] : null;

        internal Cell GetCellIfAllocated(Field field) => field != null && _cells.TryGetValue(field, out var cell) ? cell : null;

        internal Cell GetCellIfAllocated(int index) => index >= 0 && index < Fields.Count ? GetCellIfAllocated(Fields[index]) : null;

        public bool IsCellAllocated(Field field) => GetCellIfAllocated(field) != null;

        public bool IsCellAllocated(int index) => GetCellIfAllocated(index) != null;

        internal bool HasSelectedCells => _cells.Values.Any(c => c.IsSelected);

        /// <summary>
        /// Gives the cells the enabled and tab-stop settings of the associated record's cells.
        /// </summary>
        internal void CloneAssociatedCellSettings(CellCollection source)
        {
            foreach (var pair in source._cells)
            {
                var field = Fields[pair.Key.Name];
                if (field == null)
                    continue;
                var cell = this[field];
                cell.IsEnabled = pair.Value.IsEnabled;
                cell.IsTabStop = pair.Value.IsTabStop;
            }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            foreach (var field in Fields.ToList())
                yield return this[field];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilterCell : Cell
    {
        public FilterCell(DataRecord record, Field field) : base(record, field)
        {
        }
    }

    /// <summary>
    /// A value a cell had, and when.
    /// </summary>
    public class DataValueInfo
    {
        public DataValueInfo(object value, DateTime timeStamp)
        {
            Value = value;
            TimeStamp = timeStamp;
        }

        public object Value { get; }

        public DateTime TimeStamp { get; }
    }

    /// <summary>
    /// A failure to read, write or commit a record's data.
    /// </summary>
    public class DataErrorInfo
    {
        internal DataErrorInfo(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message)
        {
            Record = record;
            Field = field;
            Exception = exception;
            Operation = operation;
            Message = message;
        }

        public DataRecord Record { get; }
        public Field Field { get; }
        public Exception Exception { get; }
        public DataErrorOperation Operation { get; }
        public string Message { get; }
        public Cell Cell => Field == null ? null : Record?.Cells[Field];
    }
}
