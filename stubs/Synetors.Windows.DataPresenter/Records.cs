// A stand-in for the record core of the Synetors DataPresenter that 102's DataRecord, HeaderRecord
// and TemplateDataRecord build on and no folder holds: the Record base, the record collections, the
// record manager that makes a DataRecord for each item of the data source, and the group-by and
// expandable-field records. Compiled into the Synetors.Windows.DataPresenter assembly (102);
// written from 102's and the program's calls, each member doing the plain work its name says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Selection;

namespace Synetors.Windows.DataPresenter
{
    public enum DataChangeType { CellDataChange, RecordDataChange, AddRecord, RemoveRecord, Reset }

    /// <summary>
    /// A row of the grid: its field layout, the collection that holds it, its selection, activation
    /// and expansion state, and its filter state.
    /// </summary>
    public abstract class Record : PropertyChangeNotifier, ISelectableItem
    {
        [Flags]
        internal enum FilterState
        {
            NeedsToRefilter = 0x1,
            FilteredIn = 0x2,
            FilteredOut = 0x4,
            NeverFilter = 0x8,
            ForceFilterEvaluation = 0x10 | NeedsToRefilter,
        }

        internal FilterState _cachedFilterState = FilterState.NeedsToRefilter;
        private readonly FieldLayout _fieldLayout;
        private RecordCollectionBase _parentCollection;
        private bool _isSelected;
        private bool _isExpanded;
        private string _description;
        private bool? _shouldCollapseEmptyCells;
        private bool? _isContainingCardCollapsed;
        private bool _isEnabled = true;
        private ViewableRecordCollection _viewableChildRecords;

        protected Record(FieldLayout fieldLayout, RecordCollectionBase parentCollection)
        {
            _fieldLayout = fieldLayout;
            _parentCollection = parentCollection;
        }

        public FieldLayout FieldLayout => _fieldLayout;

        public RecordCollectionBase ParentCollection => _parentCollection;

        internal void InitializeParentCollection(RecordCollectionBase parentCollection) => _parentCollection = parentCollection;

        public DataPresenterBase DataPresenter => _parentCollection?.DataPresenter ?? _fieldLayout?.DataPresenter;

        public Record ParentRecord => _parentCollection?.ParentRecord;

        public DataRecord ParentDataRecord => _parentCollection?.ParentDataRecord;

        internal RecordManager RecordManager => _parentCollection?.ParentRecordManager;

        /// <summary>
        /// The position of the record in its parent collection.
        /// </summary>
        public int Index => _parentCollection == null ? -1 : _parentCollection.IndexOf(this);

        /// <summary>
        /// The position of the record among the records of its collection that are in view.
        /// </summary>
        public int VisibleIndex => _parentCollection == null ? -1 : _parentCollection.ViewableRecords.IndexOf(this);

        public object Tag { get; set; }

        public virtual string Description
        {
            get => _description;
            set
            {
                _description = value;
                this.RaisePropertyChangedEvent(nameof(Description));
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value || (value && !this.IsSelectable))
                    return;
                var dp = this.DataPresenter;
                if (dp != null)
                {
                    if (value)
                        dp.SelectedItems.Records.Add(this);
                    else
                        dp.SelectedItems.Records.Remove(this);
                }
                else
                {
                    this.InternalSelect(value);
                }
            }
        }

        internal void InternalSelect(bool value)
        {
            if (_isSelected == value)
                return;
            _isSelected = value;
            this.RaisePropertyChangedEvent(nameof(IsSelected));
        }

        public bool IsActive
        {
            get => this.DataPresenter?.ActiveRecord == this;
            set
            {
                var dp = this.DataPresenter;
                if (dp != null)
                    dp.ActiveRecord = value ? this : (dp.ActiveRecord == this ? null : dp.ActiveRecord);
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => this.SetIsExpanded(value, null);
        }

        internal void SetIsExpanded(bool value, object undoInfo)
        {
            if (_isExpanded == value)
                return;
            _isExpanded = value;
            this.DataPresenter?.RaiseRecordExpandedOrCollapsed(this, value);
            this.RaisePropertyChangedEvent(nameof(IsExpanded));
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                this.RaisePropertyChangedEvent(nameof(IsEnabled));
            }
        }

        internal bool IsEnabledResolved => _isEnabled && (this.ParentRecord == null || this.ParentRecord.IsEnabledResolved);

        public bool? ShouldCollapseEmptyCells
        {
            get => _shouldCollapseEmptyCells;
            set
            {
                _shouldCollapseEmptyCells = value;
                this.RaisePropertyChangedEvent(nameof(ShouldCollapseEmptyCells));
            }
        }

