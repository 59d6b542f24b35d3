/*
 * Supplies nested helper types and explicit interface members for the data presenter control. A
 * data-items collection mirrors its additions and removals into the presenter's logical tree, and
 * on insert it connects the presenter's record manager to itself unless it is already the internal
 * data source. A selection holder lazily creates separate record, field and cell collections, and
 * indexes, compares and clears them as one sequence ordered fields, records, cells. A range
 * evaluator snapshots the pivot and end of a range selection once, then answers whether a given
 * record, field or cell lies between them. The remaining members route root-list change events,
 * touch panning modes, paging-source status and internal tabbing back into the presenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.Commands;
using Synetors.Windows.Controls;
using Synetors.Windows.DataSources;
using Synetors.Windows.Helpers;
using Synetors.Windows.Resizing;
using Synetors.Windows.Scrolling;
using Synetors.Windows.Selection;

namespace Synetors.Windows.DataPresenter
{
    public abstract partial class DataPresenterBase : Synetors.Windows.Controls.IGControlBase, 
        IResizeHost,
        ISelectionHost,
        ICommandHost,
        IDeferredScrollHost,
        IViewPanelInfo,
        IAutoResizeHost,
        IWeakEventListener,
        Synetors.Controls.ISupportScrollHelper,
        Synetors.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
        Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer, 
        Synetors.IComplexFocusableControl
    {
        #region DataItemsCollection class

        /// <summary>
        /// Collection of items that represents a flat list of data items.
        /// </summary>
        /// <remarks>
        /// <para class="body">Items that are added to this collection are added to the logical tree
        /// of the <see cref="DataPresenterBase"/> and items that are removed from this collection are
        /// removed from the logical tree.</para>
        /// <para class="note"><b>Note:</b> Items can't be added to this collection while the <see cref="DataPresenterBase.DataSource"/> is set.</para>
        /// </remarks>
        /// <seealso cref="DataPresenterBase.DataSource"/>
        public class DataItemsCollection : ObservableCollection<object>
        {
            /// <summary>
            /// Owning presenter; every mutation below reports its items to this instance's logical
            /// tree, and InsertItem also consults its DataSource and DataSourceInternal.
            /// </summary>
            private DataPresenterBase _dp;

            internal DataItemsCollection(DataPresenterBase dp)
            {
                _dp = dp;
            }

            /// <summary>
            /// Clears the collection contents.
            /// </summary>
            /// <remarks>
            /// <p class="body">On top of the standard processing, this collection always removes all elements from
            /// the logical tree.</p>
            /// </remarks>
            protected override void ClearItems()
            {
                // Logical children are removed before base.ClearItems empties the list, because
                // afterwards there would be nothing left to enumerate.
                foreach (object o in this)
                    _dp.InternalRemoveLogicalChild(o);

                base.ClearItems();
            }

            /// <summary>
            /// Inserts an element to the data items collection.
            /// </summary>
            /// <remarks>
            /// <p class="note"><b>Note:</b> An <see cref="InvalidOperationException"/> is thrown if the <see cref="DataPresenterBase.DataSource"/> is set.</p>
            /// <p class="body">On top of the standard processing, this collection always adds any new items
            /// to the logical tree.</p>
            /// </remarks>
            protected override void InsertItem(int index, object item)
            {
                // Items may only be inserted while no DataSource is set; otherwise the insert is
                // rejected before the list changes at all.
                if (null != _dp.DataSource)
                {
                    throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_8"));
                }

                // The base insert stores the item and raises CollectionChanged; the record-manager
                // hookup and the logical-tree add follow it in that order.
                base.InsertItem(index, item);

                // Don't want to call it if we're already connected to this
                if (_dp.DataSourceInternal != this)
                    _dp.InitializeRecordManagerDataSource();

                _dp.InternalAddLogicalChild(item);
            }

            /// <summary>
            /// Moves an item to a different position in this collection.
            /// </summary>
            /// <param name="oldIndex">The current index of the item.</param>
            /// <param name="newIndex">The desired index of the item.</param>
            protected override void MoveItem(int oldIndex, int newIndex)
            {
                // Call base so the collection gets notified
                base.MoveItem(oldIndex, newIndex);
            }

            /// <summary>
            /// Removes the element at specified index from the collection.
            /// </summary>
            /// <remarks>
            /// <p class="body">On top of the standard processing, this collection always removes the item
            /// from the logical tree.</p>
            /// </remarks>
            protected override void RemoveItem(int index)
            {
                // The item is captured before the base removal, because afterwards the index
                // refers to the next element or is out of range.
                object o = this[index];

                base.RemoveItem(index);

                // The logical child is dropped only after the list has raised its removal
                // notification.
                _dp.InternalRemoveLogicalChild(o);
            }

            /// <summary>
            /// Replaces the element at specified index with a new one.
            /// </summary>
            /// <remarks>
            /// <p class="body">On top of the standard processing, this collection always maintains
            /// the logical tree.</p>
            /// </remarks>
            protected override void SetItem(int index, object item)
            {
                // The old item is read before replacement so it can be detached from the logical
                // tree; the new item is then attached in its place.
                object o = this[index];

                base.SetItem(index, item);

                _dp.InternalRemoveLogicalChild(o);
                _dp.InternalAddLogicalChild(item);
            }
        }
        #endregion //DataItemsCollection class

        #region CellsInViewChangedNotifier class

        /// <summary>
        /// Raises a change notification with an empty property name, which by the common
        /// property-change convention means every property changed, so observers of the cells in
        /// view re-read everything.
        /// </summary>
        internal class CellsInViewChangedNotifier : PropertyChangeNotifier
        {
            /// <summary>
            /// Lets callers skip computing cell-in-view changes when nobody is listening.
            /// </summary>
            public bool HasActiveListeners
            {
                get { return base.HasListeners; }
            }

            internal void OnCellsInViewChanged()
            {
                // Checked here too, so an unobserved notifier does no work.
                if (base.HasListeners)
                    base.RaisePropertyChangedEvent(string.Empty);
            }
        }
        #endregion //CellsInViewChangedNotifier class

        #region SelectedItemHolder class
        /// <summary>
        /// Object that represents the current selected cells, fields and records for an associated <see cref="DataPresenterBase"/>.
        /// </summary>
        public partial class SelectedItemHolder : PropertyChangeNotifier, IEnumerable<ISelectableItem>
        {
            #region Private Members
            /// <summary>
            /// Owning presenter, handed to each selected collection as it is created.
            /// </summary>
            DataPresenterBase _dp;
            /// <summary>
            /// The three collections start null and are created on first access through Cells,
            /// Fields or Records; internal members test these fields directly so that querying a
            /// selection never creates an empty collection.
            /// </summary>
            SelectedRecordCollection _records;
            SelectedFieldCollection _fields;
            SelectedCellCollection _cells;
            #endregion // Private Members

            #region Constructor
            internal SelectedItemHolder(DataPresenterBase dp)
            {
                _dp = dp;
            }
            #endregion // Constructor

            #region Public Properties

            /// <summary>
            /// Returns the associated <see cref="DataPresenterBase"/>.
            /// </summary>
            public DataPresenterBase DataPresenter { get { return _dp; } }

            /// <summary>
            /// Returns a collection of selected cells.
            /// </summary>
            public SelectedCellCollection Cells 
            { 
                get 
                {
                    // Created once on first read and initialized with this holder as owner; later
                    // reads return the same instance.
                    if (_cells == null)
                    {
                        _cells = new SelectedCellCollection(_dp);
                        _cells.Initialize(this);
                    }
                    return _cells;
                } 
            }

            /// <summary>
            /// Returns a collection of selected fields.
            /// </summary>
            public SelectedFieldCollection Fields 
            {
                get 
                {
                    // Same lazy creation and ownership as Cells.
                    if (_fields == null)
                    {
                        _fields = new SelectedFieldCollection(_dp);
                        _fields.Initialize(this);
                    }
                    return _fields;
                } 
            }

            /// <summary>
            /// Returns a collection of selected records.
            /// </summary>
            public SelectedRecordCollection Records 
            {
                get 
                {
                    // Same lazy creation and ownership as Cells.
                    if (_records == null)
                    {
                        _records = new SelectedRecordCollection(_dp);
                        _records.Initialize(this);
                    }
                    return _records;
                }
            }

            #endregion Public Properties

            #region Internal Members

            #region Internal Properties

            internal int Count
            {
                get
                {
                    // Sums only collections that already exist, reading the fields rather than the
                    // properties so nothing gets created. The order fields, records, cells matches
                    // GetItem, so indexes 0 through Count-1 reach every selected item.
                    int count = 0;

                    if (_fields != null)
                        count += _fields.Count;

                    if (_records != null)
                        count += _records.Count;

                    if (_cells != null)
                        count += _cells.Count;

                    return count;
                }
            }

            internal bool HasCells { get { return _cells != null && _cells.Count > 0; } }

            internal bool HasFields { get { return _fields != null && _fields.Count > 0; } }

            internal bool HasMixedSelection
            {
                get
                {
                    // Counts how many of the three kinds are non-empty; the selection is mixed
                    // when two or more are, so one record plus one cell gives 2 and returns true.
                    int count = 0;

                    if (this.HasCells)
                        count++;

                    if (this.HasRecords)
                        count++;

                    if (this.HasFields)
                        count++;

                    return count > 1;
                }
            }

            internal bool HasRecords { get { return _records != null && _records.Count > 0; } }

            /// <summary>
            /// True when any kind holds at least one item; none of the three checks creates a
            /// collection.
            /// </summary>
            internal bool HasSelection { get { return this.HasCells || this.HasFields || this.HasRecords; } }

            #endregion // Internal Properties

            #region Internal Methods

            /// <summary>
            /// Clears only collections that already exist, so a kind that was never touched stays
            /// null.
            /// </summary>
            internal void ClearAllSelected()
            {
                if (_records != null)
                    _records.Clear();

                if (_fields != null)
                    _fields.Clear();

                if (_cells != null)
                    _cells.Clear();
            }

            /// <summary>
            /// Clears the whole collection of the same kind as the given item; the item is used
            /// only for its type, and a null item or another type clears nothing.
            /// </summary>
            internal void ClearItemsOfType(ISelectableItem item)
            {
                if (item is Record)
                {
                    if (this.HasRecords)
                        this.Records.Clear();
                }
                else if (item is Cell)
                {
                    if (this.HasCells)
                        this.Cells.Clear();
                }
                else if (item is Field)
                {
                    if (this.HasFields)
                        this.Fields.Clear();
                }
            }

            /// <summary>
            /// Treats two collections as equal when they hold the same items in any order. The same
            /// reference, two nulls, or a null and an empty collection all count as equal;
            /// differing counts never do.
            /// </summary>
            private bool CompareCollections(ICollection coll1, ICollection coll2)
            {
                if (coll1 == coll2)
                    return true;

                int count1 = coll1 == null ? 0 : coll1.Count;
                int count2 = coll2 == null ? 0 : coll2.Count;

                if (count1 <= 0 && count2 <= 0)
                    return true;

                if (count1 != count2)
                    return false;

                // First check whether the collections hold the same items in the same order
                bool isSameOrder = true;
                // Fast path: walk both collections in step and compare by reference; the first
                // mismatch falls through to the order-insensitive check below.
                IEnumerator enumerator = coll2.GetEnumerator();
                enumerator.Reset();
                foreach (object item in coll1)
                {
                    if (!enumerator.MoveNext() || item != enumerator.Current)
                    {
                        isSameOrder = false;
                        break;
                    }
                }
                // if the items were in the same order then we are done
                if (isSameOrder)
                    return true;

                // Now try comparing items in different orders
                Hashtable hash1 = new Hashtable(coll1.Count);
                Hashtable hash2 = new Hashtable(coll2.Count);

                // One shared placeholder value; only the keys matter, so each hashtable acts as a
                // set.
                object emptyValue = new object();

                // populate the two hashtables
                foreach (object item1 in coll1)
                    hash1[item1] = emptyValue;
                foreach (object item2 in coll2)
                    hash2[item2] = emptyValue;

                // Hashtable keys use Equals and GetHashCode and repeated items collapse into one
                // key, so from here distinct members are compared: [a, b] against [b, a] fails the
                // fast path but yields the same two keys and returns true.
                if (hash1.Count != hash2.Count)
                    return false;

                // Every key of each table must also be a key of the other.
                foreach (object item1 in hash1.Keys)
                {
                    if (!hash2.ContainsKey(item1))
                        return false;
                }

                foreach (object item2 in hash2.Keys)
                {
                    if (!hash1.ContainsKey(item2))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Maps a flat index onto fields, then records, then cells, subtracting each existing
            /// collection's count as it goes. Example: with 2 fields and 3 records, index 3 passes
            /// the fields (3 - 2 = 1) and returns records[1]. Collections never created are
            /// skipped, and an index past the total returns null.
            /// </summary>
            internal ISelectableItem GetItem(int index)
            {
                int count;
                if (_fields != null)
                {
                    count = _fields.Count;
                    if (index < count)
                        return _fields[index];

                    index -= count;
                }

                if (_records != null)
                {
                    count = _records.Count;
                    if (index < count)
                        return _records[index];

                    index -= count;
                }

                if (_cells != null)
                {
                    count = _cells.Count;
                    if (index < count)
                        return _cells[index];
                }

                return null;
            }

            internal bool IsItemInCollection(ISelectableItem item)
            {
                // A null item is never part of the selection.
                if (item == null)
                    return false;

                bool isInCollection = false;
                // Each collection is checked through its base type's Contains only if it already
                // exists, so the property access here creates nothing. Records are tried first,
                // then fields, then cells.
                if (_records != null && ((SelectedItemCollectionBase)this.Records).Contains(item))
                {
                    isInCollection = true;
                }
                else if (_fields != null && ((SelectedItemCollectionBase)this.Fields).Contains(item))
                {
                    isInCollection = true;
                }
                else if (_cells != null && ((SelectedItemCollectionBase)this.Cells).Contains(item))
                {
                    isInCollection = true;
                }
                return isInCollection;
            }

            /// <summary>
            /// Compares only the collections of the kind named by itemType, matching subclasses
            /// through IsAssignableFrom; a type that is none of the three returns false. Either
            /// side's collection may still be null, which CompareCollections treats as empty.
            /// </summary>
            internal bool IsSelectionSameForItemType(Type itemType, SelectedItemHolder selectionToCompareTo)
            {
                if (typeof(Record).IsAssignableFrom(itemType))
                    return this.CompareCollections(this._records, selectionToCompareTo._records);

                if (typeof(Cell).IsAssignableFrom(itemType))
                    return this.CompareCollections(this._cells, selectionToCompareTo._cells);

                if (typeof(Field).IsAssignableFrom(itemType))
                    return this.CompareCollections(this._fields, selectionToCompareTo._fields);

                return false;
            }

            /// <summary>
            /// Clears each requested kind that has items through InternalClear, passing on whether
            /// item selection states are reset. Returns true if at least one collection was
            /// cleared, so callers can tell whether the selection changed.
            /// </summary>
            internal bool InternalClearSelection(bool clearCells, bool clearRecords, bool clearFields, bool resetItemSelectionStates)
            {
                bool selectionCleared = false;

                if (clearCells && this.HasCells)
                {
                    this.Cells.InternalClear(resetItemSelectionStates);
                    selectionCleared = true;
                }

                if (clearRecords && this.HasRecords)
                {
                    this.Records.InternalClear(resetItemSelectionStates);
                    selectionCleared = true;
                }

                if (clearFields && this.HasFields)
                {
                    this.Fields.InternalClear(resetItemSelectionStates);
                    selectionCleared = true;
                }

                return selectionCleared;
            }

            /// <summary>
            /// Compacts the list in place, collapsing each run of adjacent entries that are the
            /// same reference into one entry. Repeats that are not adjacent remain: [a, a, b, a]
            /// becomes [a, b, a].
            /// </summary>
            internal static void RemoveDuplicateObjects(System.Collections.ArrayList list)
            {
                int writeIndex = 0;

                int readIndex = 0;

                int count = list.Count;

                // outer loop
                while (readIndex < count)
                {
                    // skip over adjacent duplicates
                    while (readIndex + 1 < count && list[readIndex] == list[readIndex + 1])
                        readIndex++;

                    // move the item to the write position
                    list[writeIndex] = list[readIndex];

                    // writeIndex never passes readIndex, so every read takes a slot that has not
                    // been overwritten yet.
                    writeIndex++;
                    readIndex++;
                }

                // remove the left over slots at the end
                if (writeIndex < count)
                    list.RemoveRange(writeIndex, count - writeIndex);
            }

            /// <summary>
            /// Removes the item from the collection of its kind, doing nothing if that collection
            /// was never created or the item is of another type.
            /// </summary>
            internal void RemoveItemFromCollection(ISelectableItem item)
            {
                if (item is Record)
                {
                    if (_records != null)
                        _records.Remove((Record)item);
                }
                else if (item is Cell)
                {
                    if (_cells != null)
                        _cells.Remove((Cell)item);
                }
                else if (item is Field)
                {
                    if (_fields != null)
                        _fields.Remove((Field)item);
                }
            }

            /// <summary>
            /// Resolves the item's field layout: a record's own layout, a cell's record layout, or
            /// a field's owner; any other type gives null.
            /// </summary>
            private static FieldLayout GetFieldLayoutFromItem(ISelectableItem item)
            {
                FieldLayout fl = null;
                if (item is Record)
                    fl = ((Record)item).FieldLayout;
                else if (item is Cell)
                    fl = ((Cell)item).Record.FieldLayout;
                else if (item is Field)
                    fl = ((Field)item).Owner;

                return fl;
            }

            /// <summary>
            /// Static entry point for code that holds only an item: it finds the presenter through
            /// the item's field layout and removes the item from that presenter's selection. Items
            /// with no layout or no presenter are ignored.
            /// </summary>
            internal static void RemoveItemFromCollectionHelper(ISelectableItem item)
            {
                FieldLayout fl = DataPresenterBase.SelectedItemHolder.GetFieldLayoutFromItem(item);
                if (fl != null)
                {
                    DataPresenterBase dp = fl.DataPresenter;
                    if (dp != null)
                        dp.SelectedItems.RemoveItemFromCollection(item);
                }
            }

            /// <summary>
            /// Swaps in a whole cell collection, which may be null. A collection without an owner
            /// is initialized with this holder, one that already has an owner keeps it, and
            /// listeners get a Cells notification in every case.
            /// </summary>
            internal void SetCells(SelectedCellCollection newCells)
            {
                this._cells = newCells;

                if (this._cells != null && this._cells.Owner == null)
                    this._cells.Initialize(this);

                // notify listeners
                this.RaisePropertyChangedEvent("Cells");
            }
            #endregion Internal Methods

            #endregion // Internal Members
        }
        #endregion //SelectedItemHolder class

        #region RangeSelectionEvaluator class

        /// <summary>
        /// Answers whether a record, field or cell falls between a pivot and an end of range. Pivot
        /// and end positions, orientation and maps are captured once by Initialize in the
        /// constructor, so an existing instance does not see later layout changes of those two
        /// ends.
        /// </summary>
        private class RangeSelectionEvaluator
        {
            #region Member Variables

            /// <summary>
            /// The pivot anchors the range and the end-of-range is the item it extends to. A cell
            /// range also fills the record and field pairs from its cells; a field range leaves the
            /// record pair null.
            /// </summary>
            private Record      _pivotRecord;
            private Cell        _pivotCell;
            private Field       _pivotField;
            
            private Record      _endOfRangeRecord;
            private Cell        _endOfRangeCell;
            private Field       _endOfRangeField;

            /// <summary>
            /// When set, ranges run in row-then-column order and wrap into following rows and
            /// records; otherwise ranges are rectangular.
            /// </summary>
            private bool        _snaking;
            /// <summary>
            /// True when the pivot precedes the end: by overall record position when the records
            /// differ, otherwise by field row. It stays false in every other case.
            /// </summary>
            private bool        _isPivotLessThanEnd;
            /// <summary>
            /// Set when the layout generator presents cells individually; a cell range across
            /// several records then uses the rectangular slice test.
            /// </summary>
            private bool        _isGridView;
            /// <summary>
            /// Logical orientation from the layout generator; Vertical makes the slice test run
            /// across columns first and across rows within the pivot and end records.
            /// </summary>
            private Orientation _gridViewOrientation;
            /// <summary>
            /// OverallSelectionPosition of the pivot and end records, used to decide which records
            /// lie strictly between them.
            /// </summary>
            private long        _pivotRecordPosition;
            private long        _endOfRangeRecordPosition;

            /// <summary>
            /// Grid positions of the pivot and end fields, replaced by field-map positions when a
            /// map is in use.
            /// </summary>
            private Field.FieldGridPosition _pivotFieldPosition;
            private Field.FieldGridPosition _endOfRangeFieldPosition;

            private DataPresenterBase _dataPresenter;

            /// <summary>
            /// Set only for a tree view with cross-level selection; fields from other layouts must
            /// map into this layout to count.
            /// </summary>
            private FieldLayout _fieldLayoutToMapFieldsTo;            
            /// <summary>
            /// Decides whether a field map may replace raw grid positions.
            /// </summary>
            private bool _useFieldPositions;
            /// <summary>
            /// Cell or label map from the layout's template record cache; when present, every
            /// position lookup goes through it instead of Field.GridPosition.
            /// </summary>
            private GridFieldMap _fieldMap;
            #endregion //Member Variables

            #region Constructors

            /// <summary>
            /// Record range: only the record pair is set, so IsRangeOfRecords is true and the field
            /// positions keep their defaults.
            /// </summary>
            internal RangeSelectionEvaluator(DataPresenterBase presenter, Record pivotRecord, Record record, bool snaking)
            {
                if (presenter == null)
                    throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (pivotRecord == null)
                    throw new ArgumentNullException("pivotRecord", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (record == null)
                    throw new ArgumentNullException("Record", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

                _dataPresenter              = presenter;
                _pivotRecord                = pivotRecord;
                _endOfRangeRecord           = record;
                _snaking                    = snaking;

                this.Initialize();
            }

            /// <summary>
            /// Cell range: the pivot and end cells also supply their records and fields, so record,
            /// field and cell tests all have data.
            /// </summary>
            internal RangeSelectionEvaluator(DataPresenterBase presenter, Cell pivotCell, Cell cell, bool snaking)
            {
                if (presenter == null)
                    throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (pivotCell == null)
                    throw new ArgumentNullException("pivotCell", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (cell == null)
                    throw new ArgumentNullException("Cell", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

                _dataPresenter              = presenter;
                _pivotCell                  = pivotCell;
                _pivotRecord                = pivotCell.Record;
                _pivotField                 = pivotCell.Field;

                _endOfRangeCell             = cell;
                _endOfRangeRecord           = cell.Record;
                _endOfRangeField            = cell.Field;

                _snaking                    = snaking;

                this.Initialize();
            }

            /// <summary>
            /// Field range: only the field pair is set.
            /// </summary>
            internal RangeSelectionEvaluator(DataPresenterBase presenter, Field pivotField, Field fld, bool snaking)
            {
                if (presenter == null)
                    throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (pivotField == null)
                    throw new ArgumentNullException("pivotField", DataPresenterBase.GetString("LE_ArgumentNullException_2"));
                if (fld == null)
                    throw new ArgumentNullException("Field", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

                _dataPresenter              = presenter;
                _pivotField                 = pivotField;
            
                _endOfRangeField            = fld;

                _snaking                    = snaking;

                this.Initialize();
            }
            #endregion //Constructors

            #region Properties
            internal Cell EndOfRangeCell            { get { return _endOfRangeCell; } }

            internal Field EndOfRangeField          { get { return _endOfRangeField; } }

            internal Record EndOfRangeRecord        { get { return _endOfRangeRecord; } }

            /// <summary>
            /// Cell ranges take priority: a cell range also has a pivot record and field, so the
            /// record and field flags below exclude it.
            /// </summary>
            internal bool IsRangeOfCells            { get { return null != _pivotCell; } }

            internal bool IsRangeOfFields           { get { return null != _pivotField && false == this.IsRangeOfCells; } }

            internal bool IsRangeOfRecords          { get { return null != _pivotRecord && false == this.IsRangeOfCells; } }

            internal Cell PivotCell                 { get { return _pivotCell; } }

            internal Field PivotField               { get { return _pivotField; } }

            internal Record PivotRecord             { get { return _pivotRecord; } }
           
            #endregion //Properties

            #region Methods
            /// <summary>
            /// Orders positions row first, then column, and returns 1 when position1 comes before
            /// position2, -1 when after, and 0 for the same row and column. Example: (row 0, col 2)
            /// against (row 0, col 5) gives 1; (row 3, col 0) against (row 1, col 9) gives -1.
            /// Spans are ignored.
            /// </summary>
            internal static int CompareFieldPositions(ref Field.FieldGridPosition position1, ref Field.FieldGridPosition position2)
            {
                if (position1.Row == position2.Row)
                {
                    if (position1.Column == position2.Column)
                        return 0;
                    else if (position1.Column < position2.Column)
                        return 1;
                    else if (position1.Column > position2.Column)
                        return -1;
                }

                if (position1.Row < position2.Row)
                    return 1;
                else 
                    return -1;
            }

            /// <summary>
            /// Builds the bounding rectangle of both end positions including their spans and
            /// requires the test position, with its span, to fit inside. Example: from (row 0, col
            /// 1) and thru (row 2, col 3), all spans 1, give rows 0 to 3 and columns 1 to 4; a test
            /// at (row 1, col 2) fits, while one at (row 1, col 4) ends at 5 and does not.
            /// </summary>
            internal static bool IsPositionInFieldRectangle(ref Field.FieldGridPosition fromPosition, ref Field.FieldGridPosition thruPosition, ref Field.FieldGridPosition testPosition)
            {
                int topPosition     = Math.Min(fromPosition.Row, thruPosition.Row);
                int bottomPosition  = Math.Max(fromPosition.Row + fromPosition.RowSpan, thruPosition.Row + thruPosition.RowSpan);
                int leftPosition    = Math.Min(fromPosition.Column, thruPosition.Column);
                int rightPosition   = Math.Max(fromPosition.Column + fromPosition.ColumnSpan, thruPosition.Column + thruPosition.ColumnSpan);

                if (testPosition.Row < topPosition || testPosition.Row + testPosition.RowSpan > bottomPosition)
                    return false;

                if (testPosition.Column < leftPosition || testPosition.Column + testPosition.ColumnSpan > rightPosition)
                    return false;

                return true;
            }

            /// <summary>
            /// Tests a cell of a multi-record range in two steps. First the field must lie within
            /// the band spanned by pivot and end along the slice axis, columns when vertical and
            /// rows otherwise. Records strictly inside the range need nothing more, but on the
            /// pivot and end records the cell must also lie on the correct side along the other
            /// axis.
            /// </summary>
            internal bool IsPositionInRectangularCellSlice(Record record, Field fld)
            {
                //Determine is position in the slice
                int bottomPosition;
                int leftPosition;
                int sliceExtent;
                int sliceOffset;
                int sliceInitializer;
                int rowColumnSpanOffset;
                int testPositionExtent;
                int testPositionOffset;
                // Map position when a map exists, otherwise the field's own grid position.
                Field.FieldGridPosition testFieldPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( fld ) : fld.GridPosition; //for recordpresenters

                if (_gridViewOrientation == Orientation.Vertical)
                {
                    sliceOffset         = _pivotFieldPosition.Column;
                    sliceExtent         = _pivotFieldPosition.ColumnSpan;
                    sliceInitializer    = _endOfRangeFieldPosition.Column;
                    rowColumnSpanOffset = _endOfRangeFieldPosition.ColumnSpan;
                    testPositionOffset  = testFieldPosition.Column;
                    testPositionExtent  = testFieldPosition.ColumnSpan;
                }
                else
                {
                    sliceOffset         = _pivotFieldPosition.Row;
                    sliceExtent         = _pivotFieldPosition.RowSpan;
                    sliceInitializer    = _endOfRangeFieldPosition.Row;
                    rowColumnSpanOffset = _endOfRangeFieldPosition.RowSpan;
                    testPositionOffset  = testFieldPosition.Row;
                    testPositionExtent  = testFieldPosition.RowSpan;
                }

                // The band runs from the smaller start to the larger end. Example when vertical:
                // pivot at column 1 span 1 and end at column 4 span 2 give columns 1 to 6; a field
                // at column 5 span 1 passes, one at column 0 fails.
                bottomPosition = Math.Max(sliceOffset + sliceExtent, sliceInitializer + rowColumnSpanOffset);
                if (sliceOffset <= sliceInitializer)
                    leftPosition = sliceOffset;
                else
                    leftPosition = sliceInitializer;

                if (testPositionOffset < leftPosition || testPositionOffset + testPositionExtent > bottomPosition)
                    return false;

                // Only the pivot and end records are trimmed; any other record reaching this point
                // passes.
                if (record == _pivotRecord || record == _endOfRangeRecord)
                {
                    //Cells from the records involved in the selection don't always extend across every field
                    if (_gridViewOrientation == Orientation.Vertical)
                    {
                        sliceOffset         = _pivotFieldPosition.Row;
                        sliceExtent         = _pivotFieldPosition.RowSpan;
                        sliceInitializer    = _endOfRangeFieldPosition.Row;
                        rowColumnSpanOffset = _endOfRangeFieldPosition.RowSpan;
                        testPositionOffset  = testFieldPosition.Row;
                        testPositionExtent  = testFieldPosition.RowSpan;
                    }
                    else
                    {
                        sliceOffset         = _pivotFieldPosition.Column;
                        sliceExtent         = _pivotFieldPosition.ColumnSpan;
                        sliceInitializer    = _endOfRangeFieldPosition.Column;
                        rowColumnSpanOffset = _endOfRangeFieldPosition.ColumnSpan;
                        testPositionOffset  = testFieldPosition.Column;
                        testPositionExtent  = testFieldPosition.ColumnSpan;
                    }

                    // When the pivot comes first, its record keeps fields starting at or after the
                    // pivot and the end record keeps fields ending at or before the end; when the
                    // end comes first these sides swap.
                    if (record == _pivotRecord)
                    {
                        if (_isPivotLessThanEnd)
                            return testPositionOffset >= sliceOffset;
                        else
                            return (testPositionOffset + testPositionExtent <= sliceOffset + sliceExtent);
                    }
                    else if (record == _endOfRangeRecord)
                    {
                        if (_isPivotLessThanEnd)
                            return (testPositionOffset + testPositionExtent <= sliceInitializer + rowColumnSpanOffset);
                        else
                            return (testPositionOffset >= sliceInitializer);
                    }
                }
                
                return true;
            }

            /// <summary>
            /// Resolves the field through the cross-layout mapping, then accepts the pivot and end
            /// cells by identity, subject to the exclude flags. Other cells must belong to a
            /// visible, non-expandable field that shows values, and are then tested by the snaking
            /// or the rectangular rules.
            /// </summary>
            internal bool IsCellInRange(Record record, Field fld, bool excludePivot, bool excludeEndRange)
            {
                fld = GetMappedField( fld );

                if ( record == null || fld == null || _pivotCell == null || _endOfRangeCell == null)
                    return false;

                if (fld == _pivotCell.Field && record == _pivotCell.Record)
                    return !excludePivot;
                if (fld == _endOfRangeCell.Field && record == _endOfRangeCell.Record)
                    return !excludeEndRange;

                // Hidden fields, label-only fields and expandable fields never join a cell range,
                // except as the pivot or end cell handled above.
                if (fld.VisibilityResolved != System.Windows.Visibility.Visible || fld.CellContentAlignmentResolved == CellContentAlignment.LabelOnly || fld.IsExpandableResolved)
                    return false;

                // Pivot and end records are excluded when snaking, so this is true only for
                // records strictly between them; in rectangular mode both ends count.
                bool isRecordInRange = IsRecordInRange(record, _snaking, _snaking);

                // When snaking, the records between the pivot and the end of range are fully included
                // and the cells of the pivot and end of range records are checked by position
                if (_snaking)
                {
                    // In snaking mode every cell of an in-between record is included, a
                    // single-record range falls back to the field test, and any record other than
                    // the two ends is outside.
                    if (isRecordInRange)
                        return true;
                    // If the pivot and end of range cells are in the same record just check the field
                    else if (_pivotRecord == _endOfRangeRecord)
                        return this.IsFieldInRange(fld, false, false);
                    else
                        // check incomplete record rows 
                        if (_pivotRecord != record && _endOfRangeRecord != record)
                        return false;
                    
                    Field.FieldGridPosition cellPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( fld ) : fld.GridPosition;
               
                    int cellCompareToPivot = 0;
                    int cellCompareToEnd = 0;

                    // Trace for a pivot before the end: cellCompareToEnd starts at -1 and flips to
                    // 1 on the pivot record, so a pivot-record cell is in when
                    // CompareFieldPositions(pivot, cell) >= 0, at or after the pivot, and an
                    // end-record cell is in when CompareFieldPositions(end, cell) <= 0, at or
                    // before the end. A pivot after the end reverses both.
                    if (_isPivotLessThanEnd)
                        cellCompareToEnd = -1;
                    else
                        cellCompareToEnd = 1;

                    if (_pivotRecord == record)
                    {
                        cellCompareToEnd = -1 * cellCompareToEnd;                       
                        cellCompareToPivot = CompareFieldPositions(ref _pivotFieldPosition, ref cellPosition); 
                    }
                    else
                    {
                        cellCompareToPivot = CompareFieldPositions(ref _endOfRangeFieldPosition, ref cellPosition); 
                    }

                    if (cellCompareToEnd >= 0)
                        return cellCompareToPivot >= 0;
                    else
                        return cellCompareToPivot <= 0;
                    
                }
                else
                {
                    // Rectangular mode: the record must be in range with both ends included.
                    if (isRecordInRange == false)
                        return false;
                    // unless all records involved in the selection are fully extended, we have to test
                    // to see if the fld is really in the range
                    if ((_pivotRecord == _endOfRangeRecord) || _isGridView == false)
                        return this.IsFieldInRange(fld, false, false);
                    
                    // A multi-record range in a grid view uses the slice test, since the pivot and
                    // end records may cover only part of the fields; a single record or a non-grid
                    // view uses the plain field test.
                    return this.IsPositionInRectangularCellSlice(record, fld);
                }
            }

            /// <summary>
            /// Maps the field, rejects hidden or expandable fields, then accepts the pivot and end
            /// fields subject to the exclude flags. Other fields are tested either in
            /// row-then-column order between the two positions when snaking, or inside their
            /// bounding rectangle.
            /// </summary>
            internal bool IsFieldInRange(Field fld, bool excludePivot, bool excludeEndRange)
            {
                fld = GetMappedField( fld );

                if ( fld == null )
                    return false;
                
                if ( fld.VisibilityResolved != System.Windows.Visibility.Visible || fld.IsExpandableResolved )
                    return false;
                
                if ( fld == _pivotField )
                    return !excludePivot;
                if ( fld == _endOfRangeField )
                    return !excludeEndRange;                

                Field.FieldGridPosition testFieldPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( fld ) : fld.GridPosition;
                
                if ( _snaking )
                {
                    // compareEndPivot > 0 means the pivot precedes the end; 0 means both share a
                    // position, and then only a field at that same row and column is in range.
                    int compareEndPivot = CompareFieldPositions( ref _pivotFieldPosition, ref _endOfRangeFieldPosition );
                    int compareCellPivot = CompareFieldPositions( ref _pivotFieldPosition, ref testFieldPosition );

                    if ( compareEndPivot == 0 )
                        return compareCellPivot == 0;

                    int compareCellEnd = CompareFieldPositions( ref _endOfRangeFieldPosition, ref testFieldPosition );

                    // If the PivotFieldPosition is less than the EndOfRangeFieldPosition, we're
                    // snaking from left to right
                    if ( compareEndPivot > 0 )
                    {
                        // Example: pivot (row 0, col 3), end (row 1, col 1): a field at (row 0,
                        // col 5) gives compareCellPivot 1 and compareCellEnd -1, so it is in; one
                        // at (row 1, col 2) gives compareCellEnd 1 and is out.
                        return ( ( compareCellPivot >= 0 ) && ( compareCellEnd <= 0 ) );
                    }
                    else
                    {
                        return ( ( compareCellPivot <= 0 ) && ( compareCellEnd >= 0 ) );
                    }
                }
                else
                {
                    return IsPositionInFieldRectangle( ref _pivotFieldPosition, ref _endOfRangeFieldPosition, ref testFieldPosition );
                }               
            }

            /// <summary>
            /// Pivot and end are decided by the flags; any other record is in range only if its
            /// current overall selection position lies strictly between the two positions captured
            /// at construction. Example: pivot 5 and end 9 accept records at 6, 7 and 8, and so do
            /// pivot 9 and end 5.
            /// </summary>
            internal bool IsRecordInRange(Record record, bool excludePivot, bool excludeEndRange)
            {
                if (record == null)
                    return false;
                if (record == _pivotRecord)
                    return !excludePivot;
                if (record == _endOfRangeRecord)
                    return !excludeEndRange;

                long currentRecordPosition = record.OverallSelectionPosition;
                
                if (_isPivotLessThanEnd)
                    return (currentRecordPosition > _pivotRecordPosition) && (currentRecordPosition < _endOfRangeRecordPosition);
                else
                    return (currentRecordPosition < _pivotRecordPosition) && (currentRecordPosition > _endOfRangeRecordPosition);
            }

            // When fields are being mapped to another field layout, a field that
            // doesn't map to that field layout is not in the range
            private Field GetMappedField( Field fld )
            {
                // A field from another layout is rejected only when its tree mapping is the
                // UnMappedField marker; mapped or same-layout fields come back unchanged, not
                // replaced by their mapping.
                if ( fld != null && _fieldLayoutToMapFieldsTo != null  && fld.Owner != _fieldLayoutToMapFieldsTo )
                {                    
                    FieldItem mappedField = fld.MappedTreeField;
                    if ( mappedField == Field.UnMappedField )
                        return null;
                }
                return fld;
            }

            /// <summary>
            /// Snapshots grid and overall selection positions, picks the field layout whose
            /// configuration governs the range, and for tree views redirects the end and pivot
            /// fields to their counterparts in the default layout. It then settles the direction
            /// flag, orientation, grid-view flag and, when cells are not shown through cell
            /// presenters, a field map whose positions replace the raw ones.
            /// </summary>
            private void Initialize()
            {
                bool compareRecordPositions        = false;
                FieldLayout fieldLayout      = null;

                if (_endOfRangeField != null)
                    _endOfRangeFieldPosition = _endOfRangeField.GridPosition;

                if (_pivotField != null)
                {
                    _pivotFieldPosition     = _pivotField.GridPosition;
                    fieldLayout             = _pivotField.Owner;
                }

                if (_endOfRangeRecord != null)
                    _endOfRangeRecordPosition = _endOfRangeRecord.OverallSelectionPosition;

                if (_pivotRecord != null)
                {
                    _pivotRecordPosition        = _pivotRecord.OverallSelectionPosition;
                    // Record positions decide direction only when pivot and end are different
                    // records.
                    compareRecordPositions      = _pivotRecord != _endOfRangeRecord;
                    // For a cell range this replaces the layout taken from the pivot field above.
                    fieldLayout                 = _pivotRecord.FieldLayout;
                }

                if (_dataPresenter.IsTreeView)
                {                    
                    // we are mapping records so we need to compare field positions
                    _useFieldPositions = true;

                    if (_dataPresenter.CurrentViewInternal.IsCrossLevelSelectionSupported)
                    {
                        // we need to compare all of the fields using the default field layout
                        fieldLayout = fieldLayout.DataPresenter.DefaultFieldLayout;

                        // Fields of other layouts are later checked against this default layout in
                        // GetMappedField.
                        _fieldLayoutToMapFieldsTo = fieldLayout;

                        // need to set the endOfRangeField to the mapped field
                        if (_endOfRangeField != null && (_endOfRangeField.Owner != fieldLayout))
                            _endOfRangeField = _endOfRangeField.MappedTreeField as Field;


                        // The end field is replaced by its mapping whenever it belongs to another
                        // layout, the cast giving null if that mapping is not a Field, while the
                        // pivot is replaced only when IsFieldMapped reports a mapping.
                        if (_pivotField != null && _pivotField.Owner != fieldLayout)
                        {
                            // only use the mapped field if the pivot field is mapped
                            if ( _pivotField.IsFieldMapped )
                                _pivotField = _pivotField.MappedTreeField as Field;
                        }
                    }
                }
                else
                {                   
                    // if the view doesn't support cross level selection then
                    // we can use the field positions directly
                    _useFieldPositions = !_dataPresenter.CurrentViewInternal.IsCrossLevelSelectionSupported;
                }
                // Example: pivot record at position 12 and end at 4 leave the flag false; pivot
                // field at row 0 and end at row 2 within the same record set it true.
                if (compareRecordPositions)
                {
                    if (_pivotRecordPosition <= _endOfRangeRecordPosition)
                        _isPivotLessThanEnd = true;
                }
                else if (_pivotFieldPosition != null && _endOfRangeFieldPosition != null && _pivotFieldPosition.Row <= _endOfRangeFieldPosition.Row)
                    _isPivotLessThanEnd = true;

                // use the configuration of the field layout that was resolved above
                if ( fieldLayout != null )
                {
                    FieldLayoutTemplateGenerator fieldLayoutStyleGenerator = fieldLayout.StyleGenerator;
                    if (fieldLayoutStyleGenerator != null)
                    {
                        _gridViewOrientation = fieldLayoutStyleGenerator.LogicalOrientation;

                        if (fieldLayoutStyleGenerator.CellPresentation == CellContentType.Individual)
                            _isGridView = true;

                        // A field map is used only when field positions apply and the layout does
                        // not use cell presenters; cell ranges take the cell map, field ranges the
                        // label map, and record ranges none.
                        if ( _useFieldPositions && !fieldLayout.UseCellPresenters )
                        {
                            if ( _pivotCell != null )
                                _fieldMap = fieldLayout.TemplateDataRecordCache.CellFieldMap;
                            else if ( _pivotField != null )
                                _fieldMap = fieldLayout.TemplateDataRecordCache.LabelFieldMap;

                            if ( _fieldMap != null )
                            {
                                // Positions are re-read from the map so later comparisons use the
                                // same coordinates as the test positions looked up through it.
                                if ( _endOfRangeField != null )
                                    _endOfRangeFieldPosition = _fieldMap.GetPositionInMap( _endOfRangeField );

                                if ( _pivotField != null )
                                    _pivotFieldPosition = _fieldMap.GetPositionInMap( _pivotField );
                            }                            
                        }
                    }
                }
            }
            #endregion //Methods
        }
        #endregion //RangeSelectionEvaluator class

        #region DataSourceRootListChangeListener class
        /// <summary>
        /// Receives the data source's root-list changes through WPF weak event managers, so the
        /// source does not hold this listener strongly. Both INotifyCollectionChanged and
        /// IBindingList changes end in OnRootCollectionChanged.
        /// </summary>
        private class DataSourceRootListChangeListener : IWeakEventListener
        {
            DataPresenterBase _dataPresenter;

            internal DataSourceRootListChangeListener(DataPresenterBase dataPresenter)
            {
                _dataPresenter = dataPresenter;
            }

            #region IWeakEventListener Members

            /// <summary>
            /// Each manager is matched with its own event args type; true is returned only for the
            /// two handled combinations.
            /// </summary>
            bool System.Windows.IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
			{
				// Since the data source could implement both INotifyCollectionChanged and IBindingList
				// we need to see which argument are passed as the event args
				if (managerType == typeof(CollectionChangedEventManager) &&
					e is NotifyCollectionChangedEventArgs)
				{
					_dataPresenter.OnRootCollectionChanged();
					return true;
				}

				// added suport for IBindingList
				if (managerType == typeof(BindingListChangedEventManager) &&
					e is System.ComponentModel.ListChangedEventArgs)
				{
					_dataPresenter.OnRootCollectionChanged();
					return true;
				}
                // we aren't interested in any other events
                return false;
            }
            #endregion
        }
        #endregion //DataSourceRootListChangeListener class

        #region Synetors.Controls.ISupportScrollHelper interface

        /// <summary>
        /// Decides the touch pan direction for the element under a touch point. It finds the record
        /// and field under the point through the nearest data item presenter, or failing that the
        /// nearest record presenter, and returns None for a cell in edit mode or when neither
        /// records nor fields can scroll.
        /// </summary>
        Synetors.Controls.TouchScrollMode Synetors.Controls.ISupportScrollHelper.GetScrollModeFromPoint(Point point, UIElement elementDirectlyOver)
        {
            // No element, or a view without panning support, never pans.
            if (elementDirectlyOver == null || !this.CurrentViewInternal.IsPanningModeSupported)
                return Synetors.Controls.TouchScrollMode.None;

            ViewBase view = this.CurrentViewInternal;
            Field field = null;
            Record record = null;

            // Searches up from the hit element, stopping at this presenter, for the nearest data
            // item presenter.
            DataItemPresenter itemPresenter = Utilities.GetAncestorFromType(elementDirectlyOver, typeof(DataItemPresenter), true, this) as DataItemPresenter;

            if (itemPresenter != null)
            {
                CellValuePresenter cvp = itemPresenter as CellValuePresenter;

                if (cvp != null)
                {
                    // don't pan while the cell is in edit mode
                    if (cvp.IsInEditMode)
                        return Synetors.Controls.TouchScrollMode.None;

                    record = cvp.Record;
                    field = cvp.Field;
                }
                else
                {
                    LabelPresenter labelPresenter = itemPresenter as LabelPresenter;

                    // Labels in the group-by area are skipped, leaving record and field null and
                    // the result None.
                    if (labelPresenter != null && !labelPresenter.IsInGroupByArea)
                    {
                        field = labelPresenter.Field;

                        RecordPresenter rp = Utilities.GetAncestorFromType(labelPresenter, typeof(RecordPresenter), true, this) as RecordPresenter;

                        if (rp != null)
                            record = rp.Record;
                    }
                }
            }
            else
            {
                // Hits outside any data item still pick up the record of an enclosing record
                // presenter, giving a record with no field.
                RecordPresenter rp = Utilities.GetAncestorFromType(elementDirectlyOver, typeof(RecordPresenter), true, this) as RecordPresenter;

                if (rp != null)
                    record = rp.Record;
            }

            // Records can scroll when one was found and its nesting depth is non-negative or it is
            // not fixed; fields can scroll for a non-fixed field, or for a record hit that has no
            // field.
            bool canScrollRecords = record != null && (record.NestingDepth >= 0 || !record.IsFixed);
            bool canScrollFields = (field == null && record != null) || (field != null && !field.IsFixed);

            if (!canScrollRecords && !canScrollFields)
                return Synetors.Controls.TouchScrollMode.None;

            bool isVertical;

            // Without a logical orientation, direction comes from whether there is vertical scroll
            // range, and field scrolling is turned off.
            if (view.HasLogicalOrientation)
            {
                isVertical = view.LogicalOrientation == Orientation.Vertical;
            }
            else
            {
                isVertical = ((Synetors.Controls.ISupportScrollHelper)this).VerticalMax > 0d;
                canScrollFields = false;
            }

            // Example in a vertical view: scrollable record and scrollable field give Both; a
            // scrollable record alone gives Vertical; a scrollable field on a record that cannot
            // scroll gives Horizontal.
            if (canScrollRecords)
            {
                if (canScrollFields)
                    return Synetors.Controls.TouchScrollMode.Both;

                if (isVertical)
                    return Synetors.Controls.TouchScrollMode.Vertical;

                return Synetors.Controls.TouchScrollMode.Horizontal;
            }

            if (!canScrollFields)
                return Synetors.Controls.TouchScrollMode.None;

            // fields scroll perpendicular to the records
            if (isVertical)
                return Synetors.Controls.TouchScrollMode.Horizontal;

            return Synetors.Controls.TouchScrollMode.Vertical;
        }

        void Synetors.Controls.ISupportScrollHelper.InvalidateScrollLayout()
        {
        }

        /// <summary>
        /// Cached values are dropped when a pan ends so they do not carry into the next one.
        /// </summary>
        void Synetors.Controls.ISupportScrollHelper.OnPanComplete()
        {
            _cachedHorizValue = null;
            _cachedVertValue = null;
        }

        void Synetors.Controls.ISupportScrollHelper.OnStateChanged(Synetors.Controls.TouchState newState, Synetors.Controls.TouchState oldState)
        {
        }

        #endregion // Synetors.Controls.ISupportScrollHelper interface

		#region Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer interface

		/// <summary>
		/// Acts only on the Ready status. If a change of the internal data source was deferred, its
		/// property-change notification is replayed now; otherwise an auto-generating default
		/// layout re-verifies its typed list provider properties. Other statuses are ignored.
		/// </summary>
		void Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer.OnDataSourceStatusChanged(Synetors.Windows.DataSources.AsyncPagingDataSourceStatus newStatus)
		{
            if (newStatus == AsyncPagingDataSourceStatus.Ready && null != _deferredDataSourceInternalChangeInfo)
            {
                this.OnPropertyChanged(this._deferredDataSourceInternalChangeInfo.PropertyChangedEventArgs);
            }
            else if (newStatus == AsyncPagingDataSourceStatus.Ready)
            {
                {
                    FieldLayout fl = this.DefaultFieldLayout;

                    if (null != fl && fl.AutoGenerateFieldsResolved)
                    {
                        fl.VerifyTypedListProviderProperties();
                    }
                }
            }
		}

        /// <summary>
        /// Tells the paging source which fields to request: null when there is no default layout or
        /// it auto-generates fields, otherwise the name and data type of every field that is not
        /// Unbound, in layout order. A layout of only unbound fields yields an empty list, not
        /// null.
        /// </summary>
        List<Tuple<string,Type>> Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer.GetRequestedFieldNamesAndTypes()
        {
            List<Tuple<string, Type>> retVal = null;

            FieldLayout fieldLayout = this.DefaultFieldLayout;

            if (null != fieldLayout)
            {
               if (fieldLayout.AutoGenerateFieldsResolved)
               {
                   return null;
               }
               retVal = new List<Tuple<string, Type>>(fieldLayout.Fields.Count);

               foreach (Field field in fieldLayout.Fields)
               {
                   if (field.BindingType != BindingType.Unbound)
                       retVal.Add(new Tuple<string, Type>(field.Name, field.DataType));
               }
            }

            return retVal;
        }


        /// <summary>
        /// The first visible index is the panel's overall scroll position.
        /// </summary>
        int Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer.GetFirstVisibleIndex()
        {
            return ((IViewPanelInfo)this).OverallScrollPosition;
        }

		#endregion // Synetors.Windows.DataSources.IAsyncPagingDataSourceConsumer interface

        #region Synetors.IComplexFocusableControl interface

        /// <summary>
        /// Tabbing inside the control runs the previous or next cell tab command, and the command's
        /// result is reported back as whether the tab was handled internally.
        /// </summary>
        bool Synetors.IComplexFocusableControl.CanTabInternally(bool previous)
        {
            return this.ExecuteCommand(previous ? DataPresenterCommands.CellPreviousByTab : DataPresenterCommands.CellNextByTab);
        }

        #endregion // Synetors.IComplexFocusableControl interface
    }
}
