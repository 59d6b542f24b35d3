using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Synetors.Controls.Layouts;
using Synetors.Controls;
using System.Windows.Media.Effects;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Synetors
{
    #region FastIterationDictionary

    /// <summary>
    /// Represents a dictionary that supports fast ordered iteration by sacrificing time and memory during removal operations.
    /// </summary>
    /// <typeparam name="TKey">The type of key objects.</typeparam>
    /// <typeparam name="TValue">The type of value objects.</typeparam>
    public class FastIterationDictionary<[NonNullableTypeParam] TKey, [NonNullableTypeParam] TValue>
    {
        #region Private Members

        /// <summary>
        /// Holds the live entries; Count, Keys, Values, lookups and removals are answered from
        /// here, not from the parallel lists.
        /// </summary>
        private Dictionary<TKey, TValue> _internalDictionary;
        private bool _suspendCleaning;

        #endregion //Private Members

        #region Properties

        /// <summary>
        /// Gets/sets the key list.
        /// </summary>
        public List<TKey> KeyList { get; set; }
        /// <summary>
        /// Gets/sets the value list.
        /// </summary>
        public List<TValue> ValueList { get; set; }
        /// <summary>
        /// Gets/sets the list of flags indicating removal.
        /// </summary>
        public List<bool> RemovedList { get; set; }
        /// <summary>
        /// Gets/sets the mapping of keys to value locations.
        /// </summary>
        public Dictionary<TKey, int> ListMap { get; set; }

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Constructs a new instance of the dictionary.
        /// </summary>
        public FastIterationDictionary()
            : this(null)
        {
        }

        /// <summary>
        /// Constructs a new instance of the dictionary.
        /// </summary>
        /// <param name="comparer"><see cref="IEqualityComparer&lt;T>"/> object representing the equality comparer for comparing keys.</param>
        public FastIterationDictionary(IEqualityComparer<TKey> comparer)
            : base()
        {
            // The comparer applies to this dictionary and to ListMap, so both treat keys the same
            // way for Remove and the indexer to find the slot.
            _internalDictionary = new Dictionary<TKey, TValue>(comparer);
            // KeyList, ValueList and RemovedList are parallel by index, and ListMap gives each
            // live key's slot in them. Removed entries stay as flagged slots until Clean compacts
            // the lists.
            KeyList = new List<TKey>();
            ValueList = new List<TValue>();
            ListMap = new Dictionary<TKey, int>(comparer);
            RemovedList = new List<bool>();
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Appends to the end of the ordered lists, so iteration order is insertion order. A
        /// duplicate key throws in the first Add before the lists are touched.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            _internalDictionary.Add(key, value);
            KeyList.Add(key);
            ValueList.Add(value);
            // The new slot is the last index, Count - 1 after the append above.
            ListMap.Add(key, KeyList.Count - 1);
            RemovedList.Add(false);
        }

        /// <summary>
        /// For debugging, validates that entries are in the proper order in the lists.
        /// </summary>
        public bool Validate()
        {
            for (int i = 0; i < KeyList.Count; i++)
            {
                // Flagged slots hold stale data and are skipped by every ordered walk.
                if (RemovedList[i])
                {
                    continue;
                }
                // This compares by reference through the object casts, so value types are boxed
                // separately and never compare equal here.
                if ((object)this[KeyList[i]] != (object)ValueList[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For debugging, validates that no duplicates are in the value list.
        /// </summary>
        public bool HasDuplicateValues()
        {
            HashSet<TValue> set = new HashSet<TValue>();
            for (int i = 0; i < ValueList.Count; i++)
            {
                if (RemovedList[i])
                {
                    continue;
                }
                if (set.Contains(ValueList[i]))
                {
                    return true;
                }
                set.Add(ValueList[i]);
            }
            return false;
        }

        /// <summary>
        /// For debugging, validates that the lists are in agreement - ie: for each value it's from key getter is it's index in the list.
        /// </summary>
        /// <param name="getKey">The method to get the key of a value.</param>
        public bool ValidateValueKeys(Func<TValue, TKey> getKey)
        {
            for (int i = 0; i < ValueList.Count; i++)
            {
                if (RemovedList[i])
                {
                    continue;
                }
                if (!getKey(ValueList[i]).Equals(KeyList[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes all entries from the dictionary.
        /// </summary>
        public void Clear()
        {
            _internalDictionary.Clear();
            KeyList.Clear();
            ValueList.Clear();
            ListMap.Clear();
            RemovedList.Clear();
        }

        /// <summary>
        /// Determines whether the dictionary contains the specified key.
        /// </summary>
        /// <param name="key">The key to check for.</param>
        /// <returns>True if the key is present, otherwise false.</returns>
        public bool ContainsKey(TKey key)
        {
            return _internalDictionary.ContainsKey(key);
        }
        /// <summary>
        /// Gets the number of entries in the dictionary.
        /// </summary>
        public int Count
        {
            get { return _internalDictionary.Count; }
        }

        /// <summary>
        /// Gets a collection containing the keys in the dictionary in no particular order.
        /// </summary>
        public IEnumerable<TKey> Keys
        {
            get { return _internalDictionary.Keys; }
        }

        /// <summary>
        /// Gets/sets whether or not to suspend the removal of entries.
        /// </summary>
        public bool SuspendCleaning
        {
            get
            {
                return _suspendCleaning;
            }
            set
            {
                _suspendCleaning = value;
                // Compacting only happens when the total slots exceed three times the live
                // entries. Clearing the flag lets a cleanup deferred while suspended run now.
                if ((double)RemovedList.Count > ((double)ListMap.Count * 3.0))
                {
                    Clean();
                }
            }
        }

        /// <summary>
        /// Removes an entry from the dictionary.
        /// </summary>
        /// <param name="key">The key of the entry to remove.</param>
        /// <returns>True if the entry was removed, otherwise false.</returns>
        public bool Remove(TKey key)
        {
            bool removedFromInternalDictionary = _internalDictionary.Remove(key);
            if (removedFromInternalDictionary)
            {
                // The key was present in the internal dictionary, so ListMap must also hold it;
                // the slot is flagged, not removed, to keep the remove cheap.
                int index = ListMap[key];
                RemovedList[index] = true;
                ListMap.Remove(key);
                // For example, with 10 live entries compaction waits until there are more than 30
                // slots. That means roughly 21 removals after the lists last held 31 entries.
                if ((double)RemovedList.Count > ((double)ListMap.Count * 3.0))
                {
                    Clean();
                }
                return removedFromInternalDictionary;
            }
            return removedFromInternalDictionary;
        }

        /// <summary>
        /// Rebuilds the three lists with only live slots, keeping their relative order, and
        /// repoints ListMap to the new indices. It does nothing while SuspendCleaning is set, so
        /// indices stay stable during an iteration.
        /// </summary>
        private void Clean()
        {
            if (SuspendCleaning)
                return;
            int count = RemovedList.Count;
            int indexInNewLists = 0;
            List<TKey> newKeyList = new List<TKey>();
            List<TValue> newValueList = new List<TValue>();
            List<bool> newRemovedList = new List<bool>();

            for (int i = 0; i < count; i++)
            {
                if (RemovedList[i])
                {
                    continue;
                }

                // Remove then Add rewrites the slot index for a key that is already in ListMap.
                ListMap.Remove(KeyList[i]);
                ListMap.Add(KeyList[i], indexInNewLists);

                newKeyList.Add(KeyList[i]);
                newValueList.Add(ValueList[i]);
                newRemovedList.Add(false);

                indexInNewLists++;
            }
            
            // These are fresh list instances, so anyone holding the old KeyList, ValueList or
            // RemovedList keeps the uncompacted copy.
            this.KeyList = newKeyList; 
            this.ValueList = newValueList; 
            this.RemovedList = newRemovedList;
        }

        /// <summary>
        /// Attempts to get the value associated with the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found, otherwise the default value for the type of value. This parameter is passed uninitialized.</param>
        /// <returns>True if the key is found, otherwise false.</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            TValue valueOut = default(TValue);
            bool ret = _internalDictionary.TryGetValue(key, out valueOut);
            value = valueOut;
            return ret;
        }

        /// <summary>
        /// Gets a collection containing the values in the dictionary in no particular order.
        /// </summary>
        public IEnumerable<TValue> Values
        {
            get { return _internalDictionary.Values; }
        }

        /// <summary>
        /// Gets/sets value using the key specified.
        /// </summary>
        /// <param name="key">The key to indentify the value.</param>
        public TValue this[TKey key]
        {
            get { return _internalDictionary[key]; }
            set
            {
                // A new key is appended at the end of the order. An existing key keeps its slot
                // and only its value is replaced.
                if (!ContainsKey(key))
                {
                    Add(key, value);
                }
                else
                {
                    _internalDictionary[key] = value;
                    int index = ListMap[key];
                    ValueList[index] = value;
                    // The slot of a live key is never flagged, so this assignment leaves it as it
                    // was.
                    RemovedList[index] = false;
                }
            }
        }

        #endregion //Methods
    }

    #endregion //FastIterationDictionary

    /// <summary>
    /// Describes layout for what kind of arrangement to place the elements in.
    /// </summary>
    [SwiftWidget("GridLayout")]
    [WidgetElement]
    [WpfWidget("XamGridLayout")]
    [MainWidget("XamGridLayout")]
    [XamWrapper]
    internal class GridLayout : IWidgetInternalObject
    {
        /// <summary>
        /// A reference back to the external XamGridLayout.
        /// Call CreateExternalObject() if you need to ensure that
        /// the external has been created.
        /// </summary>
        internal XamGridLayout ExternalObject;

        /// <summary>
        /// Children may be any object. Placement is kept beside them in the two lookups below,
        /// keyed by the child itself.
        /// </summary>
        private ObservableCollection<object> _children;
        private SizeDefinitionCollection _columnDefinitions;
        private SizeDefinitionCollection _rowDefinitions;
        private Dictionary<object, int> _rowChildLookup;
        private Dictionary<object, int> _colChildLookup;
        private GridLayoutLayoutInfo _layoutInfo;
        private double _availableWidth;
        private double _availableHeight;
        private IGridLayoutView _view;
        /// <summary>
        /// Set while a PerformLayout is pending, so a burst of changes produces a single layout
        /// pass.
        /// </summary>
        private bool _layoutQueued;

        internal virtual XamGridLayout CreateExternalObject()
        {
            XamGridLayout ext = new XamGridLayout(this);
            // An empty property name is passed so the new wrapper refreshes as if every property
            // had changed.
            ext.OnImplementation_PropertyChanged(string.Empty);
            return ext;
        }

        #region IWidgetInternalObject

        object IWidgetInternalObject.ExternalObject
        {
            get
            {
                var ext = this.ExternalObject;
                if (ext == null)
                    ext = this.CreateExternalObject();
                return ext;
            }
        }

        internal IExecutionContext ExecutionContext { get; set; }

        #endregion //IWidgetInternalObject

        #region Public Properties

        internal IGridLayoutView View { get { return this._view; } }
        internal ObservableCollection<object> Children { get { return this._children; } }
        public SizeDefinitionCollection ColumnDefinitions { get { return this._columnDefinitions; } }
        public SizeDefinitionCollection RowDefinitions { get { return this._rowDefinitions; } }

        #endregion //Public Properties

        public GridLayout()
        {
            this._view = new GridLayoutView();
            this._view.Model = this;
            this._columnDefinitions = new SizeDefinitionCollection();
            this._rowDefinitions = new SizeDefinitionCollection();
            this._children = new ObservableCollection<object>();
            this._rowChildLookup = new Dictionary<object, int>();
            this._colChildLookup = new Dictionary<object, int>();
            this._children.CollectionChanged += _children_CollectionChanged;
            this._columnDefinitions.CollectionChanged += _columnDefinitions_CollectionChanged;
            this._rowDefinitions.CollectionChanged += _rowDefinitions_CollectionChanged;
        }

        [Unowned]
        void _rowDefinitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            QueueLayout();
        }

        [Unowned]
        void _columnDefinitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            QueueLayout();
        }

        [Unowned]
        void _children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // An added child keeps any row and column assigned before it was added, and gets 0
            // otherwise. This way SetRow or SetColumn can be called before or after adding.
            if (e.NewItems != null)
            {
                foreach (var c in e.NewItems)
                {
                    int col = 0;
                    int row = 0;

                    if (_colChildLookup.ContainsKey(c))
                        col = _colChildLookup[c];
                    if (_rowChildLookup.ContainsKey(c))
                        row = _rowChildLookup[c];
                    SetRow(c, row);
                    SetColumn(c, col);
                }
            }

            if (e.OldItems != null)
            {
                // A removed child loses its placement, so adding it again later starts from row 0,
                // column 0.
                foreach (var c in e.OldItems)
                {
                    if (_colChildLookup.ContainsKey(c))
                        _colChildLookup.Remove(c);
                    if (_rowChildLookup.ContainsKey(c))
                        _rowChildLookup.Remove(c);
                }
            }

            // The view is updated before layout is queued, so the container holds the current
            // children when the arrange pass runs.
            this.View.ChildrenCollectionChanged();

            QueueLayout();
        }

        [DontObfuscate]
        internal void OnSizeChanged(double width, double height)
        {
            // These only store the size. Layout happens later through the queue, so repeated size
            // changes collapse into one pass.
            _availableWidth = width;
            _availableHeight = height;
            QueueLayout();
        }

        /// <summary>
        /// Sums the fixed and star parts of the definitions. Auto sizes depend on children and are
        /// measured later in ComputeSize.
        /// </summary>
        private void EnsureLayout()
        {
            GridLayoutLayoutInfo info = new GridLayoutLayoutInfo();

            // With no definitions the grid still has one row or column. ComputeSize treats that
            // implicit track as Star 1, filling the whole space.
            info.RowCount = _rowDefinitions.Count > 0 ? _rowDefinitions.Count : 1;
            info.ColCount = _columnDefinitions.Count > 0 ? _columnDefinitions.Count : 1;
            info.IsExpandingWidth = false;
            info.IsExpandingHeight = false;

            double fixedHeight = 0;
            double starHeight = 0;

            foreach (var rd in _rowDefinitions)
            {
                switch (rd.SizeType)
                {
                    case GridLayoutSizeType.Star:
                        info.IsExpandingHeight = true;
                        starHeight += rd.Value;
                        break;
                    case GridLayoutSizeType.Value:
                        fixedHeight += rd.Value;
                        break;
                    case GridLayoutSizeType.Auto:
                        break;
                }
            }

            info.FixedHeight = fixedHeight;
            info.TotalStarHeight = starHeight;

            double fixedWidth = 0;
            double starWidth = 0;

            foreach (var cd in _columnDefinitions)
            {
                switch (cd.SizeType)
                {
                    case GridLayoutSizeType.Star:
                        info.IsExpandingWidth = true;
                        starWidth += cd.Value;
                        break;
                    case GridLayoutSizeType.Value:
                        fixedWidth += cd.Value;
                        break;
                    case GridLayoutSizeType.Auto:
                        break;
                }
            }

            info.FixedWidth = fixedWidth;
            info.TotalStarWidth = starWidth;

            _layoutInfo = info;
        }

        /// <summary>
        /// Track sizes are computed in three steps: Value tracks take their value, Auto tracks take
        /// their largest child, and Star tracks split what is left in proportion to their value.
        /// For example, rows Value 50, Auto with a 30-high child, Star 1 and Star 3 in 400 give
        /// fixed 80 and remaining 320. The star rows then get 80 and 240.
        /// </summary>
        private GridLayoutSizeInfo ComputeSize(Size constraints)
        {
            this.EnsureLayout();

            var childMap = this.GetChildMap();

            var info = _layoutInfo;

            double fixedHeight = info.FixedHeight;
            double fixedWidth = info.FixedWidth;
            double[] colWidths = new double[info.ColCount];
            double[] rowHeights = new double[info.RowCount];

            double rowDividerCount = 0;
            double colDividerCount = 0;

            // analyze rows

            for (int row = 0; row < info.RowCount; row++)
            {
                // An absent definition stands for the implicit single Star 1 track set up in
                // EnsureLayout.
                var rd = _rowDefinitions.Count > 0 ? _rowDefinitions[row] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                double maxHeight = 0;
                switch (rd.SizeType)
                {
                    case GridLayoutSizeType.Auto:
                        for (int col = 0; col < info.ColCount; col++)
                        {
                            if (childMap.ContainsKey(row) && childMap[row].ContainsKey(col))
                            {
                                foreach (var child in childMap[row][col])
                                {
                                    // Uses the child's already measured desired size; this code
                                    // does not measure it again here.
                                    Size desired = NativeUI.GetDesiredSize(child);

                                    maxHeight = Math.Max(maxHeight, desired.Height);
                                }
                            }
                        }

                        rowHeights[row] = maxHeight;

                        // Auto heights are added to the fixed total so star rows only share what
                        // the Value and Auto rows leave over.
                        fixedHeight = Math.Max(0, fixedHeight + maxHeight);
                        break;
                    case GridLayoutSizeType.Star:
                        rowDividerCount += rd.Value;
                        break;
                    case GridLayoutSizeType.Value:
                        rowHeights[row] = rd.Value;
                        break;
                }
            }

            // analyze cols

            for (int col = 0; col < info.ColCount; col++)
            {
                var cd = _columnDefinitions.Count > 0 ? _columnDefinitions[col] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                double maxWidth = 0;
                switch (cd.SizeType)
                {
                    case GridLayoutSizeType.Auto:
                        for (int row = 0; row < info.RowCount; row++)
                        {
                            if (childMap.ContainsKey(row) && childMap[row].ContainsKey(col))
                            {
                                foreach (var child in childMap[row][col])
                                {
                                    Size desired = NativeUI.GetDesiredSize(child);

                                    maxWidth = Math.Max(maxWidth, desired.Width);
                                }
                            }
                        }

                        colWidths[col] = maxWidth;

                        fixedWidth = Math.Max(0, fixedWidth + maxWidth);
                        break;
                    case GridLayoutSizeType.Star:
                        colDividerCount += cd.Value;
                        break;
                    case GridLayoutSizeType.Value:
                        colWidths[col] = cd.Value;
                        break;
                }
            }


            // distribute remaining space
            double remainingHeight = Math.Max(0, constraints.Height - fixedHeight);
            for (int row = 0; row < info.RowCount; row++)
            {
                var rd = _rowDefinitions.Count > 0 ? _rowDefinitions[row] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                switch (rd.SizeType)
                {
                    case GridLayoutSizeType.Auto:
                        continue;
                    case GridLayoutSizeType.Value:
                        continue;
                    case GridLayoutSizeType.Star:
                        // Each star row gets its share of the star total. For example, Star 2 out
                        // of a total of 5 with 300 left gives 120.
                        rowHeights[row] = (rd.Value / rowDividerCount) * remainingHeight;
                        break;
                }
            }

            var remainingWidth = Math.Max(0, constraints.Width - fixedWidth);
            for (int col = 0; col < info.ColCount; col++)
            {
                var cd = _columnDefinitions.Count > 0 ? _columnDefinitions[col] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                switch (cd.SizeType)
                {
                    case GridLayoutSizeType.Auto:
                        continue;
                    case GridLayoutSizeType.Value:
                        continue;
                    case GridLayoutSizeType.Star:
                        colWidths[col] = (cd.Value / colDividerCount) * remainingWidth;
                        break;
                }
            }

            // compute final size
            double finalWidth = 0;
            double finalHeight = 0;

            double tops = 0;
            double lefts = 0;
            double[] rowTops = new double[info.RowCount];
            double[] colLefts = new double[info.ColCount];

            // Each row top is the running sum of the heights above it, so row 0 starts at 0.
            for (int row = 0; row < info.RowCount; row++)
            {
                var rd = _rowDefinitions.Count > 0 ? _rowDefinitions[row] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                rowTops[row] = tops;
                tops += rowHeights[row];
                finalHeight += rowHeights[row];
            }

            for (int col = 0; col < info.ColCount; col++)
            {
                var cd = _columnDefinitions.Count > 0 ? _columnDefinitions[col] : new GridLayoutSizeDefinition(GridLayoutSizeType.Star, 1);
                colLefts[col] = lefts;
                lefts += colWidths[col];
                finalWidth += colWidths[col];
            }

            GridLayoutSizeInfo size = new GridLayoutSizeInfo();
            size.Size = new Size(finalWidth, finalHeight);
            size.RowTops = rowTops;
            size.ColLefts = colLefts;
            size.ColumnWidths = colWidths;
            size.RowHeights = rowHeights;
            return size;
        }

        /// <summary>
        /// PerformLayout is handed to the execution context as a queued action, so it runs after
        /// the change that queued it.
        /// </summary>
        [Weak]
        private void PerformLayout()
        {
            // ComputeSize also calls EnsureLayout, so the definitions are summed again there.
            this.EnsureLayout();
            var size = ComputeSize(new Size(_availableWidth, _availableHeight));

            foreach (var child in this.Children)
            {
                // Children without an entry fall back to cell 0,0, the same default as GetRow and
                // GetColumn.
                int row = Math.Min(_rowChildLookup.ContainsKey(child) ? _rowChildLookup[child] : 0, size.RowHeights.Length - 1);
                int col = Math.Min(_colChildLookup.ContainsKey(child) ? _colChildLookup[child] : 0, size.ColumnWidths.Length - 1);

                double height = size.RowHeights[row];
                double width = size.ColumnWidths[col];
                double left = size.ColLefts[col];
                double top = size.RowTops[row];

                // Each child is given its whole cell rectangle, whatever its own desired size.
                NativeUI.Arrange(child, new Rect(left, top, width, height));
            }
            // The flag is cleared only after arranging, so a change made while PerformLayout is
            // running does not queue a second pass.
            this._layoutQueued = false;
        }

        /// <summary>
        /// Builds a row, then column, then children table covering every cell, so Auto measuring
        /// can look up any cell. Several children may share a cell.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<object>>> GetChildMap()
        {
            Dictionary<int, Dictionary<int, List<object>>> map = new Dictionary<int, Dictionary<int, List<object>>>();

            for (int row = 0; row < _layoutInfo.RowCount; row++)
            {
                map.Add(row, new Dictionary<int, List<object>>());
                for (int col = 0; col < _layoutInfo.ColCount; col++)
                {
                    map[row].Add(col, new List<object>());
                }
            }

            foreach (var child in this.Children)
            {
                int row = Math.Min(this.GetRow(child), _layoutInfo.RowCount - 1);
                int col = Math.Min(this.GetColumn(child), _layoutInfo.ColCount - 1);

                map[row][col].Add(child);
            }

            return map;
        }

        private void QueueLayout()
        {
            // A layout is already pending and will read the latest state when it runs.
            if (_layoutQueued)
                return;
            _layoutQueued = true;

            // ExecutionContext must be assigned before the first change that queues layout.
            this.ExecutionContext.EnqueueAction(this.PerformLayout);
        }

        internal void AddChild(object child)
        {
            _children.Add(child);
        }

        internal void InsertChild(int index, object child)
        {
            _children.Insert(index, child);
        }

        internal void RemoveChild(object child)
        {
            _children.Remove(child);
        }

        internal void ClearChildren()
        {
            foreach (var c in _children)
            {
                _colChildLookup.Remove(c);
                _rowChildLookup.Remove(c);
            }
            _children.Clear();
        }

        /// <summary>
        /// Sets a child's column location.
        /// </summary>
        /// <param name="child">The child to set the value for.</param>
        /// <param name="column">The column to set.</param>
        public void SetColumn(object child, int column)
        {
            // The row and column setters only store placement; they do not queue a layout, so a
            // new position takes effect on the next pass queued for another reason.
            if (_colChildLookup.ContainsKey(child))
            {
                _colChildLookup[child] = column;
            }
            else
            {
                _colChildLookup.Add(child, column);
            }

            // A child always has both a row and a column entry. SetRow and SetColumn call each
            // other for the missing half. The recursion stops because each stores its own key
            // first.
            if (_rowChildLookup.ContainsKey(child) == false)
                this.SetRow(child, 0);
        }

        /// <summary>
        /// Gets a child's column location.
        /// </summary>
        /// <param name="child">The child to get the value for.</param>
        /// <returns>The column value or zero (0) if not set.</returns>
        public int GetColumn(object child)
        {
            if (_colChildLookup.ContainsKey(child))
            {
                return _colChildLookup[child];
            }
            return 0;
        }

        /// <summary>
        /// Sets a child's row location.
        /// </summary>
        /// <param name="child">The child to set the value for.</param>
        /// <param name="row">The row to set.</param>
        public void SetRow(object child, int row)
        {
            if (_rowChildLookup.ContainsKey(child))
            {
                _rowChildLookup[child] = row;
            }
            else
            {
                _rowChildLookup.Add(child, row);
            }

            if (_colChildLookup.ContainsKey(child) == false)
                this.SetColumn(child, 0);
        }

        /// <summary>
        /// Gets a child's row location.
        /// </summary>
        /// <param name="child">The child to get the value for.</param>
        /// <returns>The row value or zero (0) if not set.</returns>
        public int GetRow(object child)
        {
            if (_rowChildLookup.ContainsKey(child))
            {
                return _rowChildLookup[child];
            }
            return 0;
        }

        /// <summary>
        /// This method is used by the native implementation to provide a panel into which children will be added.
        /// </summary>
        /// <param name="container">The panel into which children will be added.</param>
        public void ProvideContainer(object container)
        {
            this.View.ProvideContainer(container);
        }
    }

    /// <summary>
    /// Wrapper class of <see cref="GridLayout"/> used by the various implementations of IGridLayoutView.
    /// </summary>
    public class XamGridLayout : IWidgetExternalObject
    {
        #region Member Variables

        internal readonly GridLayout _implementation;
        /// <summary>
        /// Names the property currently being pushed into the implementation, so its change
        /// notification does not echo back to this wrapper.
        /// </summary>
        protected string _innerPropertyBeingSet;
        #endregion // Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="XamGridLayout"/>
        /// </summary>
        public XamGridLayout() : this(new GridLayout())
        {
        }

        internal XamGridLayout(GridLayout impl)
        {
            _implementation = impl;
            _implementation.ExternalObject = this;
            var notifier = _implementation as System.ComponentModel.INotifyPropertyChanged;
            if (notifier != null)
                notifier.PropertyChanged += OnImplementation_PropertyChangedImpl;
        }
        #endregion // Constructor

        #region Properties

        #region Public Properties
        /// <summary>
        /// Gets the collection of <see cref="SizeDefinition"/> objects defining the individual columns of the grid.
        /// </summary>
        /// <returns>Returns the <see cref="SizeDefinition"/> object that will be used to calculate the layout size of the defined item's column.</returns>
        /// <seealso cref="SizeDefinition"/>
        public SizeDefinitionCollection ColumnDefinitions
        {
            get
            {
                return this.Implementation.ColumnDefinitions;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="SizeDefinition"/> objects defining the individual rows of the grid.
        /// </summary>
        /// <returns>Returns the <see cref="SizeDefinition"/> object that will be used to calculate the layout size of the defined item's row.</returns>
        /// <seealso cref="SizeDefinition"/>
        public SizeDefinitionCollection RowDefinitions
        {
            get
            {
                return this.Implementation.RowDefinitions;
            }
        }
        #endregion // Public Properties

        #region Internal Properties
        internal GridLayout Implementation
        {
            get
            {
                return _implementation;
            }
        }

        object IWidgetExternalObject.InternalObject
        {
            get { return _implementation; }
        }
        #endregion // Internal Properties

        #endregion Properties

        #region Methods

        #region Public Methods
        
        /// <summary>
        /// Gets the column location of a child of the <see cref="XamGridLayout"/>
        /// </summary>
        /// <returns>An <see cref="int"/> containing the index of the column.</returns>
        public int GetColumn(object child)
        {
            return this.Implementation.GetColumn(child);
        }

        /// <summary>
        /// Gets the row location of a child of the <see cref="XamGridLayout"/>
        /// </summary>
        /// <returns>An <see cref="int"/> containing the index of the row.</returns>
        public int GetRow(object child)
        {
            return this.Implementation.GetRow(child);
        }

        /// <summary>
        /// Used to pass a container (usually a <see cref="Grid"/>) into which the XamGridLayout can add its child elements after it performs its layout.
        /// </summary>
        /// <param name="container">A container, such as a <see cref="Grid"/>, into which all child items will be added after the <see cref="XamGridLayout"/> performs its layout.</param>
        /// <remarks>
        /// <para>
        /// The framework uses this method internally to abstract the XamGridLayout from any native framework police.
        /// The <see cref="XamGridLayout"/> itself is just an items container, it cannot arrange itself. 
        /// </para>
        /// <para>
        /// As a result, the <see cref="XamGridLayout"/> requires a container, such as a <see cref="Panel"/>, to be provided to it so that children can be rendered.
        /// The correct container (<see cref="Panel"/>, <see cref="Grid"/>, <see cref="UIView"/>, etc...) is determined and provided to the <see cref="XamGridLayout"/> by the consuming control (i.e. <see cref="XamDataGrid"/>, List, etc...).
        /// </para>
        /// </remarks>
        public void ProvideContainer(object container)
        {
            this.Implementation.ProvideContainer(container);
        }

        /// <summary>
        /// Sets the column location of a child of the <see cref="XamGridLayout"/>
        /// </summary>
        /// <param name="child">A child of the <see cref="XamGridLayout"/></param>
        /// <param name="column"><see cref="int"/> containing the zero-based column index</param>
        public void SetColumn(object child, int column)
        {
            this.Implementation.SetColumn(child, column);
        }

        /// <summary>
        /// Sets the row location of a child of the <see cref="XamGridLayout"/>
        /// </summary>
        /// <param name="child">A child of the <see cref="XamGridLayout"/></param>
        /// <param name="row"><see cref="int"/> containing the zero-based row index</param>
        public void SetRow(object child, int row)
        {
            this.Implementation.SetRow(child, row);
        }

        #endregion Public Methods

        #region Private/Internal Methods

        private void OnImplementation_PropertyChangedImpl(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ignores the change this wrapper itself is setting through SetInnerProperty.
            if (e.PropertyName == _innerPropertyBeingSet)
                return;

            this.OnImplementation_PropertyChanged(e.PropertyName);
        }

        internal virtual void OnImplementation_PropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// The previous name is restored in finally, so nested calls and exceptions leave the right
        /// property suppressed.
        /// </summary>
        internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName) where T : XamGridLayout
        {
            string oldWorking = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;
            try
            {
                setter(d, newValue);
            }
            finally
            {
                d._innerPropertyBeingSet = oldWorking;
            }
        }

        #endregion // Private/Internal Methods
        #endregion // Methods

    }

    internal class GridLayoutView : IGridLayoutView
    {
        public GridLayout Model { get; set; }

        private Panel _container;

        /// <summary>
        /// Rebuilds the panel's children entirely from the model on every change, so their order
        /// matches the model's. Every child must be a UIElement or the cast throws.
        /// </summary>
        public void ChildrenCollectionChanged()
        {
            if (this._container == null)
                return;

            this._container.Children.Clear();
            foreach (var c in this.Model.Children)
            {
                this._container.Children.Add((UIElement)c);
            }
        }

        /// <summary>
        /// Passing null detaches the view. Later child changes are then ignored until a panel is
        /// provided again.
        /// </summary>
        public void ProvideContainer(object container)
        {
            if (this._container != null && this._container != container)
                this._container.Children.Clear();
            this._container = (Panel)container;
            if (this._container != null)
            {
                this.ChildrenCollectionChanged();
            }
        }
    }
}