        public bool? IsContainingCardCollapsed
        {
            get => _isContainingCardCollapsed;
            set
            {
                _isContainingCardCollapsed = value;
                this.RaisePropertyChangedEvent(nameof(IsContainingCardCollapsed));
            }
        }

        /// <summary>
        /// True when the current filters leave the record out, false when they keep it, null when
        /// the record is not filtered.
        /// </summary>
        public bool? IsFilteredOut => this.InternalIsFilteredOutNullable_Verify;

        internal bool? InternalIsFilteredOutNullable_Verify
        {
            get
            {
                this.EnsureFiltersEvaluated();
                if ((_cachedFilterState & FilterState.NeverFilter) != 0)
                    return null;
                if ((_cachedFilterState & FilterState.FilteredOut) != 0)
                    return true;
                if ((_cachedFilterState & FilterState.FilteredIn) != 0)
                    return false;
                return null;
            }
        }

        internal void InternalSetFilterState(FilterState filterState, bool raiseNotifications)
        {
            bool? old = this.InternalIsFilteredOutNullable_Verify;
            _cachedFilterState = filterState;
            if (raiseNotifications && old != this.InternalIsFilteredOutNullable_Verify)
                this.RaisePropertyChangedEvent(nameof(IsFilteredOut));
        }

        internal void RaisePropertyChangedEventInternal(string propertyName) => this.RaisePropertyChangedEvent(propertyName);

        /// <summary>
        /// The presenter showing the record; this grid shows none.
        /// </summary>
        internal RecordPresenter AssociatedRecordPresenter { get; set; }

        /// <summary>
        /// Fixed records stay in view while the others scroll; this grid fixes none.
        /// </summary>
        internal bool IsFixed => false;

        /// <summary>
        /// The number of records above this one.
        /// </summary>
        internal int NestingDepth
        {
            get
            {
                int depth = 0;
                for (var parent = this.ParentRecord; parent != null; parent = parent.ParentRecord)
                    depth++;
                return depth;
            }
        }

        internal int NestingDepthOfGroupByRcds
        {
            get
            {
                int depth = 0;
                for (var parent = this.ParentRecord; parent != null; parent = parent.ParentRecord)
                {
                    if (parent is GroupByRecord)
                        depth++;
                }
                return depth;
            }
        }

        /// <summary>
        /// The number of data-record levels above this record.
        /// </summary>
        internal virtual int NestingDepthOfDataRcds
        {
            get
            {
                int depth = 0;
                for (var parent = this.ParentDataRecord; parent != null; parent = parent.ParentDataRecord)
                    depth++;
                return depth;
            }
        }

        internal Record TopLevelGroupByFieldRecord
        {
            get
            {
                Record top = null;
                for (var record = this.ParentRecord; record != null; record = record.ParentRecord)
                {
                    if (record.RecordType == RecordType.GroupByField)
                        top = record;
                }
                return top;
            }
        }

        /// <summary>
        /// The record's place in the grid's flattened order of records, used to compare records in a
        /// range selection.
        /// </summary>
        internal long OverallSelectionPosition
        {
            get
            {
                var dp = this.DataPresenter;
                return dp == null ? this.Index : dp.GetOverallRecordPosition(this);
            }
        }

        internal bool HasVisibleChildren => this.ViewableChildRecordsIfNeeded?.Count > 0;

        internal ViewableRecordCollection ViewableChildRecords
        {
            get
            {
                var children = this.ChildRecordsInternal;
                if (children == null)
                    return null;
                if (_viewableChildRecords == null || _viewableChildRecords.Records != children)
                    _viewableChildRecords = children.ViewableRecords;
                return _viewableChildRecords;
            }
        }

        /// <summary>
        /// The indent of the record in a flat view: one level for each record above it.
        /// </summary>
        internal double CalculateFlatViewIndent(double levelIndentation) => this.NestingDepth * levelIndentation;

        /// <summary>
        /// The number of rows the record and its children take changed; this grid counts no rows.
        /// </summary>
        internal void DirtyScrollCount()
        {
        }

        /// <summary>
        /// Drops the sizes measured for the record's cells when sizing to content; none are kept here.
        /// </summary>
        internal void ClearSizeToContentManager(Cell cell)
        {
        }

        /// <summary>
        /// Raises the grid's InitializeRecord event for the record.
        /// </summary>
        internal void FireInitializeRecord(bool reInitialize, bool sortValueChanged)
        {
            var dp = this.DataPresenter;
            if (dp != null && !dp.IsInitializeRecordSuspendedFor(this))
                dp.RaiseInitializeRecord(this, reInitialize);
        }

        public abstract RecordType RecordType { get; }

        public virtual bool IsDataRecord => false;

        public virtual bool IsSpecialRecord => false;

        public virtual bool HasChildren => this.HasChildrenInternal;

        internal virtual bool HasChildrenInternal => false;

        internal virtual bool HasChildData => this.ChildRecordsInternal?.Count > 0;

        public virtual Record GetAssociatedRecord() => null;

        internal virtual RecordCollectionBase ChildRecordsIfNeeded => null;

        internal virtual RecordCollectionBase ChildRecordsInternal => null;

        internal virtual ViewableRecordCollection ViewableChildRecordsIfNeeded => null;

        internal virtual bool CanDelete => false;

        internal virtual bool IsIndexValid => this.Index >= 0;

        internal virtual bool IsOnTopWhenFixed => false;

        protected internal virtual bool IsSelectable => true;

        internal virtual bool IsStillValid => _parentCollection != null;

        internal virtual bool IsTemplateDataRecord => false;

        public virtual bool ShouldCollapseEmptyCellsResolved => _shouldCollapseEmptyCells ?? false;

        internal virtual bool ShouldCollapseCell(FieldItem fieldItem) => false;

        internal virtual void SortChildren()
        {
        }

        internal virtual void EnsureFiltersEvaluated()
        {
        }

        internal virtual void OnAssociatedRecordPresenterChanged()
        {
        }

        internal virtual RecordPresenter CreateRecordPresenter() => new RecordPresenter();

        internal virtual void CloneAssociatedRecordSettings(Record associatedRecord, IExportOptions options)
        {
            if (associatedRecord == null)
                return;
            _isExpanded = associatedRecord._isExpanded;
            _shouldCollapseEmptyCells = associatedRecord._shouldCollapseEmptyCells;
            _isContainingCardCollapsed = associatedRecord._isContainingCardCollapsed;
        }

        internal virtual bool ToggleContainingCardCollapsedState(bool addToUndo) => false;

        internal virtual bool ToggleContainingCardEmptyCellsCollapsedState(bool addToUndo) => false;

        internal virtual Record RecordForLayoutCalculations => this;
    }

    /// <summary>
    /// The records of a collection, kept in a list that may hold empty slots in the real grid; here
    /// every slot holds its record.
    /// </summary>
    public class RecordSparseArray
    {
        private readonly List<Record> _items;

        internal RecordSparseArray(List<Record> items)
        {
            _items = items;
        }

        public int Count => _items.Count;

        public Record GetItem(int index, bool create) => _items[index];

        public bool Contains(Record record) => _items.Contains(record);

        public int IndexOf(Record record) => _items.IndexOf(record);

        internal IEnumerable<Record> NonNullItems => _items.Where(r => r != null);

        /// <summary>
        /// The rows a record takes in view changed; the rows are counted when asked for here.
        /// </summary>
        internal void NotifyItemScrollCountChanged(Record record)
        {
        }
    }

    /// <summary>
    /// A list of records with the parent record, record manager and field layout they share.
    /// </summary>
    public abstract class RecordCollectionBase : IList, IEnumerable<Record>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly List<Record> _records = new List<Record>();
        private readonly RecordSparseArray _sparseArray;
        private ViewableRecordCollection _viewableRecords;
        private int _updateCount;
        private bool _changedDuringUpdate;

        protected RecordCollectionBase(DataPresenterBase dataPresenter, RecordManager recordManager, Record parentRecord, FieldLayout fieldLayout)
        {
            DataPresenter = dataPresenter;
            ParentRecordManager = recordManager;
            ParentRecord = parentRecord;
            FieldLayout = fieldLayout;
            _sparseArray = new RecordSparseArray(_records);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataPresenterBase DataPresenter { get; }

        internal RecordManager ParentRecordManager { get; }

        public Record ParentRecord { get; }

        /// <summary>
        /// The data record above the records: the parent record, or the data record an expandable
        /// field or group-by record stands under.
        /// </summary>
        public DataRecord ParentDataRecord
        {
            get
            {
                for (var record = ParentRecord; record != null; record = record.ParentRecord)
                {
                    if (record is DataRecord dataRecord)
                        return dataRecord;
                }
                return null;
            }
        }

        public FieldLayout FieldLayout { get; internal set; }

        internal RecordSparseArray SparseArray => _sparseArray;

        internal ViewableRecordCollection ViewableRecords => _viewableRecords ?? (_viewableRecords = new ViewableRecordCollection(this));

        public int Count => _records.Count;

        public Record this[int index] => _records[index];

        public int IndexOf(Record record) => _records.IndexOf(record);

        public bool Contains(Record record) => _records.Contains(record);

        internal void AddRecord(Record record) => InsertRecord(_records.Count, record);

        internal void InsertRecord(int index, Record record)
        {
            _records.Insert(index, record);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, record, index));
        }

        internal void RemoveRecord(Record record)
        {
            int index = _records.IndexOf(record);
            if (index < 0)
                return;
            _records.RemoveAt(index);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, record, index));
        }

        internal void ReplaceRecords(IEnumerable<Record> records)
        {
            var list = records.ToList();
            _records.Clear();
            _records.AddRange(list);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        internal void BeginUpdate() => _updateCount++;

        internal void EndUpdate(bool raiseReset)
        {
            if (_updateCount > 0 && --_updateCount == 0 && _changedDuringUpdate)
            {
                _changedDuringUpdate = false;
                if (raiseReset)
                    OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_updateCount > 0)
            {
                _changedDuringUpdate = true;
                return;
            }
            CollectionChanged?.Invoke(this, e);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }

        public IEnumerator<Record> GetEnumerator() => _records.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        bool IList.IsReadOnly => true;
        bool IList.IsFixedSize => false;
        object IList.this[int index] { get => _records[index]; set => throw new NotSupportedException(); }
        int IList.Add(object value) => throw new NotSupportedException();
        void IList.Clear() => throw new NotSupportedException();
        bool IList.Contains(object value) => _records.Contains(value as Record);
        int IList.IndexOf(object value) => _records.IndexOf(value as Record);
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) => throw new NotSupportedException();
        void IList.RemoveAt(int index) => throw new NotSupportedException();
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => _records;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_records).CopyTo(array, index);
    }

    /// <summary>
    /// The records the grid shows at one level.
    /// </summary>
    public class RecordCollection : RecordCollectionBase
    {
        internal RecordCollection(DataPresenterBase dataPresenter, RecordManager recordManager, Record parentRecord)
            : base(dataPresenter, recordManager, parentRecord, recordManager?.FieldLayout)
        {
        }
    }

    /// <summary>
    /// The data records of a record manager, in the order of the data source.
    /// </summary>
    public class DataRecordCollection : RecordCollectionBase
    {
        internal DataRecordCollection(DataPresenterBase dataPresenter, RecordManager recordManager, Record parentRecord)
            : base(dataPresenter, recordManager, parentRecord, recordManager?.FieldLayout)
        {
        }

        public new DataRecord this[int index] => (DataRecord)base[index];
    }

    /// <summary>
    /// The records of a collection that are in view: the add record on top, when the layout allows
    /// adding, then the records the filters keep.
    /// </summary>
    public class ViewableRecordCollection : IEnumerable<Record>
    {
        internal ViewableRecordCollection(RecordCollectionBase records)
        {
            Records = records;
        }

        internal RecordCollectionBase Records { get; }

        private DataRecord AddRecord =>
            Records.ParentRecordManager != null && Records.ParentRecordManager.Current == Records ? Records.ParentRecordManager.CurrentAddRecordInternal : null;

        private IEnumerable<Record> InView
        {
            get
            {
                var add = this.AddRecord;
                var kept = Records.Where(r => r != add && r.IsFilteredOut != true);
                return add == null ? kept : new Record[] { add }.Concat(kept);
            }
        }

        public int Count => InView.Count();

        public Record this[int index] => InView.ElementAt(index);

        public int IndexOf(Record record)
        {
            int i = 0;
            foreach (var r in InView)
            {
                if (r == record)
                    return i;
                i++;
            }
            return -1;
        }

        internal RecordSparseArray RecordCollectionSparseArray => Records.SparseArray;

        /// <summary>
        /// The special records (add record, filter record) shown above the data records.
        /// </summary>
        internal int CountOfSpecialRecordsOnTop => this.AddRecord == null ? 0 : 1;

        internal bool IsAddRecordOnTop => this.AddRecord != null;

        /// <summary>
        /// Filters are evaluated when a record is asked for its filter state, never in slices of time.
        /// </summary>
        internal bool IsBetweenTimeSlices => false;

        internal bool EnsureFiltersEvaluated() => true;

        public IEnumerator<Record> GetEnumerator() => InView.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The record for a list-valued field of a data record; its children are the list's items.
    /// </summary>
    public class ExpandableFieldRecord : Record
    {
        private RecordManager _childRecordManager;

        internal ExpandableFieldRecord(DataRecord parentRecord, Field field, RecordCollectionBase parentCollection)
            : base(parentRecord.FieldLayout, parentCollection)
        {
            Field = field;
        }

        public Field Field { get; }

        public override RecordType RecordType => RecordType.ExpandableFieldRecord;

        public override string Description
        {
            get => base.Description ?? Field.Label?.ToString() ?? Field.Name;
            set => base.Description = value;
        }

        internal RecordManager ChildRecordManagerIfAllocated => _childRecordManager;

        internal RecordManager ChildRecordManagerIfNeeded
        {
            get
            {
                if (_childRecordManager == null && this.ParentDataRecord != null)
                {
                    _childRecordManager = new RecordManager(this.DataPresenter, this, null);
                    _childRecordManager.DataSource = this.ParentDataRecord.GetCellValue(Field, true) as IEnumerable;
                }
                return _childRecordManager;
            }
        }

        public RecordCollectionBase ChildRecords => this.ChildRecordManagerIfNeeded?.Current;

        internal override RecordCollectionBase ChildRecordsInternal => this.ChildRecords;

        internal override RecordCollectionBase ChildRecordsIfNeeded => _childRecordManager?.Current;

        internal override bool HasChildrenInternal
        {
            get
            {
                if (_childRecordManager != null)
                    return _childRecordManager.Unsorted.Count > 0;
                var list = this.ParentDataRecord?.GetCellValue(Field, true) as IEnumerable;
                return list != null && list.GetEnumerator().MoveNext();
            }
        }

        /// <summary>
        /// The parent's value of the field changed: the children follow the new list.
        /// </summary>
        internal void OnDataChanged()
        {
            if (_childRecordManager != null)
                _childRecordManager.DataSource = this.ParentDataRecord?.GetCellValue(Field, true) as IEnumerable;
            this.RaisePropertyChangedEvent(nameof(HasChildren));
        }

        /// <summary>
        /// Watches a child list that has no expandable-field record yet, so the record is made once
        /// the list has items.
        /// </summary>
        internal class ChildDataTrackingInfo
        {
            internal readonly IEnumerable _childData;

            internal ChildDataTrackingInfo(IEnumerable childData)
            {
                _childData = childData;
            }

            /// <summary>
            /// True when the list has items, so the record's expandable-field records are needed.
            /// </summary>
            internal bool Initialize(DataPresenterBase dataPresenter, bool alwaysCreateIfEnumerable)
            {
                return alwaysCreateIfEnumerable || (_childData != null && _childData.GetEnumerator().MoveNext());
            }

            internal void Wire(DataRecord record)
            {
                if (_childData is INotifyCollectionChanged ncc)
                    CollectionChangedEventManager.AddListener(ncc, record);
            }

            internal void Unwire(DataRecord record)
            {
                if (_childData is INotifyCollectionChanged ncc)
                    CollectionChangedEventManager.RemoveListener(ncc, record);
            }
        }
    }

    /// <summary>
    /// The expandable-field records of a data record, one for each of its layout's list-valued fields.
    /// </summary>
    public class ExpandableFieldRecordCollection : RecordCollectionBase
    {
        private readonly DataRecord _parentRecord;

        internal ExpandableFieldRecordCollection(DataRecord parentRecord, RecordManager recordManager, FieldLayout fieldLayout)
            : base(parentRecord.DataPresenter, recordManager, parentRecord, fieldLayout)
        {
            _parentRecord = parentRecord;
        }

        public new ExpandableFieldRecord this[int index] => (ExpandableFieldRecord)base[index];

        public int IndexOf(Field field)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Field == field)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Makes the records of expandable fields that have none and drops those of fields that are
        /// gone or no longer expandable.
        /// </summary>
        internal void VerifyChildren()
        {
            var fields = FieldLayout.Fields.Where(f => f.IsExpandableResolved).ToList();
            foreach (var record in this.ToList())
            {
                if (!fields.Contains(((ExpandableFieldRecord)record).Field))
                    RemoveRecord(record);
            }
            for (int i = 0; i < fields.Count; i++)
            {
                if (IndexOf(fields[i]) < 0)
                    InsertRecord(Math.Min(i, Count), new ExpandableFieldRecord(_parentRecord, fields[i], this));
            }
        }
    }

    /// <summary>
    /// A record heading the records that share a value of a group-by field.
    /// </summary>
    public class GroupByRecord : Record
    {
        private readonly List<SummaryResult> _summaryResults = new List<SummaryResult>();

        internal GroupByRecord(FieldLayout fieldLayout, RecordCollectionBase parentCollection)
            : base(fieldLayout, parentCollection)
        {
        }

        public override RecordType RecordType => RecordType.GroupByField;

        public object Value { get; internal set; }

        public override string Description
        {
            get => base.Description ?? Convert.ToString(Value);
            set => base.Description = value;
        }

        internal IEnumerable<SummaryResult> GetSummaryResults() => _summaryResults;

        internal bool HasSummaryResults() => _summaryResults.Count > 0;
    }

    /// <summary>
    /// The edit and add calls of an editable collection view that a data source offers.
    /// </summary>
    internal class EditableCollectionViewProxy
    {
        private readonly IEditableCollectionView _view;

        internal EditableCollectionViewProxy(IEditableCollectionView view)
        {
            _view = view;
        }

        internal bool IsEditingItem => _view.IsEditingItem;
        internal object CurrentEditItem => _view.CurrentEditItem;
        internal bool IsAddingNew => _view.IsAddingNew;
        internal object CurrentAddItem => _view.CurrentAddItem;
        internal bool CanCancelEdit => _view.CanCancelEdit;
        internal void EditItem(object item) => _view.EditItem(item);
        internal void CancelEdit() => _view.CancelEdit();
        internal void CancelNew() => _view.CancelNew();
        internal void CommitEdit() => _view.CommitEdit();
        internal void CommitNew() => _view.CommitNew();
        internal object AddNew() => _view.AddNew();
    }

    /// <summary>
    /// Makes and keeps the records of one level of a data source: a DataRecord for each item, in the
    /// source's order (Unsorted) and in the order of the layout's sorted fields (Current, the records'
    /// parent collection); it follows the source's changes, adds, commits and deletes items, and holds
    /// the add record.
    /// </summary>
    public class RecordManager : PropertyChangeNotifier, IWeakEventListener
    {
        /// <summary>
        /// The sort and group versions of a field layout that a record was made under.
        /// </summary>
        internal class SortGroupVersionTracker
        {
            internal SortGroupVersionTracker(FieldLayout fieldLayout)
            {
                FieldLayout = fieldLayout;
                SortVersion = fieldLayout.SortVersion;
            }

            internal FieldLayout FieldLayout { get; }

            internal int SortVersion { get; }
        }

        /// <summary>
        /// Compares the records of one field layout by the cell values of its sorted fields.
        /// </summary>
        internal class SameFieldRecordsSortComparer : IComparer<Record>
        {
            private readonly List<FieldSortDescription> _sortFields;

            internal SameFieldRecordsSortComparer(IEnumerable<FieldSortDescription> sortFields)
            {
                _sortFields = sortFields.ToList();
            }

            /// <summary>
            /// A record's cached value of a sorted field.
            /// </summary>
            internal class CellInfo
            {
                internal object Value;
            }

            public int Compare(Record x, Record y)
            {
                var a = x as DataRecord;
                var b = y as DataRecord;
                if (a == null || b == null)
                    return 0;
                foreach (var sort in _sortFields)
                {
                    var field = sort.Field ?? a.FieldLayout.Fields[sort.FieldName];
                    if (field == null)
                        continue;
                    int result = Comparer.Default.Compare(a.GetCellValue(field, false), b.GetCellValue(field, false));
                    if (result != 0)
                        return sort.Direction == ListSortDirection.Descending ? -result : result;
                }
                return a.DataItemIndex.CompareTo(b.DataItemIndex);
            }
        }

        private readonly Dictionary<object, DataRecord> _recordsByItem = new Dictionary<object, DataRecord>();
        private readonly Dictionary<Field, object> _addRecordCellData = new Dictionary<Field, object>();
        private IEnumerable _dataSource;
        private DataRecord _currentAddRecord;
        private bool _isAddingNew;
        private bool _isReloadPending;

        internal RecordManager(DataPresenterBase dataPresenter, Record parentRecord, FieldLayout fieldLayout)
        {
            DataPresenter = dataPresenter;
            ParentRecord = parentRecord;
            FieldLayout = fieldLayout;
            Unsorted = new DataRecordCollection(dataPresenter, this, parentRecord);
            Current = new RecordCollection(dataPresenter, this, parentRecord);
        }

        public DataPresenterBase DataPresenter { get; }

        public Record ParentRecord { get; }

        public FieldLayout FieldLayout { get; private set; }

        /// <summary>
        /// The records in the order of the data source.
        /// </summary>
        public DataRecordCollection Unsorted { get; }

        internal DataRecordCollection UnsortedInternalVerify => Unsorted;

        /// <summary>
        /// The records in the order of the layout's sorted fields.
        /// </summary>
        public RecordCollection Current { get; }

        internal RecordCollection Sorted => Current;

        internal IList List { get; private set; }

        internal IBindingList BindingList => _dataSource as IBindingList;

        internal bool IsObservable => _dataSource is INotifyCollectionChanged;

        internal EditableCollectionViewProxy EditableCollectionView =>
            _dataSource is IEditableCollectionView view ? new EditableCollectionViewProxy(view) : null;

        internal int UnderlyingDataVersion { get; private set; }

        internal IEqualityComparer<object> DataItemComparer => EqualityComparer<object>.Default;

        internal bool DataSourceAllowsAddNew =>
            BindingList?.AllowNew ?? (_dataSource as IEditableCollectionView)?.CanAddNew ?? (List != null && !List.IsReadOnly && !List.IsFixedSize && ItemType?.GetConstructor(Type.EmptyTypes) != null);

        internal bool DataSourceAllowsDelete => BindingList?.AllowRemove ?? (List != null && !List.IsReadOnly && !List.IsFixedSize);

        internal bool DataSourceAllowsEdit => BindingList?.AllowEdit ?? (List == null || !List.IsReadOnly);

        internal bool DataSourceRaisesCellValueChangeEvents => BindingList != null && BindingList.SupportsChangeNotification;

        internal bool CanGetPropertiesFromDataSourceWithoutItems => _dataSource is ITypedList || ItemType != null;

        /// <summary>
        /// The type of the items, from the source's generic list interface.
        /// </summary>
        internal Type ItemType
        {
            get
            {
                var type = _dataSource?.GetType();
                var enumerable = type?.GetInterfaces().Concat(new[] { type })
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                return enumerable?.GetGenericArguments()[0];
            }
        }

        public IEnumerable DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is INotifyCollectionChanged oldNcc)
                    CollectionChangedEventManager.RemoveListener(oldNcc, this);
                _dataSource = value;
                if (_dataSource is INotifyCollectionChanged ncc)
                    CollectionChangedEventManager.AddListener(ncc, this);
                this.LoadRecords();
                this.RaisePropertyChangedEvent(nameof(DataSource));
            }
        }

        /// <summary>
        /// Makes the records of the source's items, reusing the record an item had before.
        /// </summary>
        private void LoadRecords()
        {
            UnderlyingDataVersion++;
            List = _dataSource as IList ?? (_dataSource as IListSource)?.GetList() ?? (_dataSource == null ? null : new ArrayList(_dataSource.Cast<object>().ToList()));

            var records = new List<Record>();
            if (List != null)
            {
                for (int i = 0; i < List.Count; i++)
                {
                    var record = DataRecord.Create(Current, List[i], false, i, out bool created);
                    if (record == null)
                        continue;
                    record.InitializeDataItem(List[i], i);
                    records.Add(record);
                }
            }

            foreach (var record in _recordsByItem.Values.Except(records.Cast<DataRecord>()).ToList())
                record.InternalSetIsDeleted();
            _recordsByItem.Clear();
            foreach (DataRecord record in records)
                _recordsByItem[record.DataItemForComparison ?? record] = record;

            if (records.Count > 0)
            {
                FieldLayout = records[0].FieldLayout;
                Unsorted.FieldLayout = FieldLayout;
                Current.FieldLayout = FieldLayout;
            }

            Unsorted.ReplaceRecords(records);
            this.Resort();
            if (ParentRecord == null)
                DataPresenter?.OnRootCollectionChanged();
        }

        /// <summary>
        /// Puts the records of Current in the order of the layout's sorted fields.
        /// </summary>
        internal void Resort()
        {
            IEnumerable<Record> records = Unsorted;
            var layout = FieldLayout;
            if (layout != null && layout.HasSortedFields && layout.SortedFields.Count > 0)
                records = records.OrderBy(r => r, new SameFieldRecordsSortComparer(layout.SortedFields)).ToList();
            Current.ReplaceRecords(records);
        }

        /// <summary>
        /// The source's items changed: the records are made again, keeping each item's record. While
        /// the add record adds its item, this waits until the item is known as the add record's.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType != typeof(CollectionChangedEventManager))
                return false;
            if (_isAddingNew)
                _isReloadPending = true;
            else
                this.LoadRecords();
            return true;
        }

        internal DataRecord GetPreviouslyCachedDataRecord(object item)
        {
            var key = DataRecord.GetObjectForRecordComparision(item);
            return key != null && _recordsByItem.TryGetValue(key, out var record) ? record : null;
        }

        internal SortGroupVersionTracker TrackSortGroupVersionNumberChanges(FieldLayout fieldLayout) => new SortGroupVersionTracker(fieldLayout);

        internal void OnDataRecordCreated(DataRecord record)
        {
            record.ApplyFiltersHelper();
            record.FireInitializeRecord(false, false);
        }

        internal ResolvedRecordFilterCollection RecordFiltersResolved =>
            new ResolvedRecordFilterCollection(FieldLayout?.RecordFiltersIfAllocated ?? Enumerable.Empty<RecordFilter>());

        internal bool IsFieldUsedinFilterCriteria(Field field) =>
            FieldLayout?.RecordFiltersIfAllocated?.Any(f => f.Field == field && f.Conditions.Count > 0) ?? false;

        /// <summary>
        /// A record's data changed: its filter state is evaluated again and, when a sorted field
        /// changed, the records are sorted again.
        /// </summary>
        internal void OnDataChanged(DataChangeType changeType, DataRecord record, Field field)
        {
            if (record != null && !record.IsAddRecord)
                record.ApplyFiltersHelper();
            if (field == null || field.IsSortOrGroupBy)
                this.Resort();
        }

        internal void OnCellValueChangeNotification(DataRecord record, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName))
                record.RefreshCellValues(false, true);
            else
                record.RefreshCellValue(e.PropertyName, true, false);
        }

        internal void OnDataItemRemoved(DataRecord record, object item)
        {
            var key = DataRecord.GetObjectForRecordComparision(item);
            if (key != null)
                _recordsByItem.Remove(key);
            Unsorted.RemoveRecord(record);
            Current.RemoveRecord(record);
        }

        /// <summary>
        /// The add record: a record with no data item whose first edit adds an item to the source.
        /// </summary>
        internal DataRecord CurrentAddRecordInternal
        {
            get
            {
                var layout = FieldLayout;
                if (_currentAddRecord == null && layout != null && layout.AllowAddNewResolved && this.DataSourceAllowsAddNew)
                    _currentAddRecord = DataRecord.Create(Current, null, true, -1, out bool created);
                return _currentAddRecord;
            }
        }

        /// <summary>
        /// The add record got its item: a new add record takes its place.
        /// </summary>
        internal void PrepareForNewCurrentAddRecord()
        {
            _currentAddRecord = null;
        }

        /// <summary>
        /// Commits the add record: it becomes a data record and a new add record takes its place.
        /// </summary>
        public void CommitAddRecord()
        {
            _currentAddRecord?.Update();
        }

        /// <summary>
        /// Adds a new item to the source for the add record and returns it.
        /// </summary>
        internal object AddNew(int recordOnTopOffset)
        {
            object item;
            _isAddingNew = true;
            try
            {
                if (_dataSource is IEditableCollectionView view)
                    item = view.AddNew();
                else if (BindingList != null)
                    item = BindingList.AddNew();
                else
                {
                    item = Activator.CreateInstance(ItemType);
                    List.Add(item);
                }
            }
            finally
            {
                _isAddingNew = false;
            }

            if (_currentAddRecord != null)
                _recordsByItem[DataRecord.GetObjectForRecordComparision(item)] = _currentAddRecord;
            if (_isReloadPending)
            {
                _isReloadPending = false;
                this.LoadRecords();
            }
            return item;
        }

        internal object GetAddRecordCellData(Field field) => _addRecordCellData.TryGetValue(field, out var value) ? value : null;

        internal void SetAddRecordCellData(Field field, object value) => _addRecordCellData[field] = value;

        /// <summary>
        /// Gives the new item of the add record the values typed into the add record before it had one.
        /// </summary>
        internal void InitializeAddRecordCellValuesFromCache(DataRecord record)
        {
            var values = _addRecordCellData.ToList();
            _addRecordCellData.Clear();
            foreach (var pair in values)
                record.SetCellValue(pair.Key, pair.Value, false, out DataErrorInfo error, true);
        }

        /// <summary>
        /// Ends the edit of the record's item in its source.
        /// </summary>
        internal bool CommitRecord(DataRecord record)
        {
            object item = record.DataItem;
            if (_dataSource is IEditableCollectionView view)
            {
                if (view.IsAddingNew && view.CurrentAddItem == item)
                    view.CommitNew();
                else if (view.IsEditingItem)
                    view.CommitEdit();
            }
            else
            {
                (item as IEditableObject)?.EndEdit();
                if (List is ICancelAddNew cancelAddNew && record.IsAddRecord)
                    cancelAddNew.EndNew(List.IndexOf(item));
            }

            // A source that tells of no changes gets the add record's item at its end.
            if (record == _currentAddRecord && !Unsorted.Contains(record))
            {
                Unsorted.AddRecord(record);
                this.Resort();
            }
            return true;
        }

        /// <summary>
        /// Removes the record's item from the source.
        /// </summary>
        internal void DeleteRecord(DataRecord record)
        {
            object item = record.DataItem;
            record.InternalSetIsDeleted();
            if (List != null && item != null && List.Contains(item))
                List.Remove(item);
            this.OnDataItemRemoved(record, item);
        }

        /// <summary>
        /// Makes the active record's item the current item of a source that keeps one.
        /// </summary>
        internal void SetCurrentItemFromActiveRecord()
        {
            if (_dataSource is ICollectionView view && DataPresenter?.ActiveRecord is DataRecord active && active.RecordManager == this)
                view.MoveCurrentTo(active.DataItem);
        }

        /// <summary>
        /// The record of another grid (a report or export copy) that stands for this one; there is none.
        /// </summary>
        internal Record GetAssociatedRecordInternal(DataRecord record) => null;

        internal void ResetDataValueHistory(bool recursive)
        {
            foreach (var record in Unsorted.Cast<DataRecord>())
                record.ResetDataValueHistory(recursive);
        }

        internal void UpdateRecordsWithPendingChanges(bool discardChanges, bool recursive)
        {
            foreach (var record in Unsorted.Cast<DataRecord>().ToList())
                record.ProcessPendingChanges(discardChanges, recursive);
            _currentAddRecord?.ProcessPendingChanges(discardChanges, recursive);
        }
    }
}
