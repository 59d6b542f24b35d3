/*
 * Keeps the logical grid position of each field item of one FieldLayout (column, row, spans,
 * collapsed flag, fixed location) and edits that grid: placing new fields, pushing overlapping
 * siblings right or down, packing empty rows and columns, and moving fields between fixed regions.
 * FinalizeArrangement publishes each field's overall cell and label position. With groups, the
 * nested LayoutFlattener first rewrites the group-relative grids into one flat grid for cells and,
 * depending on the label location, one for headers. ItemLayoutInfo objects are edited in place and
 * can be shared between instances through Merge, the indexer and the copy-back helper.
 * CollapsedItemsPositionManager repositions hidden siblings after a drag, and three comparers
 * order items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Synetors.Windows.Internal;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// Provides information about the positions and layout settings of the items in a <see cref="FieldLayout"/>.
    /// </summary>
    internal class LayoutInfo
    {
        #region Private Members
        /// <summary>
        /// The layout whose items are described; fixed for the instance's lifetime and used for
        /// orientation, field enumeration, label location and fixed-field support.
        /// </summary>
        private readonly FieldLayout _fieldLayout;
        /// <summary>
        /// Unflattened positions keyed by field item. Items inside a FieldGroup are positioned in
        /// that group's own grid, which is why the overlap and packing logic works per parent
        /// group. Collapsed entries stay in the map; EnsureNewItemsDontOverlapHelper treats such an
        /// entry as reshown rather than new when its field becomes visible again.
        /// </summary>
        private Dictionary<FieldItem, ItemLayoutInfo> _info;
        /// <summary>
        /// Set only by FinalizeArrangement and copied by Clone; it decides whether flattened maps
        /// are built and whether overlap resolution also runs inside each group.
        /// </summary>
        private bool _hasGroups;

        /// <summary>
        /// Flattened cell positions, built by FinalizeArrangement when groups exist and null
        /// otherwise. With labels in cells this is the very same dictionary instance as
        /// _flattenedHeaderInfo.
        /// </summary>
        private Dictionary<FieldItem, ItemLayoutInfo> _flattenedCellInfo;

        /// <summary>
        /// Flattened label positions; null without groups or with hidden labels. It may reference
        /// the cell map instance, and Clone and FlipFieldPositions check that by reference so a
        /// shared map is copied or flipped once.
        /// </summary>
        private Dictionary<FieldItem, ItemLayoutInfo> _flattenedHeaderInfo;
        /// <summary>
        /// True while a FinalizeArrangement callback is queued, so further DirtyFlattenedInfo calls
        /// before it runs queue nothing more.
        /// </summary>
        private bool _flattenedInfoDirty;
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Starts with an empty position map; Create, Add, Merge or the indexer fill it.
        /// </summary>
        internal LayoutInfo(FieldLayout fieldLayout)
        {
            GridUtilities.ValidateNotNull(fieldLayout);
            _fieldLayout = fieldLayout;
            _info = new Dictionary<FieldItem, ItemLayoutInfo>();
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Counts every entry, collapsed ones included.
        /// </summary>
        public int Count
        {
            get { return _info.Count; }
        }

        public FieldLayout FieldLayout
        {
            get { return _fieldLayout; }
        }

        /// <summary>
        /// Null until FinalizeArrangement has built flattened maps, and again after a run without
        /// groups, so callers must handle null.
        /// </summary>
        public IEnumerable<ItemLayoutInfo> FlattenedCellValues
        {
            get
            {
                if (_flattenedCellInfo == null)
                    return null;

                return _flattenedCellInfo.Values;
            }
        }

        /// <summary>
        /// Null when no header map was built, which includes the hidden-label case; with labels in
        /// cells it enumerates the same objects as FlattenedCellValues.
        /// </summary>
        public IEnumerable<ItemLayoutInfo> FlattenedHeaderValues
        {
            get
            {
                if (_flattenedHeaderInfo == null)
                    return null;

                return _flattenedHeaderInfo.Values;
            }
        }

        /// <summary>
        /// Reflects the value last passed to FinalizeArrangement, not a live check of the layout's
        /// groups.
        /// </summary>
        public bool HasGroups
        {
            get { return _hasGroups; }
        }

        /// <summary>
        /// Includes collapsed entries and reads the live dictionary, so the map must not change
        /// while this is being enumerated.
        /// </summary>
        public IEnumerable<FieldItem> Keys
        {
            get { return _info.Keys; }
        }

        public IEnumerable<ItemLayoutInfo> Values
        {
            get { return _info.Values; }
        }

        /// <summary>
        /// False while the layout has no DataPresenter; fixed-location methods then return early or
        /// only restamp the stored location.
        /// </summary>
        private bool AreFixedFieldsSupported
        {
            get
            {
                DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
                return dataPresenter != null && dataPresenter.IsFixedFieldsSupportedResolved;
            }
        }

        #endregion // Properties

        #region Methods

        #region Private Methods

        #region CalculatePositionOfNewField

        /// <summary>
        /// Raises each of count consecutive entries starting at startIndex to at least value.
        /// Example: arr [0, 2, 0], startIndex 1, count 2, value 1 gives [0, 2, 1]. The range must
        /// lie inside the array.
        /// </summary>
        private static void SetMaxValue(int[] arr, int startIndex, int count, int value)
        {
            for (int i = startIndex, last = (startIndex + count - 1); i <= last; i++)
                arr[i] = Math.Max(arr[i], value);
        }

        /// <summary>
        /// Chooses a free logical cell for a field that has no entry yet. It records, per column,
        /// the last row any item reaches and, per row, the last column any item reaches, then scans
        /// row by row for the first cell lying strictly past both values. The arrays start at zero,
        /// so row 0 and column 0 never pass this test. If nothing qualifies, the field goes onto a
        /// new row in a horizontal layout or onto a new column otherwise.
        /// </summary>
        private ItemLayoutInfo CalculatePositionOfNewField(FieldItem fld)
        {
            // The counts include collapsed entries, so the cells they cover count as occupied
            // here.
            int logicalColumnCount, logicalRowCount;
            this.GetLogicalRowAndColumnCount(out logicalColumnCount, out logicalRowCount);

            // Example: items at (0,0) and (1,0), each 1x1, give 2 columns and 1 row;
            // maxLogicalRowPerColumn becomes [0, 0] and maxLogicalColumnPerRow [1], no cell
            // passes, and a vertical layout returns column 2, row 0.
            int[] maxLogicalRowPerColumn = new int[logicalColumnCount];
            int[] maxLogicalColumnPerRow = new int[logicalRowCount];

            // Populate these arrays to indicate where the max filled column and row index for
            // each column and row respectively.
            foreach (ItemLayoutInfo val in _info.Values)
            {
                // Set the max logical row for each column
                SetMaxValue(maxLogicalRowPerColumn, val.Column, val.ColumnSpan, val.Row + (val.RowSpan - 1));
                // Each item contributes its last covered row to every column it spans and its last
                // covered column to every row it spans.
                SetMaxValue(maxLogicalColumnPerRow, val.Row, val.RowSpan, val.Column + (val.ColumnSpan - 1));
            }

            // Go through until you find a hole
            for (int row = 0; row < logicalRowCount; row++)
            {
                for (int col = 0; col < logicalColumnCount; col++)
                {
                    // On an empty map both counts are 0, the loops do not run and the field lands
                    // at column 0, row 0 in either orientation.
                    if (col > maxLogicalColumnPerRow[row] && row > maxLogicalRowPerColumn[col])
                        return new ItemLayoutInfo(col, row);
                }
            }

            // If it was not found then add it at next row
            if (_fieldLayout.IsHorizontal)
                return new ItemLayoutInfo(0, logicalRowCount);

            // Else add it at next column
            return new ItemLayoutInfo(logicalColumnCount, 0);
        }
        #endregion // CalculatePositionOfNewField

        #region Clone

        /// <summary>
        /// Copies every entry, collapsed ones included.
        /// </summary>
        internal LayoutInfo Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// Deep copy: each ItemLayoutInfo is cloned, so the copy can be edited without affecting
        /// this instance. With excludeCollapsedEntries, collapsed entries are left out of all three
        /// maps.
        /// </summary>
        internal LayoutInfo Clone(bool excludeCollapsedEntries)
        {
            LayoutInfo newLayout = new LayoutInfo(_fieldLayout);

            CloneItemInfoMap(excludeCollapsedEntries, _info, newLayout._info);

            if (_flattenedCellInfo != null)
            {
                newLayout._flattenedCellInfo = new Dictionary<FieldItem, ItemLayoutInfo>();
                CloneItemInfoMap(excludeCollapsedEntries, _flattenedCellInfo, newLayout._flattenedCellInfo);
            }

            // When both flattened maps are the same instance (labels in cells, or both null) the
            // copy keeps one shared instance instead of cloning the entries twice.
            if (_flattenedCellInfo == _flattenedHeaderInfo)
                newLayout._flattenedHeaderInfo = newLayout._flattenedCellInfo;
            else if (_flattenedHeaderInfo != null)
            {
                newLayout._flattenedHeaderInfo = new Dictionary<FieldItem, ItemLayoutInfo>();
                CloneItemInfoMap(excludeCollapsedEntries, _flattenedHeaderInfo, newLayout._flattenedHeaderInfo);
            }

            // Only the group flag is carried over; the dirty flag of the copy starts false, and a
            // callback queued for this instance refreshes only this instance.
            newLayout._hasGroups = _hasGroups;

            return newLayout;
        }

        /// <summary>
        /// Adds cloned values to target, skipping collapsed ones when asked; target must not
        /// already hold any key, since Dictionary.Add throws on a duplicate.
        /// </summary>
        private static void CloneItemInfoMap(bool excludeCollapsedEntries, Dictionary<FieldItem, ItemLayoutInfo> source, Dictionary<FieldItem, ItemLayoutInfo> target)
        {
            foreach (var keyValuePair in source)
            {
                if (excludeCollapsedEntries == false || keyValuePair.Value.IsCollapsed == false)
                    target.Add(keyValuePair.Key, keyValuePair.Value.Clone());
            }
        }
        #endregion // Clone

        #region CopyMissingFields

        internal void CopyMissingFields(LayoutInfo other)
        {
            foreach (var keyValuePair in other._info)
            {
                var fld = keyValuePair.Key;
                if (false == this._info.ContainsKey(fld))
                {
                    var info = keyValuePair.Value.Clone();
                    // Marking it collapsed keeps it out of HasOverlappingItem and the fixed-area
                    // checks until its field is found visible.
                    info.IsCollapsed = true;
                    this._info[fld] = info;
                }
            }
        }
        #endregion // CopyMissingFields

        #region Create
        /// <summary>
        /// Builds a map from the fields' own GridPosition values with no overlap resolution. Items
        /// not visible in the cell area get no entry, so later passes treat them as new fields once
        /// they become visible.
        /// </summary>
        internal static LayoutInfo Create(FieldLayout fieldLayout)
        {
            LayoutInfo info = new LayoutInfo(fieldLayout);

            // get the FieldItems
            // this would include FieldGroups
            IEnumerable<FieldItem> fields = fieldLayout.GetAllFieldItems(true, true, true);

            // process each FieldItem
            foreach (FieldItem item in fields)
            {
                if (!item.IsVisibleInCellArea)
                    continue;

                // get the Field that indicates the position
                Field.FieldGridPosition pos = item.GridPosition;

                // set the info for that Field
                ItemLayoutInfo itemInfo;
                itemInfo = new ItemLayoutInfo(pos.Column, pos.Row, pos.ColumnSpan, pos.RowSpan);
                // Stamping the field's current fixed location lets EnsureFixedLocationsInSync
                // detect fields whose location changed after the map was built.
                itemInfo._fixedLocation = item.FixedLocation;
                info.Add(item, itemInfo);
            }

            // return the info
            return info;
        }
        #endregion // Create

        #region DeubgFixedLocations
        /// <summary>
        /// The Conditional attribute means calls to this method are compiled only when DEBUG is
        /// defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        internal void DebugFixedLocations()
        {
            if (false == AreFixedFieldsSupported)
                return;

            int colCount, rowCount;
            GetLogicalRowAndColumnCount(out colCount, out rowCount);
            // The grid is indexed [column, row], sized from the logical counts, and filled only
            // with visible top-level items that take part in layout.
            var acrossLogicalGrid = new ItemLayoutInfo[colCount, rowCount];
            foreach (var keyValuePair in _info)
            {
                ItemLayoutInfo info = keyValuePair.Value;
                if (info.IsCollapsed == false && keyValuePair.Key.IsInLayout && keyValuePair.Key.ParentFieldGroup == null)
                {
                    int col = info.Column;
                    for (int col_stop = col + info.ColumnSpan; col < col_stop; col++)
                    {
                        int row = info.Row;
                        for (int row_stop = row + info.RowSpan; row < row_stop; row++)
                            acrossLogicalGrid[col, row] = info;
                    }
                }
            }

            // Horizontal layouts walk rows outside and columns inside; vertical ones the reverse.
            bool byRow = FieldLayout.IsHorizontal;
            var outsideLength = acrossLogicalGrid.GetLength(byRow ? 1 : 0);
            var insideLength = acrossLogicalGrid.GetLength(byRow ? 0 : 1);

            for (int i = 0; i < outsideLength; i++)
            {
                ItemLayoutInfo previousInfo = null;
                for (int j = 0; j < insideLength; j++)
                {
                    ItemLayoutInfo info;
                    if (byRow)
                        info = acrossLogicalGrid[j, i];
                    else
                        info = acrossLogicalGrid[i, j];

                    if (false == object.ReferenceEquals(info, previousInfo))
                    {
                        if (previousInfo == null)
                        {
                            previousInfo = info;
                            continue;
                        }
                    }
                }
            }
        }
        #endregion // DebugFixedLocations

        #region DirtyFlattenedInfo

        /// <summary>
        /// Coalesces invalidations: the first call queues one FinalizeArrangement on the current
        /// thread's dispatcher and later calls before it runs do nothing. The flag is cleared
        /// inside the callback before the work, so a call made during FinalizeArrangement queues a
        /// fresh pass. Send is the highest DispatcherPriority, so the work runs ahead of other
        /// pending dispatcher operations.
        /// </summary>
        internal void DirtyFlattenedInfo()
        {
            if (this._flattenedInfoDirty == false)
            {
                // defer the recreation of the flattened dictionaries so that a
                // bunch of changes are processed in a single pass.
                this._flattenedInfoDirty = true;
                var dispatcher = Dispatcher.CurrentDispatcher;
                dispatcher.BeginInvoke(new Action(() =>
                {
                    this._flattenedInfoDirty = false;
                    // The current HasGroups value is passed back in, so the flattened maps are
                    // rebuilt with the same grouping decision.
                    this.FinalizeArrangement(this.HasGroups);
                }), DispatcherPriority.Send);
            }
        }
        #endregion DirtyFlattenedInfo

        #region DoesItemOverlap
        /// <summary>
        /// Checks only against items sharing fld's parent group, because positions inside a group
        /// are measured in that group's grid.
        /// </summary>
        internal bool DoesItemOverlap(ItemLayoutInfo item, ItemLayoutInfo ignoreItem, FieldItem fld)
        {
            return DoesItemOverlap(item, this.GetChildValues(fld.ParentFieldGroup), ignoreItem);
        }

        /// <summary>
        /// Returns true on the first item, other than item itself and ignoreItem, that shares a row
        /// and a column with item; an empty sequence gives false.
        /// </summary>
        private static bool DoesItemOverlap(ItemLayoutInfo item, IEnumerable<ItemLayoutInfo> items, ItemLayoutInfo ignoreItem)
        {
            foreach (ItemLayoutInfo val in items)
            {
                if (val != item && val != ignoreItem && DoItemsOverlap(val, item))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Two infos overlap when both their column ranges and their row ranges intersect as
        /// Intersects defines it; a null on either side counts as no overlap.
        /// </summary>
        private static bool DoItemsOverlap(ItemLayoutInfo xx, ItemLayoutInfo yy)
        {
            return xx != null && yy != null &&
                Intersects(xx.Column, xx.ColumnSpan, yy.Column, yy.ColumnSpan) &&
                Intersects(xx.Row, xx.RowSpan, yy.Row, yy.RowSpan);
        }


        #endregion // DoesItemOverlap

        #region EnsureFixedLocationsDontOverlap

        /// <summary>
        /// Separates the fixed regions of the top-level items along the scrolling axis (rows for
        /// horizontal layouts, columns otherwise). Items are sorted by fixed location, then
        /// position, then span; when the location changes and the new region's first item starts
        /// before the farthest end reached so far, the gap joins a running offset that moves it and
        /// every later item. Example by column: a near-edge item at column 0 span 2 leaves prevMax
        /// 2, so a following scrollable item at column 1 gets offset 1 and moves to column 2.
        /// </summary>
        internal void EnsureFixedLocationsDontOverlap()
        {
            if (false == AreFixedFieldsSupported)
                return;

            bool byRow = this._fieldLayout.IsHorizontal;

            // Only top-level items take part; groups move as a whole and their children keep
            // group-relative positions.
            var list = this.GetTopLevelItems();
            list = list.OrderBy(i => i, new FixedLocationComparer(byRow)).ToList();

            int offset = 0;
            int prevMax = -1;
            // Items at the head of the list whose location equals this starting value do not count
            // as a location change.
            FixedFieldLocation prevFixedLocation = FixedFieldLocation.FixedToNearEdge;

            // process each FieldItem
            foreach (var item in list)
            {
                // The item's start along the scrolling axis after the offset gathered so far.
                int pos = (byRow ? item.Row : item.Column) + offset;

                if (prevFixedLocation != item._fixedLocation)
                {
                    prevFixedLocation = item._fixedLocation;

                    if (pos < prevMax)
                    {
                        prevFixedLocation = item._fixedLocation;
                        offset += prevMax - pos;
                    }
                }

                if (byRow)
                    item.Row += offset;
                else
                    item.Column += offset;

                // prevMax is an exclusive end, position plus span, measured after the item has
                // been moved.
                prevMax = Math.Max(prevMax, byRow ? item.Row + item.RowSpan : item.Column + item.ColumnSpan);
            }
        }

        /// <summary>
        /// Entries of items with no parent group, in the order the layout's field enumeration
        /// yields them.
        /// </summary>
        private List<ItemLayoutInfo> GetTopLevelItems()
        {
            return GetItemsInParentGroup(null);
        }

        /// <summary>
        /// Result order follows the layout's field enumeration rather than dictionary order, and
        /// items without an entry are skipped, so the list can be shorter than the group's
        /// children. Null selects the top level.
        /// </summary>
        private List<ItemLayoutInfo> GetItemsInParentGroup(FieldGroup parentGroup)
        {
            List<FieldItem> fieldsInGroup = new List<FieldItem>();

            var list = new List<ItemLayoutInfo>();

            foreach (var kvp in this.FieldLayout.GetAllFieldItems(true, true, true))
            {
                if (kvp.ParentFieldGroup == parentGroup)
                    fieldsInGroup.Add(kvp);
            }

            for (int i = 0; i < fieldsInGroup.Count; i++)
            {
                ItemLayoutInfo info;
                if (this._info.TryGetValue(fieldsInGroup[i], out info))
                    list.Add(info);
            }

            return list;
        }

        /// <summary>
        /// Moves entries whose stored fixed location differs from their field's current
        /// FixedLocation. Every ordered pair of distinct enum values (stored value, field value) is
        /// tried, so fields are handed to UpdateFixedLocation in batches sharing both values.
        /// Nested items are taken off the pending list but not moved, since UpdateFixedLocation
        /// repositions only top-level items; their stored location stays as it was.
        /// </summary>
        internal void EnsureFixedLocationsInSync()
        {
            List<FieldItem> itemsOutOfSync = new List<FieldItem>();
            foreach (KeyValuePair<FieldItem, ItemLayoutInfo> keyValuePair in this._info)
                if (keyValuePair.Key.FixedLocation != keyValuePair.Value._fixedLocation)
                    itemsOutOfSync.Add(keyValuePair.Key);

            if (itemsOutOfSync.Count > 0)
            {
                Array fixedLocationArray = Enum.GetValues(typeof(FixedFieldLocation));
                List<FieldItem> itemsToMove = new List<FieldItem>();
                for (int indexX = 0; indexX < fixedLocationArray.Length; indexX++)
                {
                    for (int indexY = 0; indexY < fixedLocationArray.Length; indexY++)
                    {
                        if (indexY != indexX)
                        {
                            FixedFieldLocation locationX = (FixedFieldLocation)fixedLocationArray.GetValue(indexX);
                            FixedFieldLocation locationY = (FixedFieldLocation)fixedLocationArray.GetValue(indexY);
                            itemsToMove.Clear();
                            // Walking backwards lets RemoveAt run inside the loop without skipping
                            // entries.
                            for (int index = itemsOutOfSync.Count - 1; index >= 0; index--)
                            {
                                FieldItem fld = itemsOutOfSync[index];
                                if (fld.FixedLocation == locationY && this._info[fld]._fixedLocation == locationX)
                                {
                                    itemsOutOfSync.RemoveAt(index);
                                    if (fld.ParentFieldGroup == null)
                                        itemsToMove.Add(fld);
                                }
                            }
                            if (itemsToMove.Count > 0)
                                this.UpdateFixedLocation(locationX, locationY, itemsToMove);
                        }
                    }
                }
            }
        }
        #endregion // EnsureFixedLocationsDontOverlap

        #region EnsureItemDoesntOverlap

        /// <summary>
        /// Resolves overlaps for one field at its current entry, right pass before down pass.
        /// this[fld] returns null for an unknown field, so the field should have an entry.
        /// </summary>
        internal void EnsureItemDoesntOverlap(FieldItem fld, bool positionChanged = true)
        {
            this.EnsureItemDoesntOverlap(fld, this[fld], true, true, false, positionChanged);
        }

        /// <summary>
        /// Runs the overlap pass, then, for top-level items, re-separates the fixed regions because
        /// pushing items along can carry one region into another.
        /// </summary>
        internal void EnsureItemDoesntOverlap(FieldItem fld, ItemLayoutInfo item, bool shiftRight, bool shiftBelow, bool shiftBelowFirst, bool positionChanged = true)
        {
            this.EnsureItemDoesntOverlapImpl(fld, item, shiftRight, shiftBelow, shiftBelowFirst, positionChanged);

            if (fld.ParentFieldGroup == null)
                this.EnsureFixedLocationsDontOverlap();
        }

        /// <summary>
        /// Pushes the siblings of item out of its way, editing the shared ItemLayoutInfo objects in
        /// place. With all three flags set it makes two calls, downward first and then rightward,
        /// each through the public overload so fixed regions are re-checked after each. Otherwise
        /// the right pass runs before the down pass in this one call.
        /// </summary>
        private void EnsureItemDoesntOverlapImpl(FieldItem fld, ItemLayoutInfo item, bool shiftRight, bool shiftBelow, bool shiftBelowFirst, bool positionChanged = true)
        {
            if (shiftRight && shiftBelow && shiftBelowFirst)
            {
                this.EnsureItemDoesntOverlap(fld, item, false, true, false, positionChanged);
                this.EnsureItemDoesntOverlap(fld, item, true, false, false, positionChanged);
                return;
            }

            // Nothing to do when no item of this parent group has an entry.
            var siblings = this.GetItemsInParentGroup(fld.ParentFieldGroup);
            if (siblings.Count == 0)
                return;

            // shiftedRows maps each column (rows in the down pass) covered by a pushed sibling to
            // the shift applied; shiftedRowItemMap collects non-overlapping siblings by their
            // start column (or row), so they can follow a pushed neighbour afterwards.
            Dictionary<int, int> shiftedRows = new Dictionary<int, int>();
            Dictionary<int, List<ItemLayoutInfo>> shiftedRowItemMap = new Dictionary<int, List<ItemLayoutInfo>>();

            // First, shift the item to the right if needed.  If we have to shift it 
            // right by some amount, then all items in the same row that come after
            // this item will also be shifted to the right by the same amount.  This
            // loop enforces the shift logic for rowspanning fields.
            if (shiftRight)
            {
                // Sorting by column puts the pushing item first among items in its column when
                // positionChanged is true, then narrower items first.
                var comparer = new OriginComparer(false, item, positionChanged);
                siblings = siblings.OrderBy(i => i, comparer).ToList();

                int mMin = item.Row;
                int mSpan = item.RowSpan;

                // Amount to shift the rest of the items that come after this item
                int shiftAmt = 0;

                // The index of the item that the current item to be shifted.
                int itemIdx = siblings.IndexOf(item);
                // itemIdx only serves as the fallback start when no sibling shares the item's
                // column.
                int startingIndex = itemIdx;

                // Reset these collections before use
                shiftedRows.Clear();
                shiftedRowItemMap.Clear();

                // Starting at the first sibling in the same column means siblings sorted before
                // the item on a column tie are checked too.
                for (int index = 0; index < siblings.Count; index++)
                {
                    if (item.Column == siblings[index].Column)
                    {
                        startingIndex = index;
                        break;
                    }
                }

                for (int j = startingIndex; j < siblings.Count; j++)
                {
                    ItemLayoutInfo siblingPositioned = siblings[j];
                    if (siblingPositioned != item)
                    {
                        if (DoItemsOverlap(item, siblingPositioned))
                        {
                            // The push needed to clear one overlapping sibling is the item's
                            // exclusive right edge minus the sibling's start: an item at column 0
                            // span 2 and a sibling at column 1 give 2 - 1 = 1.
                            shiftAmt = Math.Max(shiftAmt, (item.Column + item.ColumnSpan) - siblingPositioned.Column);
                        }
                    }
                }

                // Make sure that the amount that we are going to 
                // shift doesn't eat up more than the width of the item
                shiftAmt = Math.Min(shiftAmt, item.ColumnSpan);

                // The push was capped at the item's column span, so a computed 3 for a two-column
                // item becomes 2. Only later siblings in the same fixed region are moved.
                if (shiftAmt > 0)
                {
                    for (int j = startingIndex + 1; j < siblings.Count; j ++)
                    {
                        ItemLayoutInfo sibling = siblings[j];
                        if (sibling._fixedLocation == item._fixedLocation)
                        {
                            // A sibling overlapping nothing is not moved now; if its rows miss the
                            // pushed band it is remembered by its start column and moved later
                            // only when a pushed sibling vacated that column, keeping it beside
                            // its former neighbour.
                            if (DoesItemOverlap(sibling, siblings, null) == false)
                            {
                                if (!Intersects(mMin, mSpan, sibling.Row, sibling.RowSpan))
                                {
                                    List<ItemLayoutInfo> items;

                                    if (shiftedRowItemMap.TryGetValue(sibling.Column, out items))
                                        items.Add(sibling);
                                    else
                                        shiftedRowItemMap.Add(sibling.Column, new List<ItemLayoutInfo>() { sibling });
                                }
                            }
                            else
                            {
                                // An overlapping sibling moves only if its rows intersect the
                                // band, and the band then widens to its rows, so row-spanning
                                // siblings extend the push. Example: band min 0, span 1 and a
                                // sibling at row 0 span 3 give min 0, span 3.
                                if (Intersects(mMin, mSpan, sibling.Row, sibling.RowSpan))
                                {
                                    int mmin = Math.Min(mMin, sibling.Row);
                                    mSpan = Math.Max(mMin + mSpan, sibling.Row + sibling.RowSpan) - mmin;
                                    mMin = mmin;
                                    // Every column the pushed sibling covers is recorded with the
                                    // shift, but only when its start column is not yet a key.
                                    if (!shiftedRows.ContainsKey(sibling.Column))
                                    {
                                        for (int k = 0; k < sibling.ColumnSpan; k++)
                                            shiftedRows.Add(sibling.Column + k, shiftAmt);
                                    }
                                    sibling.Column += shiftAmt;

                                }
                            }
                        }
                    }

                    // the keys of the shiftedRows collection represent columns
                    foreach (var keyValuePair in shiftedRows)
                    {
                        // Free siblings starting in a vacated column follow by the same amount: a
                        // sibling pushed from column 2 by 1 records column 2 with shift 1, so a
                        // free sibling starting at column 2 in other rows also moves to column 3.
                        int key = keyValuePair.Key;
                        int value = keyValuePair.Value;
                        List<ItemLayoutInfo> items;

                        if (shiftedRowItemMap.TryGetValue(key, out items))
                            for (int index = 0; index < items.Count; index++)
                            {
                                ItemLayoutInfo info = items[index];
                                info.Column += value;
                            }
                    }

                }
            }

            // Next, shift the item down if needed.  The same logic as for shifting
            // right applies.
            if (shiftBelow)
            {
                // Mirrors the right pass with rows and columns exchanged: siblings sorted by row,
                // overlapping ones pushed below by the item's bottom minus their start row, capped
                // at the item's row span, and free siblings in a vacated row dragged along.
                var comparer = new OriginComparer(true, item, positionChanged);
                siblings = siblings.OrderBy(i => i, comparer).ToList();

                int mMin = item.Column;
                int mSpan = item.ColumnSpan;
                int shiftAmt = 0;
                int itemIdx = siblings.IndexOf(item);
                int startingIndex = itemIdx;

                shiftedRows.Clear();
                shiftedRowItemMap.Clear();

                for (int index = 0; index < siblings.Count; index++)
                {
                    if (item.Row == siblings[index].Row)
                    {
                        startingIndex = index;
                        break;
                    }
                }

                for (int j = startingIndex; j < siblings.Count; j++)
                {
                    ItemLayoutInfo siblingPositioned = siblings[j];
                    if (siblingPositioned != item)
                    {
                        if (DoItemsOverlap(item, siblingPositioned))
                        {
                            // Example: an item at row 1 span 2 and a sibling at row 2 give 1 + 2 -
                            // 2 = 1 row of push.
                            shiftAmt = Math.Max(shiftAmt, item.Row + item.RowSpan - siblingPositioned.Row);
                        }
                    }
                }

                // Make sure that the amount that we are going to 
                // shift doesn't eat up more than the height of the item
                shiftAmt = Math.Min(shiftAmt, item.RowSpan);

                if (shiftAmt > 0)
                {
                    for (int j = startingIndex + 1; j < siblings.Count; j++)
                    {
                        ItemLayoutInfo sibling = siblings[j];
                        if (sibling._fixedLocation == item._fixedLocation)
                        {
                            if (DoesItemOverlap(sibling, siblings, null) == false)
                            {
                                if (!Intersects(mMin, mSpan, sibling.Column, sibling.ColumnSpan))
                                {
                                    List<ItemLayoutInfo> items;
                                    if (shiftedRowItemMap.TryGetValue(sibling.Row, out items))
                                        items.Add(sibling);
                                    else
                                        shiftedRowItemMap.Add(sibling.Row, new List<ItemLayoutInfo>() { sibling });
                                }
                            }
                            else if (Intersects(mMin, mSpan, sibling.Column, sibling.ColumnSpan))
                            {
                                int mmin = Math.Min(mMin, sibling.Column);
                                mSpan = Math.Max(mMin + mSpan, sibling.Column + sibling.ColumnSpan) - mmin;
                                mMin = mmin;
                                if (!shiftedRows.ContainsKey(sibling.Row))
                                {
                                    for (int k = 0; k < sibling.RowSpan; k++)
                                        shiftedRows.Add(sibling.Row + k, shiftAmt);
                                }
                                sibling.Row += shiftAmt;
                            }
                        }
                    }
                    //loop through the shiftedRows collection
                    foreach (var keyValuePair in shiftedRows)
                    {
                        int key = keyValuePair.Key;
                        int value = keyValuePair.Value;
                        List<ItemLayoutInfo> items;

                        // Free siblings whose start row was vacated follow by the recorded shift.
                        if (shiftedRowItemMap.TryGetValue(key, out items))
                            for (int index = 0; index < items.Count; index++)
                            {
                                ItemLayoutInfo info = items[index];
                                info.Row += value;
                            }
                    }
                }
            }
        }
        
        /// <summary>
        /// Resolves overlaps at the top level and then, when groups exist, inside each group,
        /// returning true if any entry at any level moved. Group members are handled per group
        /// because their positions are relative to it.
        /// </summary>
        internal bool EnsureItemsDontOverlap(bool positionChanged = true)
        {
            // first ensure siblings in the topmost level dont overlap.
            bool isChanged = this.EnsureSiblingItemsDontOverlap(null, positionChanged);

            // then do so within the groups
            if (this.HasGroups)
            {
                // Each element yielded here is cast to FieldGroup by the loop below, so this call
                // must yield only groups.
                IEnumerable<FieldItem> fields = this._fieldLayout.GetAllFieldItems(false, true, false);

                foreach (FieldGroup grp in fields)
                    isChanged |= this.EnsureSiblingItemsDontOverlap(grp, positionChanged);
            }

            return isChanged;
        }

        /// <summary>
        /// Ensures that the items with the specified parent group don't overlap each other.
        /// </summary>
        /// <param name="parentGroup">The parent group of the items or null for the top level items</param>
        /// <param name="positionChanged">True if the position was changed by the user</param>
        /// <returns>True if any of the items was repositioned, else false</returns>
        private bool EnsureSiblingItemsDontOverlap(FieldGroup parentGroup, bool positionChanged = true)
        {
            // Any sibling key serves, since the overlap pass uses it only to find the parent
            // group; with no siblings it stays null and the pass gets an empty array and loops
            // zero times.
            FieldItem firstItem = null;

            // Create a dictionary of all the items at this level so that we can track any items that were ultimately changed
            Dictionary<FieldItem, ItemLayoutInfo> originalInfoMap = new Dictionary<FieldItem, ItemLayoutInfo>();

            List<ItemLayoutInfo> siblings = new List<ItemLayoutInfo>();
            foreach (var keyValuePair in this._info)
            {
                var item = keyValuePair.Key;
                if (item.ParentFieldGroup == parentGroup)
                {
                    var val = keyValuePair.Value;

                    // Clones are snapshots; the live values are edited in place by the overlap
                    // pass, so comparing afterwards reveals which items moved.
                    originalInfoMap[item] = val.Clone();

                    siblings.Add(val);
                    firstItem = keyValuePair.Key;
                }
            }

            // Sort the items by the last explicit position time stamp so that
            // the most recent changes are applied first.
            ItemLayoutInfo[] sortedInfos = siblings.OrderBy(i => i, new ExplicitSetPositionTimeStampComparer()).ToArray();

            // Newest explicit position comes first; the stable merge sort inside the pass keeps
            // this order among items the origin comparers rank equal, so a recently placed item
            // pushes the others. Horizontal layouts push down first.
            EnsureItemsDontOverlap(firstItem, sortedInfos, true, true, this._fieldLayout.IsHorizontal, positionChanged);

            // Check the dictionary to see if any items were repositioned
            foreach (var keyValuePair in originalInfoMap)
            {
                var item = keyValuePair.Key;
                var orignialItemInfo = this._info[item];
                var originalCloneItemInfo = keyValuePair.Value;

                // Returns on the first difference; an unchanged level returns false.
                if (false == ItemLayoutInfo.AreEqual(orignialItemInfo, originalCloneItemInfo))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sorts the infos by column then row (row then column when shiftBelowFirst is set) and
        /// runs the overlap pass on each in that order, so items near the origin keep their place
        /// and push those after them. fld only supplies the parent group, which the items must
        /// share.
        /// </summary>
        internal void EnsureItemsDontOverlap(FieldItem fld, IEnumerable<ItemLayoutInfo> items, bool shiftRight, bool shiftBelow, bool shiftBelowFirst, bool positionChanged = true)
        {
            // Generate a sorting of item infos - the first sort is by x position, second sort is by y
            // position with the correct sort ordering selected by the flag.
            ItemLayoutInfo[] sortedInfos = GridUtilities.ToArray<ItemLayoutInfo>(items);

            IComparer<ItemLayoutInfo>[] sorts = new IComparer<ItemLayoutInfo>[]
			{
				new OriginComparer(false, null, positionChanged),
				new OriginComparer(true, null, positionChanged),
			};

            if (shiftBelowFirst)
                GridUtilities.Swap(sorts, 0, 1);

            // use the infrastructure's merge sort
            Synetors.CoreUtilities.SortMergeGeneric(sortedInfos, new GridUtilities.AggregateComparer<ItemLayoutInfo>(sorts));

            for (int i = 0; i < sortedInfos.Length; i++)
                this.EnsureItemDoesntOverlap(fld, sortedInfos[i], shiftRight, shiftBelow, shiftBelowFirst, positionChanged);
        }
        #endregion // EnsureItemDoesntOverlap

        #region EnsureNewItemsDontOverlapHelper

        internal void EnsureNewItemsDontOverlapHelper()
        {
            LayoutInfo newLayoutInfo;

            // first remove any deleted fields from the layout info
            RemoveDeletedFields();

            Synetors.Windows.Helpers.HashSet visibleFields = new Synetors.Windows.Helpers.HashSet();

            // Keep track of any overlapping fields so that we can ensure each group layout is normalized
            List<Tuple<FieldItemCollection, List<ItemLayoutInfo>>> overlappingItemMap = new List<Tuple<FieldItemCollection, List<ItemLayoutInfo>>>();

            List<FieldItem> fieldsMissingItemInfos = new List<FieldItem>();

            // Make sure we have copied fields for any new fields
            if (this._fieldLayout._autoGeneratedPositions != null)
            {
                // Copied before the scan, so fields with a remembered position are reshown there
                // instead of being placed as new.
                this.CopyMissingFields(this._fieldLayout._autoGeneratedPositions);
                // Clearing the reference means these positions are applied once.
                this._fieldLayout._autoGeneratedPositions = null;
            }

            // Iterate through the current field items
            foreach (FieldItem fld in this._fieldLayout.GetAllFieldItems(true, true, true))
            {
                ItemLayoutInfo info;
                this._info.TryGetValue(fld, out info);

                // make sure the field is visible in the field area
                if (fld.IsVisibleInCellArea)
                {
                    // If there is no info then this is a newly add field
                    if (info == null)
                    {
                        fieldsMissingItemInfos.Add(fld);
                    }
                    // else if it was collapsed but is now visible then we have to make sure it
                    // doesn't overlap any other fields
                    else if (info.IsCollapsed)
                    {
                        visibleFields.Add(info);

                        // keep track of ancestor groups so that we can make sure none of the new items overlap eachother
                        List<ItemLayoutInfo> overlappingItems;
                        int index = -1;
                        for (int i = 0; i < overlappingItemMap.Count; i++)
                        {
                            // Matching is by reference to the parent collection, so each
                            // collection gets a single list of changed items.
                            if (overlappingItemMap[i].Item1 == fld.ParentCollection)
                            {
                                index = i;
                                break;
                            }
                        }
                        if (index == -1)
                        {
                            overlappingItems = new List<ItemLayoutInfo>();
                            overlappingItemMap.Add(new Tuple<FieldItemCollection, List<ItemLayoutInfo>>(fld.ParentCollection, overlappingItems));
                        }
                        else
                            overlappingItems = overlappingItemMap[index].Item2;

                        overlappingItems.Add(info);
                    }
                }
            }

            // Check to see if there are any changes
            if (visibleFields.Count > 0 || fieldsMissingItemInfos.Count > 0)
            {
                // Initialize the newLayout info but copy over the info without the collapsed entries, which are ones
                // that used to be visible but now are not.
                newLayoutInfo = new LayoutInfo(this._fieldLayout);

                // The scratch layout holds the same ItemLayoutInfo objects, not copies, so overlap
                // resolution there edits the live entries; the scratch map only limits which items
                // count as siblings.
                foreach (var keyValuePair in this._info)
                {
                    FieldItem fieldItem = keyValuePair.Key;
                    ItemLayoutInfo itemLayoutInfo = keyValuePair.Value;

                    if (false == itemLayoutInfo.IsCollapsed || visibleFields.Exists(itemLayoutInfo))
                    {
                        newLayoutInfo[fieldItem] = itemLayoutInfo;
                    }
                }


                // If there is no info then this is a newly add field.
                foreach (FieldItem fld in fieldsMissingItemInfos)
                {
                    // give the new item a position next to all other field items
                    var pos = newLayoutInfo.CalculatePositionOfNewField(fld);
                    // Each new field is placed against the scratch layout, which already holds the
                    // fields placed before it, so two new fields are not handed the same free cell
                    // by this step.
                    pos._fixedLocation = fld.FixedLocation;

                    newLayoutInfo[fld] = pos;

                    visibleFields.Add(pos);

                    // keep track of ancestor groups so that we can make sure none of the new items overlap eachother
                    List<ItemLayoutInfo> overlappingItems;
                    int index = -1;
                    for (int i = 0; i < overlappingItemMap.Count; i++)
                    {
                        if (overlappingItemMap[i].Item1 == fld.ParentCollection)
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index == -1)
                    {
                        overlappingItems = new List<ItemLayoutInfo>();
                        overlappingItemMap.Add(new Tuple<FieldItemCollection, List<ItemLayoutInfo>>(fld.ParentCollection, overlappingItems));
                    }
                    else
                        overlappingItems = overlappingItemMap[index].Item2;

                    overlappingItems.Add(pos);
                }

                // Iterate the groups/items that we identified to make sure
                // none of the new items are overlapping anything else within their respective parent group
                foreach (var tuple in overlappingItemMap)
                {
                    // The collection's first item supplies the parent group, and the collection is
                    // not empty because fld came from it. positionChanged false breaks origin ties
                    // by span with no drag priority.
                    newLayoutInfo.EnsureItemsDontOverlap(tuple.Item1[0] /* we just need one fld for it's parent group*/, 
                                                        tuple.Item2,
                                                        true,  
                                                        true, 
                                                        this._fieldLayout.IsHorizontal,
                                                        false);
                }

                // Lastly, copy the items from the new LayoutInfo back into this one
                EnsureNewItemsDontOverlapHelper_CopyFromNewLayout(newLayoutInfo);
            }
        }


        /// <summary>
        /// Writes the scratch entries back and marks them visible, then collapses every entry the
        /// scratch layout lacked. Since the scratch holds the same objects, the first loop mainly
        /// adds the new fields and clears collapsed flags.
        /// </summary>
        internal void EnsureNewItemsDontOverlapHelper_CopyFromNewLayout(LayoutInfo newLayoutInfo)
        {
            // Copy the items from the new LayoutInfo back into this one
            foreach (KeyValuePair<FieldItem, ItemLayoutInfo> keyValuePair in newLayoutInfo._info)
            {
                this._info[keyValuePair.Key] = keyValuePair.Value;

                // we know now that this item will be visible so mark it as not collapsed if it was
                keyValuePair.Value.IsCollapsed = false;
            }

            // Next go through all the original items and mark them as collapsed if they were not in the
            // new LayoutInfo.
            foreach (var keyValuePair in this._info)
            {
                if (newLayoutInfo.ContainsKey(keyValuePair.Key) == false)
                {
                    keyValuePair.Value.IsCollapsed = true;
                }
            }
        }

        #endregion // EnsureNewItemsDontOverlapHelper

        #region FinalizeArrangement
        /// <summary>
        /// Publishes the map to the field items: stores hasGroups, rebuilds flattened maps when
        /// there are groups, clears and then sets each Field's overall cell position and each
        /// item's overall label position, and, when a flattened map is used, also the template grid
        /// row, column and spans. Label-only fields get no cell position and value-only items no
        /// label position. For a tree view aligned to another field layout the flattened maps are
        /// built but nothing is published.
        /// </summary>
        internal void FinalizeArrangement(bool hasGroups)
        {
            this._hasGroups = hasGroups;

            // The flattener reads the live map but writes its results into new dictionaries of
            // cloned entries.
            LayoutFlattener flattener = new LayoutFlattener(this, this._info);

            LabelLocation labelLocation = this._fieldLayout.LabelLocationResolved;

            // start off by clearing any existing flattened info
            this._flattenedCellInfo = null;
            // Both maps start cleared, so a run without groups leaves them null and readers fall
            // back to the unflattened map.
            this._flattenedHeaderInfo = null;

            // See if this is a treeview that is using a shared field layout. If so then there is no need to
            // position the fields.
            bool treeViewWithSharedFieldLayout = this._fieldLayout.IsTreeView && this._fieldLayout.AlignmentFieldLayout != null;

            if (false == treeViewWithSharedFieldLayout)
            {
                // reset the OverallCellPosition and OverallLabelPosition properties for each field, otherwise they
                // may contain old values if the the field doesn't get a new value assigned below.
                foreach (FieldItem fld in _fieldLayout.FieldItems.GetFieldItems(true, true, true))
                {
                    // Clearing first means an item with no entry in the map, or a label-only or
                    // value-only item, does not keep a stale position from an earlier run.
                    fld.SetOverallLabelPosition(null);

                    // set the cell position if this is a Field.
                    Field f = fld as Field;
                    if (f != null)
                        f.SetOverallCellPosition(null);
                }
            }

            // next set the OverallCellPosition and OverallLabelPosition for each field
            bool flattenedLayoutUsesGroupLabels = false;

            if (this.HasGroups)
            {
                // depending upon the label area position, calculate the positions of all the items
                // as well as the positions within the FieldGroups with the groupings removed
                // from the row and  column space
                switch (labelLocation)
                {
                    // Labels in cells: one map flattened with label slots included serves both
                    // cells and labels.
                    case LabelLocation.InCells:
                        this._flattenedCellInfo = flattener.FlattenLayoutWithGroups(true, labelLocation);
                        this._flattenedHeaderInfo = this._flattenedCellInfo;
                        break;
                    // Separate header: cells are flattened without label slots and labels in their
                    // own header pass, giving two maps.
                    case LabelLocation.SeparateHeader:
                        this._flattenedCellInfo = flattener.FlattenLayoutWithGroups(false, labelLocation);
                        this._flattenedHeaderInfo = flattener.FlattenLayoutWithGroups(true, labelLocation);
                        break;
                    // Hidden labels: only cells are flattened, and the label loop below is skipped
                    // entirely.
                    case LabelLocation.Hidden:
                        this._flattenedCellInfo = flattener.FlattenLayoutWithGroups(false, labelLocation);
                        this._flattenedHeaderInfo = null;
                        flattenedLayoutUsesGroupLabels = true;
                        break;
                }
            }

            // If the fields don't get displayed in a treeview then return out fast
            if (treeViewWithSharedFieldLayout)
                return;


            // get which info to use for the cell items
            Dictionary<FieldItem, ItemLayoutInfo> infoMap = this._flattenedCellInfo != null ? this._flattenedCellInfo : this._info;

            // now for each Field calculate the OverallCellPosition
            foreach (var keyValuePair in infoMap)
            {
                // Only Field entries get cell positions; groups have no cell.
                Field fld = keyValuePair.Key as Field;

                // check whether this entry is a Field
                if (null == fld)
                    continue;

                // if LabelOnly, we don't want to paint the cell area
                CellContentAlignment cca;
                cca = fld.CellContentAlignmentResolved;
                if (cca == CellContentAlignment.LabelOnly)
                    continue;

                // get the info for this field
                ItemLayoutInfo iInfo = keyValuePair.Value;

                // convert into a FieldPosition
                FieldPosition fp = new FieldPosition(iInfo.Column, iInfo.Row, iInfo.ColumnSpan, iInfo.RowSpan);

                // set the position
                fld.SetOverallCellPosition(fp);

                // if we are not using the simple info then we also need to assignt thexaml grid qualities
                if (infoMap != this._info)
                {
                    // finally set the grid positions for this field
                    FieldLayoutTemplateGenerator.RowColInfo rc = new FieldLayoutTemplateGenerator.RowColInfo();
                    // Template grid positions are pushed only when a flattened map is in use.
                    FieldLayoutTemplateGenerator.SpanInfo span = new FieldLayoutTemplateGenerator.SpanInfo();

                    rc.Column = iInfo.Column;
                    rc.Row = iInfo.Row;
                    span.ColumnSpan = iInfo.ColumnSpan;
                    span.RowSpan = iInfo.RowSpan;

                    fld.SetGridPositions(ref rc, ref span);
                }
            }

            // now  process the label locations for each field
            if (flattenedLayoutUsesGroupLabels == false)
            {
                // get which info to use for the labels
                infoMap = this._flattenedHeaderInfo != null ? this._flattenedHeaderInfo : this._info;

                // v is true for horizontal layouts, where a group label takes one column and its
                // full row extent; in vertical layouts it takes one row and its full column
                // extent.
                bool v = _fieldLayout.IsHorizontal;

                foreach (var keyValuePair in infoMap)
                {
                    FieldItem item = keyValuePair.Key;

                    // if ValueOnly, we don't want to paint the label area
                    CellContentAlignment cca;
                    cca = item.CellContentAlignmentResolved;
                    if (cca == CellContentAlignment.ValueOnly)
                        continue;

                    FieldGroup grp = item as FieldGroup;

                    // if the group label is collapsed dont bother positioning it
                    if (grp != null && grp.LabelVisibility == Visibility.Collapsed)
                        continue;

                    // get the info for this item
                    ItemLayoutInfo iInfo = keyValuePair.Value;

                    // convert into a FieldPosition
                    // if it is a column dimension then make it span only 1 slot
                    int columnSpan = grp != null && v ? 1 : iInfo.ColumnSpan;
                    int rowSpan = grp != null && !v ? 1 : iInfo.RowSpan;

                    // set the position
                    item.SetOverallLabelPosition(new FieldPosition(iInfo.Column, iInfo.Row, columnSpan, rowSpan));

                    // if we are not using the simple info then we also need to assignt the xaml grid qualities
                    if (infoMap != this._info)
                    {
                        // finally set the grid positions for this field
                        FieldLayoutTemplateGenerator.RowColInfo rc = new FieldLayoutTemplateGenerator.RowColInfo();
                        FieldLayoutTemplateGenerator.SpanInfo span = new FieldLayoutTemplateGenerator.SpanInfo();

                        rc.Column = iInfo.Column;
                        rc.Row = iInfo.Row;
                        span.ColumnSpan = columnSpan;
                        span.RowSpan = rowSpan;

                        item.SetGridPositions(ref rc, ref span);
                    }
                }
            }
        }
        #endregion // FinalizeArrangement

        #region FlipFieldPositions

        /// <summary>
        /// Swaps row and column coordinates and spans of every entry in place. Example: column 2,
        /// row 0, column span 1, row span 3 becomes column 0, row 2, column span 3, row span 1.
        /// </summary>
        internal void FlipFieldPositions()
        {
            this.FlipFieldPositionsInMap(this._info);
            this.FlipFieldPositionsInMap(this._flattenedCellInfo);

            // When the header map is the cell map instance, flipping it again would swap its
            // entries straight back.
            if (this._flattenedCellInfo != this._flattenedHeaderInfo)
                this.FlipFieldPositionsInMap(this._flattenedHeaderInfo);
        }

        private void FlipFieldPositionsInMap(Dictionary<FieldItem, ItemLayoutInfo> map)
        {
            if (map == null || map.Count == 0)
                return;

            foreach (ItemLayoutInfo info in map.Values)
            {
                int tempLoc = info.Row;
                int tempExtent = info.RowSpan;
                info.Row = info.Column;
                info.RowSpan = info.ColumnSpan;
                info.Column = tempLoc;
                info.ColumnSpan = tempExtent;
            }

        }

        #endregion // FlipFieldPositions

        #region GetItemAtLogicalCell

        /// <summary>
        /// Returns the first entry in dictionary order whose area contains the cell, collapsed
        /// entries included; null when no entry covers it.
        /// </summary>
        private FieldItem GetItemAtLogicalCell(int column, int row)
        {
            foreach (var keyValuePair in this._info)
            {
                ItemLayoutInfo info = keyValuePair.Value;
                if (info.Contains(column, row))
                    return keyValuePair.Key;
            }

            return null;
        }
        #endregion // GetItemAtLogicalCell

        #region GetLogicalColumnCount

        internal int GetLogicalColumnCount()
        {
            int a, b;
            this.GetLogicalRowAndColumnCount(out a, out b);
            return a;
        }
        #endregion //GetLogicalColumnCount

        #region GetLogicalRowAndColumnCount
        /// <summary>
        /// Counts are exclusive ends: the largest column plus column span and the largest row plus
        /// row span over all entries, collapsed ones included. Example: entries at column 0 span 2
        /// and column 3 span 1 give 4 columns. An empty map gives 0 and 0.
        /// </summary>
        internal void GetLogicalRowAndColumnCount(out int columnCount, out int rowCount)
        {
            int logicalColumnCount = 0;
            int logicalRowCount = 0;

            foreach (ItemLayoutInfo val in this._info.Values)
            {
                logicalColumnCount = Math.Max(logicalColumnCount, val.Column + val.ColumnSpan);
                logicalRowCount = Math.Max(logicalRowCount, val.Row + val.RowSpan);
            }

            columnCount = logicalColumnCount;
            rowCount = logicalRowCount;
        }
        #endregion // GetLogicalRowAndColumnCount

        #region GetLogicalRowCount

        internal int GetLogicalRowCount()
        {
            int a, b;
            this.GetLogicalRowAndColumnCount(out a, out b);
            return b;
        }
        #endregion //GetLogicalRowCount

        #region HasItemAtLogicalCell

        private bool HasItemAtLogicalCell(int column, int row)
        {
            FieldItem fld = this.GetItemAtLogicalCell(column, row);
            return fld != null;
        }
        #endregion // HasItemAtLogicalCell

        #region HasOverlappingItem

        /// <summary>
        /// Tests a rectangle against every non-collapsed entry other than itemToIgnore, limited to
        /// one fixed region when location has a value. Edges follow Intersects, so rectangles that
        /// only touch do not overlap.
        /// </summary>
        internal bool HasOverlappingItem(int column, int row, int columnSpan, int rowSpan, ItemLayoutInfo itemToIgnore, FixedFieldLocation? location)
        {
            foreach (KeyValuePair<FieldItem, ItemLayoutInfo> keyValuePair in _info)
            {
                ItemLayoutInfo info = keyValuePair.Value;

                if (info.IsCollapsed ||
                    info == itemToIgnore ||
                    (location.HasValue && location != info._fixedLocation))
                    continue;

                if (Intersects(info.Column, info.ColumnSpan, column, columnSpan) &&
                    Intersects(info.Row, info.RowSpan, row, rowSpan))
                    return true;
            }

            return false;
        }
        #endregion // HasOverlappingItem

        #region HasLogicalColumnOrRowChanged
        /// <summary>
        /// True if any field present in both maps has a different row or column; fields found in
        /// one map only are ignored.
        /// </summary>
        internal bool HasLogicalColumnOrRowChanged(LayoutInfo newInfo)
        {
            bool logicalColumnChanged, logicalRowChanged;
            HasLogicalColumnOrRowChanged(newInfo, out logicalColumnChanged, out logicalRowChanged);

            return logicalColumnChanged | logicalRowChanged;
        }

        /// <summary>
        /// Stops early once both flags are set, since nothing more can change the result.
        /// </summary>
        internal void HasLogicalColumnOrRowChanged(LayoutInfo newInfo, out bool logicalColumnChanged, out bool logicalRowChanged)
        {
            logicalColumnChanged = logicalRowChanged = false;

            foreach (var keyValuePair in this._info)
            {
                ItemLayoutInfo item = keyValuePair.Value;

                ItemLayoutInfo newItem;
                newInfo.TryGetValue(keyValuePair.Key, out newItem);

                if (newItem != null)
                {
                    if (item.Row != newItem.Row)
                        logicalRowChanged = true;

                    if (item.Column != newItem.Column)
                        logicalColumnChanged = true;

                    if (logicalRowChanged && logicalColumnChanged)
                        return;
                }
            }
        }

        #endregion // HasLogicalColumnOrRowChanged

        #region HasOverlappingFixedAreas
        /// <summary>
        /// Checks along the scrolling axis whether the extents of the fixed regions overlap. Each
        /// region's extent runs from its smallest start to its largest inclusive end, grouped by
        /// the field's current FixedLocation rather than the stored one. The enum value indexes a
        /// three-slot array, so its values must lie between 0 and 2.
        /// </summary>
        private bool HasOverlappingFixedAreas()
        {
            // first find the first top and last bottom row/col indexes for each fixed location
            int[][] fixedLocationArray = new int[3][];
            bool byRow = _fieldLayout.IsHorizontal;

            foreach (var keyValuePair in this._info)
            {
                ItemLayoutInfo info = keyValuePair.Value;

                if (info.IsCollapsed)
                    continue;

                int locationValue = (int)keyValuePair.Key.FixedLocation;
                int[] minMaxArray = fixedLocationArray[locationValue];

                int min = byRow ? info.Row : info.Column;
                int max = byRow ? info.RowBottom : info.ColumnRight;

                if (minMaxArray == null)
                    minMaxArray = fixedLocationArray[locationValue] = new int[] { min, max };
                else
                {
                    minMaxArray[0] = Math.Min(minMaxArray[0], min);
                    minMaxArray[1] = Math.Max(minMaxArray[1], max);
                }
            }

            // Now loop through comparing the min/max arrays for intersection
            for (int i = 0; i < fixedLocationArray.Length - 1; i++)
            {
                int[] minMaxItem = fixedLocationArray[i];
                if (minMaxItem == null)
                    continue;

                for (int j = i + 1; j < fixedLocationArray.Length; j++)
                {
                    int[] minMaxItemY = fixedLocationArray[j];
                    // Bounds are inclusive: extents 0 to 2 and 2 to 4 overlap, extents 0 to 1 and
                    // 2 to 4 do not.
                    if (minMaxItemY != null &&
                        minMaxItemY[1] >= minMaxItem[0] &&
                        minMaxItemY[0] <= minMaxItem[1])
                        return true;
                }
            }

            return false;
        }


        #endregion //HasOverlappingFixedAreas

        #region HasOverlappingItems

        /// <summary>
        /// Detects two visible entries sharing a logical cell by marking every covered cell in an
        /// occupancy grid sized to the visible bounding box; the first cell marked twice returns
        /// true. ColumnRight and RowBottom are used as inclusive last indexes.
        /// </summary>
        private bool HasOverlappingItems()
        {
            int logicalColMin = int.MaxValue;
            int logicalRowMin = int.MaxValue;
            int logicalColMax = int.MinValue;
            int logicalRowMax = int.MinValue;

            foreach (ItemLayoutInfo val in this.Values)
            {
                if (val.IsCollapsed)
                    continue;

                logicalColMin = Math.Min(logicalColMin, val.Column);
                logicalColMax = Math.Max(logicalColMax, val.ColumnRight);
                logicalRowMin = Math.Min(logicalRowMin, val.Row);
                logicalRowMax = Math.Max(logicalRowMax, val.RowBottom);
            }

            // Indexes are shifted by the minimum column and row, so the grid starts at 0 even when
            // no item sits at the origin.
            bool[,] itemSlotExists = new bool[1 + logicalColMax - logicalColMin, 1 + logicalRowMax - logicalRowMin];

            foreach (ItemLayoutInfo val in this.Values)
            {
                if (val.IsCollapsed)
                    continue;
                for (int i = val.Column - logicalColMin, last_i = val.ColumnRight - logicalColMin;
                        i <= last_i;
                        i++)
                {
                    for (int j = val.Row - logicalRowMin, last_j = val.RowBottom - logicalRowMin;
                            j <= last_j;
                            j++)
                    {
                        if (itemSlotExists[i, j])
                            return true;

                        itemSlotExists[i, j] = true;
                    }
                }
            }

            return false;
        }
        #endregion // HasOverlappingItems

        #region HasPositionsChanged
        /// <summary>
        /// True if any visible entry differs from its field's GridPosition; collapsed entries are
        /// not compared.
        /// </summary>
        private bool HasPositionsChanged()
        {
            foreach (var keyValuePair in this._info)
            {
                ItemLayoutInfo info = keyValuePair.Value;

                if (info.IsCollapsed)
                    continue;

                // compare against the grid position of the field
                if (false == info.HasSamePosition(keyValuePair.Key.GridPosition))
                    return true;
            }

            return false;
        }

        #endregion //HasPositionsChanged

        #region Intersects
        /// <summary>
        /// Overlap test for two ranges given as start and width with exclusive ends: true when a
        /// start or end of one lies strictly inside the other, or when both ranges are identical.
        /// Examples: (0, 3) and (1, 1) intersect; (0, 2) and (2, 2) only touch and do not; (0, 1)
        /// and (0, 2) intersect since the end 1 lies inside 0 to 2.
        /// </summary>
        internal static bool Intersects(int x1, int w1, int x2, int w2)
        {
            if (x1 > x2 && x1 < x2 + w2 ||
                x1 + w1 > x2 && x1 + w1 < x2 + w2 ||
                x2 > x1 && x2 < x1 + w1 ||
                x2 + w2 > x1 && x2 + w2 < x1 + w1 ||
                (x1 == x2 && w1 == w2))
                return true;

            return false;
        }
        #endregion //Intersects


        #region IsSame


        /// <summary>
        /// Compares the layout info of two layouts to check whether they are identical groups.
        /// </summary>
        /// <param name="layoutInfo">Layout info of another FieldLayout/FieldGroup that we want to compare against this one</param>
        /// <returns>True if both object are the same, else false</returns>
        internal bool IsSame(LayoutInfo layoutInfo)
        {
            return AreSame(this._info, layoutInfo._info);
        }

        /// <summary>
        /// Same keys with equal ItemLayoutInfo per key; comparing counts first stops a map whose
        /// keys are a subset of the other from passing.
        /// </summary>
        private static bool AreSame(Dictionary<FieldItem, ItemLayoutInfo> xxInfo, Dictionary<FieldItem, ItemLayoutInfo> yyInfo)
        {
            // Check if their counts are not the same, then they are different groups
            if (xxInfo.Count != yyInfo.Count)
                return false;

            // Loop through the info and compare against the other layout info
            foreach (FieldItem fld in xxInfo.Keys)
            {
                // Test if this field is in the other object, if not then they are different groups
                // Test if the position is different, if so then they are different groups
                if (!yyInfo.ContainsKey(fld) || !ItemLayoutInfo.AreEqual(xxInfo[fld], yyInfo[fld]))
                    return false;
            }

            // No conditions for diffrence are met, return true
            return true;
        }

        #endregion // IsSame

        #region Merge

        /// <summary>
        /// Takes the source's entries by reference, so later edits through either instance affect
        /// both. With markCollapsedFieldsNotInSource, entries the source lacks are marked collapsed
        /// instead of removed, keeping their last position.
        /// </summary>
        internal void Merge(LayoutInfo source, bool markCollapsedFieldsNotInSource)
        {
            foreach (var keyValuePair in source._info)
            {
                this._info[keyValuePair.Key] = keyValuePair.Value;
            }

            if (markCollapsedFieldsNotInSource)
            {
                foreach (var keyValuePair in this._info)
                {
                    if (false == source._info.ContainsKey(keyValuePair.Key))
                        keyValuePair.Value.IsCollapsed = true;
                }
            }
        }
        #endregion // Merge

        #region PackLayout

        /// <summary>
        /// Packs rows and columns at the top level and, through recursion, inside every group.
        /// </summary>
        internal void PackLayout()
        {
            this.PackLayout(true, true, null);
        }

        /// <summary>
        /// Removes empty rows and/or columns in one group's grid (null selects the top level),
        /// packing child groups first. It marks rows and columns any item covers, counts empty ones
        /// cumulatively, and moves each item back by the count at its start. Example: items at
        /// columns 0 and 2, one wide: occupancy [true, false, true], counts [0, 1, 1], so the
        /// second moves to column 1. Leading gaps are removed too.
        /// </summary>
        internal void PackLayout(bool packColumns, bool packRows, FieldGroup parentGroup = null, bool isFixedLocationChanged = false)
        {
            int maxRow = 0;
            int maxCol = 0;

            List<ItemLayoutInfo> activeInfos = new List<ItemLayoutInfo>(parentGroup != null ? parentGroup.Children.Count : this._fieldLayout.FieldItems.Count);

            foreach (var keyValuePair in this._info)
            {
                FieldGroup grp = keyValuePair.Key as FieldGroup;

                if (keyValuePair.Key.ParentFieldGroup == parentGroup)
                {
                    // With isFixedLocationChanged, items whose Visibility is Collapsed neither
                    // keep rows or columns open nor get moved; the flag is not passed to the
                    // recursive calls.
                    if (isFixedLocationChanged && keyValuePair.Key.Visibility == Visibility.Collapsed)
                        continue;

                    if (grp != null)
                        this.PackLayout(packColumns, packRows, grp);

                    ItemLayoutInfo info = keyValuePair.Value;

                    maxRow = Math.Max(maxRow, info.Row + info.RowSpan);
                    maxCol = Math.Max(maxCol, info.Column + info.ColumnSpan);

                    activeInfos.Add(info);
                }
            }

            // An empty level has nothing to pack.
            if (0 == maxRow || 0 == maxCol)
                return;

            // create an array to indicate which rows and columns have items
            bool[] rowsWithItems = new bool[maxRow];
            bool[] colsWithItems = new bool[maxCol];

            foreach (ItemLayoutInfo val in activeInfos)
            {
                GridUtilities.SetValue(rowsWithItems, val.Row, val.RowSpan, true);
                GridUtilities.SetValue(colsWithItems, val.Column, val.ColumnSpan, true);
            }

            // this next section calculates the number of rows and columns that needs to 
            // be removed from the current position to achieve a compact layout
            int[] rowsToRemoveArray = new int[rowsWithItems.Length];
            int[] colsToRemoveArray = new int[colsWithItems.Length];

            // pack rows if requested
            if (packRows)
            {
                int rowOffset, rowsToRemove;

                rowOffset = 0;
                for (rowsToRemove = 0; rowOffset < rowsWithItems.Length; rowOffset++)
                {
                    if (false == rowsWithItems[rowOffset])
                        rowsToRemove++;

                    rowsToRemoveArray[rowOffset] = rowsToRemove;
                }
            }

            // pack columns if requested
            if (packColumns)
            {
                int colOffset, colsToRemove;

                colOffset = 0;
                for (colsToRemove = 0; colOffset < colsWithItems.Length; colOffset++)
                {
                    if (false == colsWithItems[colOffset])
                        colsToRemove++;

                    colsToRemoveArray[colOffset] = colsToRemove;
                }
            }

            //apply offsets
            foreach (ItemLayoutInfo val in activeInfos)
            {
                // remove cols via subtraction
                val.Column -= colsToRemoveArray[val.Column];
                val.Row -= rowsToRemoveArray[val.Row];
            }
        }

        #endregion //PackLayout

        #region RemoveDeletedFields

        /// <summary>
        /// Removes entries of items no longer returned by the layout's field enumeration; entries
        /// of hidden but existing items stay. Keys are gathered first because removing while
        /// enumerating a Dictionary throws.
        /// </summary>
        internal void RemoveDeletedFields()
        {
            Synetors.Windows.Helpers.HashSet visibleFields = new Synetors.Windows.Helpers.HashSet();

            visibleFields.AddItems(this._fieldLayout.GetAllFieldItems(true, true, true));

            List<FieldItem> itemsToDelete = new List<FieldItem>();

            // Create list of field items to remove
            foreach (FieldItem fld in this.Keys)
            {
                if (false == visibleFields.Exists(fld))
                    itemsToDelete.Add(fld);
            }

            // Delete each removed items from this info
            foreach (FieldItem fld in itemsToDelete)
            {
                this._info.Remove(fld);
            }

        }
        #endregion // RemoveDeletedFields

        #region ShiftItems

        /// <summary>
        /// Moves every entry whose column (or row, when insertColumns is false) is at or after
        /// startingOrigin by delta; entries starting before it stay even if they span across it,
        /// and collapsed entries move too. Example: origin 2, delta 3 turns column 2 into 5 and
        /// leaves column 1.
        /// </summary>
        internal void ShiftItems(bool insertColumns, int startingOrigin, int delta)
        {
            if (delta == 0)
                return;

            foreach (var keyValuePair in this._info)
            {
                ItemLayoutInfo ili = keyValuePair.Value;
                if (insertColumns && ili.Column >= startingOrigin)
                {
                    ili.Column += delta;
                }
                else if (false == insertColumns && ili.Row >= startingOrigin)
                {
                    ili.Row += delta;
                }
            }
        }
        #endregion // ShiftItems

        #region SynchronizeFieldVisibility
        /// <summary>
        ///  Synchronizes the field visibilities of the contained FieldItems based on the explicit
        ///  cell positions contained in their corresponding ItemLayoutInfo settings.
        /// </summary>
        internal void SynchronizeFieldVisibility()
        {
            foreach (var keyValuePair in this._info)
            {
                Visibility visibilityInDesigner;
                Visibility visibilityInInfo;

                visibilityInDesigner = keyValuePair.Key.VisibilityInCellArea;
                visibilityInInfo = keyValuePair.Value.Visibility;

                // SetCurrentValue changes the effective value without discarding a local value or
                // binding set on the property.
                if (visibilityInDesigner != visibilityInInfo)
                    keyValuePair.Key.SetCurrentValue(FieldItem.VisibilityProperty, visibilityInInfo);
            }
        }
        #endregion // SynchronizeFieldVisibility

        #region UpdateFixedLocation
        /// <summary>
        /// Moves top-level fields into a new fixed region. Without fixed-field support it only
        /// restamps the stored location. Otherwise it lifts the moved entries out of the map,
        /// compacts them along the scrolling axis, packs the rest, finds the insertion point for
        /// the target region, opens only as many new rows or columns as nearby free space cannot
        /// supply, and reinserts the entries with the new location. Fields without an entry are
        /// removed from the caller's list.
        /// </summary>
        internal void UpdateFixedLocation(FixedFieldLocation oldLocation, FixedFieldLocation newLocation, IList<FieldItem> fields)
        {
            if (fields.Count == 0)
                return;

            // No need to do work if fixed locations are not supported.
            if (false == this.AreFixedFieldsSupported)
            {
                // Positions are left alone here; fields without an entry are skipped.
                foreach (FieldItem field in fields)
                {
                    ItemLayoutInfo itemInfo;
                    if (this._info.TryGetValue(field, out itemInfo))
                        itemInfo._fixedLocation = newLocation;
                }

                return;
            }

            bool byRow = _fieldLayout.IsHorizontal;

            LayoutInfo.FixedLocationComparer comparer = new LayoutInfo.FixedLocationComparer(byRow);

            // now find the furthest logical column/row value
            int logicalColCount = byRow ? this.GetLogicalColumnCount() : this.GetLogicalRowCount();

            // create a new list for the items being positioned
            List<ItemLayoutInfo> items = new List<ItemLayoutInfo>();

            // Maps each lifted entry back to its field so it can be reinserted under the same key.
            Dictionary<ItemLayoutInfo, FieldItem> dict = new Dictionary<ItemLayoutInfo, FieldItem>();

            int min = 0, max = 0;
            // Walking backwards lets fields without an entry be removed from the caller's list
            // during the loop.
            int lastIndex = fields.Count - 1;
            // now loop through the fields again and remove the ones that are being moved
            // keep track of the rows and cols as well as saving the field being moved
            for (int i = lastIndex; i >= 0; i--)
            {
                FieldItem fld = fields[i];
                ItemLayoutInfo info = this[fld];
                if (info == null)
                {
                    fields.RemoveAt(i);
                    continue;
                }

                // Only process top level fields
                if (fld.ParentFieldGroup != null)
                    continue;

                // save the info
                items.Add(info);
                dict[info] = fld;

                // remove this field from the layout info as well
                this._info.Remove(fld);

                // min and max give the range the lifted entries cover along the scrolling axis;
                // max is exclusive.
                int posMin = byRow ? info.Row : info.Column;
                int posMax = posMin + (byRow ? info.RowSpan : info.ColumnSpan);

                // The first field visited, the last in the list, seeds min and max; later ones
                // widen them.
                if (i == lastIndex)
                {
                    min = posMin;
                    max = posMax;
                }
                else
                {
                    min = Math.Min(min, posMin);
                    max = Math.Max(max, posMax);
                }
            }

            // Nothing to move when every field was nested or had no entry.
            if (items.Count == 0)
                return;

            // sort the infos by positions
            items = items.OrderBy(i => i, comparer).ToList();

            List<bool[]> itemTracker = new List<bool[]>();
            // scopedMaxPos is the extent across the scrolling axis (columns for horizontal
            // layouts, rows otherwise), measured before the entries were lifted, so every slot
            // array covers each cross position.
            int scopedMaxPos = logicalColCount;

            // posDiff is the last offset inside the lifted range; the loop walks from there back
            // to min.
            int posDiff = max - min - 1;

            // For each position a slot array marks which cross positions a lifted entry covers.
            // Occupied positions are pushed to the front of itemTracker, preserving order; an
            // empty position is closed by moving later lifted entries back one. Example: lifted
            // entries at columns 3 and 5, one wide, give min 3 and max 6; column 4 is empty, so
            // the entry at 5 moves to 4 and itemTracker ends with two arrays.
            for (int i = posDiff; i >= 0; i--)
            {
                bool[] slots = new bool[scopedMaxPos];
                bool hasItem = false;


                for (int slotPos = 0; slotPos < scopedMaxPos; slotPos++)
                {
                    for (int k = 0; k < items.Count; k++)
                    {
                        ItemLayoutInfo info = items[k];

                        int col = byRow ? slotPos : i + min;
                        int row = byRow ? i + min : slotPos;

                        if (info.Contains(col, row))
                        {
                            slots[slotPos] = true;
                            hasItem = true;
                            break;
                        }
                    }
                }
                if (hasItem)
                    itemTracker.Insert(0, slots);
                else
                {
                    for (int k = 0; k < items.Count; k++)
                    {
                        ItemLayoutInfo info = items[k];

                        if (byRow == false && info.Column > i + min)
                            info.Column--;
                        else if (byRow && info.Row > i + min)
                            info.Row--;
                    }
                }
            }

            // newSpan is the number of rows or columns the compacted block needs.
            max = itemTracker.Count + min;
            int newSpan = max - min;

            // next pack the layout and get the remaining top level items
            this.PackLayout(!byRow, byRow, null, true);
            // The remaining layout is packed along the scrolling axis only, skipping
            // collapsed-visibility items, before this list is taken; the sort groups it by fixed
            // region.
            List<ItemLayoutInfo> topLevelItems = this.GetTopLevelItems();

            // sort the infos by positions
            topLevelItems = topLevelItems.OrderBy(i => i, comparer).ToList();

            // process each FieldItem
            int n = 0;
            // Near-edge items raise n to their end, scrollable items can only lower it to their
            // start, and p becomes the largest end among near-edge and scrollable items; far-edge
            // items leave both alone.
            int p = 0;
            int itmMax = 0;

            for (int i = 0, count = topLevelItems.Count; i < count; i++)
            {
                ItemLayoutInfo itemInfo = topLevelItems[i];

                if (itemInfo.IsCollapsed)
                    continue;

                // get the position of the field item
                int pos = byRow ? itemInfo.Row : itemInfo.Column;
                int posMax = pos + (byRow ? itemInfo.RowSpan : itemInfo.ColumnSpan);

                // Keep track of the overall max
                itmMax = Math.Max(posMax, itmMax);

                switch (itemInfo._fixedLocation)
                {
                    case FixedFieldLocation.Scrollable:
                        n = Math.Min(n, pos);
                        p = Math.Max(p, posMax);
                        break;
                    case FixedFieldLocation.FixedToNearEdge:
                        n = Math.Max(n, posMax);
                        p = Math.Max(p, posMax);
                        break;
                }
            }

            int shiftAmt = 0;
            bool insertBefore;

            // Insertion point: into near-edge at n, placed before it; into far-edge at p, placed
            // after it; into scrollable at p (before) when leaving the far edge, otherwise at n
            // (after).
            switch (newLocation)
            {
                case FixedFieldLocation.FixedToNearEdge:
                    shiftAmt = n;
                    insertBefore = true;
                    break;
                case FixedFieldLocation.FixedToFarEdge:
                    shiftAmt = p;
                    insertBefore = false;
                    break;
                default:
                    if (oldLocation == FixedFieldLocation.FixedToFarEdge)
                    {
                        shiftAmt = p;
                        insertBefore = true;
                    }
                    else
                    {
                        shiftAmt = n;
                        insertBefore = false;
                    }
                    break;
            }

            // Tries the most reuse first: shift is how many block lines may fall into existing
            // free space beside the insertion point, so only newSpan - shift lines are opened.
            // Inserting before tests the first shift lines from shiftAmt - shift; inserting after
            // tests the last shift lines from shiftAmt. shift 0 tests nothing and succeeds, so the
            // block is always reinserted.
            for (int shift = newSpan; shift >= 0; shift--)
            {
                bool foundFreeScope = true;
                for (int k = 0; k < itemTracker.Count; k++)
                {
                    bool atOldPos = insertBefore ? k < shift : k >= (newSpan - shift);
                    if (!atOldPos)
                        continue;

                    bool[] slots = itemTracker[k];
                    for (int t = 0; t < slots.Length; t++)
                    {
                        if (slots[t])
                        {
                            int val = shiftAmt;

                            if (insertBefore)
                                val += -shift + k;
                            else
                                val += k - (newSpan - shift);

                            int col = byRow ? t : val;
                            int row = byRow ? val : t;

                            // A negative index means the block would run past the start of the
                            // grid, which rejects this shift.
                            if (row < 0 || col < 0)
                            {
                                foundFreeScope = false;
                                break;
                            }

                            // see if there is anything else in that scope
                            foreach (var keyValuePair in this._info)
                            {
                                // Any visible entry covering the target cell blocks this shift;
                                // lifted entries are no longer in the map and cannot block
                                // themselves.
                                ItemLayoutInfo info = keyValuePair.Value;
                                if (info.IsCollapsed)
                                    continue;

                                if (info.Contains(col, row))
                                {
                                    foundFreeScope = false;
                                    break;
                                }
                            }

                            if (false == foundFreeScope)
                                break;
                        }
                    }

                    if (false == foundFreeScope)
                        break;
                }

                if (foundFreeScope)
                {
                    // Example: inserting a one-column block before column 2 (n is 2) with column 1
                    // free: shift 1 passes, colDelta is 0 and the entry lands at column 1 without
                    // moving anything; if column 1 is taken, shift 0 opens one column at 2 and the
                    // entry lands there.
                    int colDelta = newSpan - shift;
                    int colToStartMoving = shiftAmt;

                    // Opens colDelta rows or columns at the insertion point by pushing every entry
                    // starting there; a delta of 0 does nothing.
                    this.ShiftItems(!byRow, colToStartMoving, colDelta);

                    for (int i = 0; i < items.Count; i++)
                    {
                        ItemLayoutInfo info = items[i];

                        int pos = byRow ? info.Row : info.Column;

                        // position col.
                        int col = shiftAmt;

                        if (insertBefore)
                            col += -shift + (pos - min);
                        else
                            col += pos - min;

                        // The cross coordinate is kept; for horizontal layouts the computed value
                        // is a row, so the pair is swapped before assignment.
                        int row = byRow ? info.Column : info.Row;

                        if (byRow)
                        {
                            int colTemp = col;
                            col = row;
                            row = colTemp;
                        }

                        info.Column = col;
                        info.Row = row;

                        info._fixedLocation = newLocation;
                        this._info[dict[info]] = info;
                    }

                    break;
                }
            }

            // Region separation and packing then clear any overlap or gap the move left.
            this.EnsureFixedLocationsDontOverlap();
            this.PackLayout();
        }
        #endregion // UpdateFixedLocation

        #region VerifyTemplateGeneratorLayout
        /// <summary>
        /// If the fields' own positions differ from the map yet contain no overlapping cells and no
        /// overlapping fixed regions, the map simply adopts the fields' fixed locations. Otherwise,
        /// including when positions are unchanged, regions are separated and entries with a changed
        /// location are moved.
        /// </summary>
        internal void VerifyTemplateGeneratorLayout()
        {
            if (HasPositionsChanged())
            {
                // If the fields have any overlapping items then ensure layout
                // will take care of this
                if (false == HasOverlappingItems() && false == HasOverlappingFixedAreas())
                {
                    // Since the position were actually set sync the location with the position
                    foreach (var keyValuePair in this._info)
                        keyValuePair.Value._fixedLocation = keyValuePair.Key.FixedLocation;

                    return;
                }
            }

            // ensure fixed locations first
            this.EnsureFixedLocationsDontOverlap();

            // update positions
            this.EnsureFixedLocationsInSync();
        }
        #endregion //VerifyTemplateGeneratorLayout
        #endregion // Private Methods

        #region Public Methods

        /// <summary>
        /// Adds or replaces; the given instance is stored, not a copy.
        /// </summary>
        public void Add(FieldItem fld, ItemLayoutInfo itemLayoutInfo)
        {
            _info[fld] = itemLayoutInfo;
        }

        public bool ContainsKey(FieldItem fld)
        {
            return _info.ContainsKey(fld);
        }

        /// <summary>
        /// Lazy: evaluated while enumerating, so the map must not change meanwhile. Null selects
        /// top-level items; order is dictionary order.
        /// </summary>
        public IEnumerable<ItemLayoutInfo> GetChildValues(FieldGroup parentGroup)
        {
            foreach (var keyValuePair in this._info)
            {
                if (keyValuePair.Key.ParentFieldGroup == parentGroup)
                    yield return keyValuePair.Value;
            }
        }

        /// <summary>
        /// Falls back from header map to cell map to the unflattened map, so without groups the
        /// plain positions are returned; null when the item has no entry.
        /// </summary>
        public ItemLayoutInfo GetFlattenedFieldInfo(FieldItem fld, bool isHeader)
        {
            // use the appropriate flattened info map
            Dictionary<FieldItem, ItemLayoutInfo> map = isHeader && this._flattenedHeaderInfo != null ? this._flattenedHeaderInfo :
                                                        this._flattenedCellInfo != null ? this._flattenedCellInfo :
                                                        this._info;

            ItemLayoutInfo fieldInfo;
            if (map.TryGetValue(fld, out fieldInfo))
                return fieldInfo;

            return null;
        }

        /// <summary>
        /// Returns or sets the position info for the corresponding FieldItem.
        /// </summary>
        /// <param name="field">The field</param>
        /// <returns>A layout info for it</returns>
        public ItemLayoutInfo this[FieldItem field]
        {
            // Returns null rather than throwing for an unknown field.
            get
            {
                ItemLayoutInfo val;
                if (_info.TryGetValue(field, out val))
                    return val;

                return null;
            }
            // Stores the given instance, replacing any previous entry.
            set
            {
                _info[field] = value;
            }
        }

        public bool TryGetValue(FieldItem key, out ItemLayoutInfo value)
        {
            return _info.TryGetValue(key, out value);
        }

        #endregion // Public Methods

        #endregion // Methods

        #region Private Class LayoutFlattener

        /// <summary>
        /// Turns the nested, group-relative positions into one grid. Each entry becomes a temp node
        /// under a root node; each group node keeps row and column slot lists naming which children
        /// cover each of its rows and columns, plus label slots. Per dimension, spans are
        /// aggregated bottom-up, grown where a slot needs more room, and offsets pushed down from
        /// the root.
        /// </summary>
        private class LayoutFlattener
        {
            #region Private Members

            internal readonly LayoutInfo _layoutInfo;
            /// <summary>
            /// The live unflattened map; it is only read here.
            /// </summary>
            internal readonly Dictionary<FieldItem, ItemLayoutInfo> _unflattenedInfo;

            #endregion // Private Members

            #region Constructor
            public LayoutFlattener(LayoutInfo layoutInfo, Dictionary<FieldItem, ItemLayoutInfo> unflattenedInfo)
            {
                this._layoutInfo = layoutInfo;
                this._unflattenedInfo = unflattenedInfo;
            }

            #endregion // Constructor

            #region FlattenLayoutWithGroups

            /// <summary>
            /// Returns null without groups. header is true for the header pass of separate headers
            /// and for labels in cells, so label cells get room; false for cell-only passes. Nodes
            /// are created for every entry, collapsed ones too, group labels get slots, rows then
            /// columns are flattened, and each position is written into a clone of the original
            /// info.
            /// </summary>
            public Dictionary<FieldItem, ItemLayoutInfo> FlattenLayoutWithGroups(bool header, LabelLocation labelLocation)
            {
                if (false == this._layoutInfo.HasGroups)
                    return null;

                // create a root temp info instance to store the results
                FlattenRootTempInfo rootTempInfo = new FlattenRootTempInfo(header, labelLocation);

                Dictionary<FieldItem, FlattenItemTempInfo> tempInfoMap = new Dictionary<FieldItem, FlattenItemTempInfo>();

                List<List<FlattenGroupTempInfo>> tempGroupInfosByNestingDepth = new List<List<FlattenGroupTempInfo>>();
                List<FlattenGroupTempInfo> tempGroupInfos = new List<FlattenGroupTempInfo>();
                List<FlattenGroupTempInfo> previousSiblingEmptyGroups = new List<FlattenGroupTempInfo>();
                foreach (var keyValuePair in this._unflattenedInfo)
                {
                    FieldItem item = keyValuePair.Key;
                    ItemLayoutInfo info = keyValuePair.Value;

                    FieldPosition position = new FieldPosition(info.Column, info.Row, info.ColumnSpan, info.RowSpan);

                    // clear the list each time through. The items that will be added
                    // are empty sibling groups that precede this item
                    previousSiblingEmptyGroups.Clear();

                    // Create may also build the nearest earlier visible sibling group that has no
                    // node yet; such groups are reported in this list so they join the group lists
                    // though reached indirectly.
                    FlattenItemTempInfo childInfo = FlattenGroupTempInfo.Create(item, position, tempInfoMap, this, rootTempInfo, previousSiblingEmptyGroups);

                    tempInfoMap[item] = childInfo;

                    if (previousSiblingEmptyGroups.Count > 0)
                    {
                        FlattenGroupTempInfo group;
                        for (int i = 0; i < previousSiblingEmptyGroups.Count; i++)
                        {
                            group = previousSiblingEmptyGroups[i];
                            MaintainGroupsByNestingDepth(tempGroupInfosByNestingDepth, tempGroupInfos, group, group);
                        }
                    }

                    FlattenGroupTempInfo itemAsGroup = childInfo as FlattenGroupTempInfo;
                    if (itemAsGroup != null)
                    {
                        MaintainGroupsByNestingDepth(tempGroupInfosByNestingDepth, tempGroupInfos, childInfo, itemAsGroup);
                    }
                }

                // process the group labels
                if (tempGroupInfos.Count > 0)
                {
                    // Label slots are inserted before any dimension is flattened, so slot indexes
                    // and child offsets already account for them.
                    for (int i = 0; i < tempGroupInfos.Count; i++)
                    {
                        FlattenGroupTempInfo tempGroupInfo = tempGroupInfos[i];

                        tempGroupInfo.SlotGroupLabel(_layoutInfo, header, labelLocation);
                    }
                }

                // flatten it out in each dimension
                FlattenLayoutDimension(true, header, tempInfoMap, tempGroupInfosByNestingDepth, rootTempInfo, labelLocation);
                FlattenLayoutDimension(false, header, tempInfoMap, tempGroupInfosByNestingDepth, rootTempInfo, labelLocation);

                // Assign the final position and extents of each item
                var positionMap = new Dictionary<FieldItem, ItemLayoutInfo>();
                // Groups that got a node only from their ActualPosition, having no entry, are left
                // out, as is the root, which has no item.
                foreach (var keyValuePair in tempInfoMap)
                {
                    FieldItem item = keyValuePair.Key;
                    FlattenItemTempInfo tempInfo = keyValuePair.Value;

                    ItemLayoutInfo originalInfo;
                    if (this._unflattenedInfo.TryGetValue(item, out originalInfo))
                    {
                        // create a clone with the position info replaced
                        ItemLayoutInfo info = originalInfo.Clone();

                        // assign the flattened position values
                        info.Column = tempInfo._flattenedPosition.Column;
                        info.ColumnSpan = tempInfo._flattenedPosition.ColumnSpan;
                        info.Row = tempInfo._flattenedPosition.Row;
                        info.RowSpan = tempInfo._flattenedPosition.RowSpan;

                        positionMap[item] = info;
                    }
                }

                return positionMap;
            }

            /// <summary>
            /// Sets expansion factors for every group from the deepest nesting level up, then lets
            /// the root compute the dimension. The label dimension is columns for horizontal
            /// layouts and rows otherwise.
            /// </summary>
            private void FlattenLayoutDimension(
                bool rows,
                bool header,
                Dictionary<FieldItem, FlattenItemTempInfo> tempInfoMap,
                List<List<FlattenGroupTempInfo>> tempGroupInfosByNestingDepth,
                FlattenRootTempInfo rootTempInfo,
                LabelLocation labelLocation)
            {
                // initialize the dimension of each group starting with the deepest ones
                for (int nestingDepth = tempGroupInfosByNestingDepth.Count - 1; nestingDepth >= 0; nestingDepth--)
                {
                    List<FlattenGroupTempInfo> groups = tempGroupInfosByNestingDepth[nestingDepth];
                    for (int sequenceNumber = 0, count = groups.Count; sequenceNumber < count; sequenceNumber++)
                    {
                        FlattenGroupTempInfo group = groups[sequenceNumber];
                        group.InitializeDimension(rows, header, labelLocation);
                    }
                }

                bool byRow = this._layoutInfo.FieldLayout.IsHorizontal;


                // calculate the actual result of the flattening. Start with the root temp info.
                rootTempInfo.Finalize(rows, rows != byRow);
            }

            /// <summary>
            /// Records a group node in the flat list and in the list for its nesting depth,
            /// appending empty depth lists as needed; tempInfo supplies the depth and callers pass
            /// the same node twice.
            /// </summary>
            private static void MaintainGroupsByNestingDepth(List<List<FlattenGroupTempInfo>> tempGroupInfosByNestingDepth, List<FlattenGroupTempInfo> tempGroupInfos, FlattenItemTempInfo tempInfo, FlattenGroupTempInfo groupTempInfo)
            {
                // also keep track of the groups for easier consumption
                tempGroupInfos.Add(groupTempInfo);

                // add a child list item for each depth
                while (tempGroupInfosByNestingDepth.Count <= tempInfo._nestingDepth)
                {
                    tempGroupInfosByNestingDepth.Add(new List<FlattenGroupTempInfo>());
                }

                // finally add this group to the list for its nesting depth
                tempGroupInfosByNestingDepth[tempInfo._nestingDepth].Add(groupTempInfo);
            }

            #endregion // FlattenLayoutWithGroups

            #region Private Classes

            #region FlattenRowColumnSlotInfo Class

            /// <summary>
            /// One row or column index inside a group's grid, listing the child nodes covering it.
            /// A label slot holds no children and counts as exactly one row or column.
            /// </summary>
            private class FlattenRowColumnSlotInfo
            {
                internal readonly bool _isGroupLabelSlot;
                internal readonly List<FlattenItemTempInfo> _itemTempInfos = new List<FlattenItemTempInfo>();

                internal FlattenRowColumnSlotInfo()
                {
                }
                internal FlattenRowColumnSlotInfo(bool isGroupLabelSlot)
                    : this()
                {
                    this._isGroupLabelSlot = isGroupLabelSlot;
                }
            }

            #endregion // FlattenRowColumnSlotInfo Class

            #region FlattenItemTempInfo Class

            /// <summary>
            /// Working state of one entry during flattening: its position in the parent's grid and
            /// the position being built.
            /// </summary>
            private class FlattenItemTempInfo
            {
                #region Constructor

                protected FlattenItemTempInfo(FieldItem item, FieldPosition scopedPosition, FlattenGroupTempInfo parentGroupInfo)
                {
                    this._item = item;
                    this._parentGroupInfo = parentGroupInfo;
                    // Depth -1 marks the root, which has no item.
                    this._nestingDepth = item != null ? item.NestingDepth : -1;
                    this._scopedPosition = scopedPosition;
                    // The flattened position starts as the scoped one and is then moved and
                    // resized.
                    this._flattenedPosition = scopedPosition;

                    // First and last slot indexes in the parent's grid; SlotGroupLabel raises them
                    // by one when a label slot is inserted before them.
                    this._firstColumnSlotInParent = this._scopedPosition.Column;
                    this._firstRowSlotInParent = this._scopedPosition.Row;
                    this._lastColumnSlotInParent = this._scopedPosition.Column + this._scopedPosition.ColumnSpan - 1;
                    this._lastRowSlotInParent = this._scopedPosition.Row + this._scopedPosition.RowSpan - 1;
                }

                /// <summary>
                /// Used for plain fields; groups go through the FlattenGroupTempInfo constructor.
                /// </summary>
                protected static FlattenItemTempInfo Create(FieldItem item, FieldPosition scopedPosition, FlattenGroupTempInfo parentGroupInfo)
                {
                    return new FlattenItemTempInfo(item, scopedPosition, parentGroupInfo);
                }

                #endregion // Constructor

                #region Properties

                /// <summary>
                /// HasCell and HasLabel are set in Create from the label location and the item's
                /// content alignment.
                /// </summary>
                internal bool HasCell { get; set; }

                internal bool HasLabel { get; set; }

                #endregion // Properties

                #region Methods

                #region Internal Methods

                /// <summary>
                /// Changes the span along one dimension by adjustment; the base version ignores
                /// adjustChildren.
                /// </summary>
                internal virtual void AdjustSpan(bool rows, int adjustment, bool adjustChildren)
                {
                    if (rows) _flattenedPosition = _flattenedPosition.WithRowSpanAdjustment(adjustment);
                    else _flattenedPosition = _flattenedPosition.WithColumnSpanAdjustment(adjustment);
                }

                /// <summary>
                /// Moves the node to relativeOffset past its parent's current position, with 0 for
                /// the root, by passing the difference from its current position to OffsetPosition;
                /// a zero difference is skipped.
                /// </summary>
                internal virtual void ApplyAncestorOffsets(bool rows, int relativeOffset, bool isLabelDimension)
                {
                    int parentPosition = this._parentGroupInfo != null ? this._parentGroupInfo.GetPosition(rows) : 0;

                    int offset = parentPosition + relativeOffset - GetPosition(rows);

                    if (offset != 0)
                        this.OffsetPosition(rows, offset);
                }

                internal void ApplyExpansionFactorToOffset(bool rows, int expansionFactor)
                {
                    if (rows)
                        _flattenedPosition = this._scopedPosition.WithRowOffset(_flattenedPosition.Row + this._scopedPosition.Row * expansionFactor);
                    else
                        _flattenedPosition = this._scopedPosition.WithColumnOffset(_flattenedPosition.Column + this._scopedPosition.Column * expansionFactor);
                }

                internal void ApplyExpansionFactorToSpan(bool rows, int expansionFactor)
                {
                    if (rows)
                        this._flattenedPosition = this._flattenedPosition.WithRowSpanAdjustment(this._flattenedPosition.RowSpan * expansionFactor);
                    else
                        this._flattenedPosition = this._flattenedPosition.WithColumnSpanAdjustment(this._flattenedPosition.ColumnSpan * expansionFactor);
                }

                /// <summary>
                /// For a plain item the aggregated span is its current span; groups override this
                /// to sum their slots.
                /// </summary>
                internal virtual int CalculateAggregatedSpan(bool rows, bool isLabelDimension, bool update)
                {
                    return this.GetSpan(rows);
                }
                internal int GetOriginalSpan(bool rows)
                {
                    return rows ? _scopedPosition.RowSpan : _scopedPosition.ColumnSpan;
                }
                /// <summary>
                /// Adds up positions through the parent chain, giving a position in the root grid.
                /// </summary>
                internal int GetOverallPosition(bool rows)
                {
                    int parentPosition = 0;
                    if (null != this._parentGroupInfo)
                    {
                        parentPosition = this._parentGroupInfo.GetOverallPosition(rows);
                    }

                    return parentPosition + this.GetPosition(rows);
                }
                internal int GetPosition(bool rows)
                {
                    return rows ? _flattenedPosition.Row : _flattenedPosition.Column;
                }
                internal int GetSpan(bool rows)
                {
                    return rows ? _flattenedPosition.RowSpan : _flattenedPosition.ColumnSpan;
                }
                /// <summary>
                /// Integer share of the span per original slot: span 6 over an original span of 2
                /// gives 3, span 5 over 2 gives 2.
                /// </summary>
                internal int GetSpanPerSlot(bool rows)
                {
                    return this.GetSpan(rows) / this.GetOriginalSpan(rows);
                }
                internal void OffsetPosition(bool rows, int offset)
                {
                    if (rows)
                        _flattenedPosition = _flattenedPosition.WithRowOffset(offset);
                    else
                        _flattenedPosition = _flattenedPosition.WithColumnOffset(offset);
                }

                internal virtual void OnFinalize(bool rows, bool isLabelDimension, FlattenRootTempInfo rootInfo)
                {
                }

                #endregion // Internal Methods

                #endregion // Methods

                #region Private Members

                internal readonly FieldItem _item;
                internal readonly FlattenGroupTempInfo _parentGroupInfo;
                internal readonly int _nestingDepth;
                internal readonly FieldPosition _scopedPosition;

                /// <summary>
                /// Reassigned from the With... methods' results on every move or resize.
                /// </summary>
                internal FieldPosition _flattenedPosition;
                internal int _firstRowSlotInParent;
                internal int _firstColumnSlotInParent;
                internal int _lastRowSlotInParent;
                internal int _lastColumnSlotInParent;

                #endregion // Private Members
            }
            #endregion // FlattenItemTempInfo Class

            #region FlattenGroupTempInfo Class

            /// <summary>
            /// Node for a FieldGroup or the root: holds child nodes, the slot lists of its own
            /// grid, and the expansion factors set by InitializeDimension.
            /// </summary>
            private class FlattenGroupTempInfo : FlattenItemTempInfo
            {
                #region Constructor

                protected FlattenGroupTempInfo(FieldGroup group, FieldPosition scopedPosition, FlattenGroupTempInfo parentGroupInfo, LayoutInfo layoutInfo)
                    : base(group, scopedPosition, parentGroupInfo)
                {
                    this._group = group;
                }

                /// <summary>
                /// Returns the existing node when the item was processed already. Otherwise it
                /// first ensures the parent group has a node (from its map entry or else its
                /// ActualPosition; top-level items hang off the root), then builds the nearest
                /// earlier visible sibling group with an entry but no node. The new node gets
                /// HasCell and HasLabel from the label location, joins its parent's children and
                /// every parent slot it covers, and is stored in the map.
                /// </summary>
                internal static FlattenItemTempInfo Create(FieldItem item, FieldPosition scopedPosition, Dictionary<FieldItem, FlattenItemTempInfo> map, LayoutFlattener flattener, FlattenRootTempInfo rootTempInfo, List<FlattenGroupTempInfo> previousSiblingEmptyGroups)
                {
                    FlattenItemTempInfo itemInfo;
                    if (map.TryGetValue(item, out itemInfo))
                        return itemInfo;

                    FlattenGroupTempInfo parentGroupInfo = null;

                    if (item.ParentFieldGroup != null)
                    {
                        ItemLayoutInfo parentInfo;

                        if (flattener._unflattenedInfo.TryGetValue(item.ParentFieldGroup, out parentInfo))
                        {
                            parentGroupInfo = Create(item.ParentFieldGroup, new FieldPosition(parentInfo.Column, parentInfo.Row,
                                parentInfo.ColumnSpan, parentInfo.RowSpan), map, flattener, rootTempInfo, previousSiblingEmptyGroups) as FlattenGroupTempInfo;
                        }
                        else
                        {
                            FieldPosition pos = item.ParentFieldGroup.ActualPosition;
                            parentGroupInfo = Create(item.ParentFieldGroup, new FieldPosition(pos.Column, pos.Row, pos.ColumnSpan, pos.RowSpan),
                                map, flattener, rootTempInfo, previousSiblingEmptyGroups) as FlattenGroupTempInfo;
                        }
                    }
                    else
                        parentGroupInfo = rootTempInfo;

                    // make sure a visible sibling group that precedes this item and
                    // has not been processed yet is created first
                    var collection = item.ParentCollection;
                    if (null != collection)
                    {
                        // Walks back through earlier siblings, skipping plain fields, collapsed
                        // groups and groups without an entry, and stops at the first eligible
                        // group, creating it only if it has no node yet.
                        int indexOfItem = item.IndexInParentGroup;

                        while (indexOfItem > 0)
                        {
                            indexOfItem--;
                            FieldGroup siblingGroup = collection[indexOfItem] as FieldGroup;

                            if (null != siblingGroup && siblingGroup.VisibilityResolved != Visibility.Collapsed)
                            {
                                ItemLayoutInfo siblingGroupInfo;

                                if (flattener._unflattenedInfo.TryGetValue(siblingGroup, out siblingGroupInfo))
                                {
                                    if (map.ContainsKey(siblingGroup))
                                        break;

                                    FlattenGroupTempInfo groupInfo = Create(siblingGroup, new FieldPosition(siblingGroupInfo.Column, siblingGroupInfo.Row,
                                        siblingGroupInfo.ColumnSpan, siblingGroupInfo.RowSpan), map, flattener, rootTempInfo, previousSiblingEmptyGroups) as FlattenGroupTempInfo;

                                    previousSiblingEmptyGroups.Add(groupInfo);
                                    break;
                                }
                            }
                        }
                    }

                    FieldGroup asGroup = item as FieldGroup;

                    if (null != asGroup)
                    {
                        itemInfo = new FlattenGroupTempInfo(asGroup, scopedPosition, parentGroupInfo, flattener._layoutInfo);
                    }
                    else
                    {
                        itemInfo = FlattenGroupTempInfo.Create(item, scopedPosition, parentGroupInfo);
                    }

                    CellContentAlignment cca = item.CellContentAlignmentResolved;

                    // InCells: label-only items get only a label, value-only only a cell, others
                    // both. SeparateHeader: cells only in the cell pass and labels only in the
                    // header pass, excluding label-only and value-only respectively. Hidden: no
                    // labels, and cells unless label-only.
                    switch (rootTempInfo._labelLocation)
                    {
                        case LabelLocation.InCells:
                            switch (cca)
                            {
                                case CellContentAlignment.LabelOnly:
                                    itemInfo.HasCell = false;
                                    itemInfo.HasLabel = true;
                                    break;
                                case CellContentAlignment.ValueOnly:
                                    itemInfo.HasCell = true;
                                    itemInfo.HasLabel = false;
                                    break;
                                default:
                                    itemInfo.HasCell = true;
                                    itemInfo.HasLabel = true;
                                    break;
                            }
                            break;
                        case LabelLocation.SeparateHeader:
                            itemInfo.HasCell = false == rootTempInfo._header && cca != CellContentAlignment.LabelOnly;
                            itemInfo.HasLabel = rootTempInfo._header && cca != CellContentAlignment.ValueOnly;
                            break;
                        case LabelLocation.Hidden:
                            itemInfo.HasCell = cca != CellContentAlignment.LabelOnly;
                            itemInfo.HasLabel = false;
                            break;
                    }

                    // a group whose label is collapsed doesn't have a label
                    if (asGroup != null && asGroup.LabelVisibility == Visibility.Collapsed)
                        itemInfo.HasLabel = false;

                    // Slot lists grow as needed, so before label slots are added a parent's slot
                    // count is the furthest row or column any child reaches.
                    parentGroupInfo._chilｄren.Add(itemInfo);

                    InitializeSlots(parentGroupInfo._rowSlots, true, itemInfo._scopedPosition, itemInfo);
                    InitializeSlots(parentGroupInfo._columnSlots, false, itemInfo._scopedPosition, itemInfo);

                    map[item] = itemInfo;
                    return itemInfo;
                }

                #endregion // Constructor

                #region Base class overrides

                /// <summary>
                /// A group can pass the change on to its children proportionally through
                /// AdjustChildSpans.
                /// </summary>
                internal override void AdjustSpan(bool rows, int adjustment, bool adjustChildren)
                {
                    base.AdjustSpan(rows, adjustment, adjustChildren);
                    if (false == adjustChildren)
                        return;

                    this.AdjustChildSpans(rows, adjustment, true);
                }

                /// <summary>
                /// After moving itself, places children: slots are walked in order, a label slot
                /// adds one, other slots advance the running offset by their children's largest
                /// per-slot span (at least 1), and each child is placed at the offset of the first
                /// slot it appears in, then recurses. Spans are aggregated and grown first.
                /// Example: slot 0 holds a child of span 2 over one original slot; a child in slot
                /// 1 is offset 2.
                /// </summary>
                internal override void ApplyAncestorOffsets(bool rows, int relativeOffset, bool isLabelDimension)
                {
                    base.ApplyAncestorOffsets(rows, relativeOffset, isLabelDimension);

                    int childCount = this._chilｄren.Count;
                    if (childCount == 0)
                        return;

                    HashSet<FlattenItemTempInfo> seenInfos = new HashSet<FlattenItemTempInfo>(_chilｄren);
                    Dictionary<FlattenItemTempInfo, int> spanMap = new Dictionary<FlattenItemTempInfo, int>();

                    for (int i = 0; i < childCount; i++)
                    {
                        var childInfo = this._chilｄren[i];
                        spanMap[childInfo] = childInfo.CalculateAggregatedSpan(rows, isLabelDimension, true);
                    }

                    int slotOffset = 0;

                    List<FlattenRowColumnSlotInfo> parentSlots = rows ? this._rowSlots : this._columnSlots;

                    for (int i = 0; i < parentSlots.Count; i++)
                    {
                        FlattenRowColumnSlotInfo slot = parentSlots[i];

                        if (slot._isGroupLabelSlot)
                        {
                            slotOffset++;
                            continue;
                        }

                        int currentMaxSpan = 0;
                        for (int j = 0; j < slot._itemTempInfos.Count; j++)
                        {
                            var childInfo = slot._itemTempInfos[j];

                            var span = spanMap[childInfo];
                            currentMaxSpan = Math.Max(Math.Max(currentMaxSpan, (span / childInfo.GetOriginalSpan(rows))), 1);

                            if (seenInfos.Contains(childInfo))
                            {
                                seenInfos.Remove(childInfo);
                                childInfo.ApplyAncestorOffsets(rows, slotOffset, isLabelDimension);

                                // Stops once every child has been placed.
                                if (seenInfos.Count == 0)
                                    break;
                            }
                        }

                        if (seenInfos.Count == 0)
                            break;

                        slotOffset += currentMaxSpan;
                    }
                }

                /// <summary>
                /// Size along one dimension: one for the label in the label dimension if present,
                /// plus, per non-label slot, the largest child span per original slot; an empty
                /// group counts 1 outside the label dimension. With update the group grows to the
                /// result but never shrinks. Example: slots needing 2 and 1 plus a label give 1 + 2
                /// + 1 = 4.
                /// </summary>
                internal override int CalculateAggregatedSpan(bool rows, bool isLabelDimension, bool update)
                {
                    int span = 0;

                    // if we are the label dimension and we have the label then count
                    // the label cell
                    if (isLabelDimension && this.HasLabel)
                        span++;

                    int childCount = this._chilｄren.Count;
                    if (childCount == 0)
                    {
                        // if this is not the label dimension then this empty group object
                        // should just count 1
                        if (false == isLabelDimension)
                            span++;

                        return span;
                    }

                    Dictionary<FlattenItemTempInfo, int> spanMap = new Dictionary<FlattenItemTempInfo, int>();
                    for (int i = 0; i < childCount; i++)
                    {
                        var childInfo = this._chilｄren[i];
                        // Children are aggregated first, recursively, so nested groups are sized
                        // before their parent.
                        var tspan = childInfo.CalculateAggregatedSpan(rows, isLabelDimension, update);
                        spanMap[childInfo] = tspan;
                    }

                    List<FlattenRowColumnSlotInfo> slots = rows ? this._rowSlots : this._columnSlots;

                    for (int i = 0; i < slots.Count; i++)
                    {
                        FlattenRowColumnSlotInfo slot = slots[i];

                        if (!slot._isGroupLabelSlot)
                        {
                            int currentMaxSpan = 0;

                            for (int j = 0; j < slot._itemTempInfos.Count; j++)
                            {
                                var childInfo = slot._itemTempInfos[j];

                                var tspan = spanMap[childInfo];
                                currentMaxSpan = Math.Max(currentMaxSpan, (tspan / childInfo.GetOriginalSpan(rows)));
                            }

                            span += currentMaxSpan;
                        }
                    }

                    if (update)
                    {
                        int currentSpan = this.GetSpan(rows);

                        if (currentSpan < span)
                        {
                            this.AdjustSpan(rows, span - currentSpan, false);
                        }
                    }

                    return span;
                }

                /// <summary>
                /// Finalises children first, then sets this group's span to what its slots require,
                /// computed without adjusting children. In the header pass a labelled group gets
                /// span 1 in the label dimension and the required span across it; in other passes
                /// the span only grows.
                /// </summary>
                internal override void OnFinalize(bool rows, bool isLabelDimension, FlattenRootTempInfo rootInfo)
                {
                    int childCount = this._chilｄren.Count;
                    for (int i = 0; i < childCount; i++)
                    {
                        FlattenItemTempInfo childInfo = this._chilｄren[i];

                        childInfo.OnFinalize(rows, isLabelDimension, rootInfo);
                    }

                    int currentSpan = rows ? this._flattenedPosition.RowSpan : this._flattenedPosition.ColumnSpan;
                    int requiredSpan = this.CalculateOverallSpanImpl(rows, rootInfo._header, isLabelDimension, false);

                    // adjust our span so that it spans either the header or all of the children
                    if (rootInfo._header)
                    {
                        if (this.HasLabel)
                        {
                            int resultSpan = isLabelDimension ? 1 : requiredSpan;
                            int spanAdjustment = resultSpan - currentSpan;

                            if (0 != spanAdjustment)
                                this._flattenedPosition = rows
                                    ? this._flattenedPosition.WithRowSpanAdjustment(spanAdjustment)
                                    : this._flattenedPosition.WithColumnSpanAdjustment(spanAdjustment);
                        }
                    }
                    else
                    {
                        int spanAdjustment = requiredSpan - currentSpan;
                        if (spanAdjustment > 0)
                        {
                            this._flattenedPosition = rows
                                    ? this._flattenedPosition.WithRowSpanAdjustment(spanAdjustment)
                                    : this._flattenedPosition.WithColumnSpanAdjustment(spanAdjustment);
                        }
                    }
                }

                #endregion // Base class overrides

                #region Private/Internal Methods


                #region AdjustChildSpans

                /// <summary>
                /// Spreads adjustment over the non-label slots: each slot gets its cumulative
                /// proportional share rounded down and the last takes the remainder; children in a
                /// slot move by what earlier slots received and grow by that slot's share. Example:
                /// 5 over two slots gives 2 then 3, and second-slot children also move by 2. A
                /// leading label slot is skipped; with no other slot nothing happens.
                /// </summary>
                private void AdjustChildSpans(bool rows, int adjustment, bool adjustDescendants)
                {
                    // now just distribute it to all columns that are atomic
                    List<FlattenRowColumnSlotInfo> mSlots = rows ? this._rowSlots : this._columnSlots;

                    int slotCount = mSlots.Count;
                    if (slotCount == 0)
                        return;

                    int startCount = mSlots[0]._isGroupLabelSlot ? 1 : 0;
                    int denominator = slotCount - startCount;

                    if (denominator < 1)
                        return;

                    double proportionalChange = (double)adjustment / denominator;
                    int amountChanged = 0;
                    double total = 0;

                    for (int j = startCount; j < slotCount; j++)
                    {
                        total += 1;

                        int change;
                        if (j == slotCount - 1)
                            change = adjustment - amountChanged;
                        else
                            change = (int)(total * proportionalChange) - amountChanged;

                        FlattenRowColumnSlotInfo slot = mSlots[j];
                        for (int i = 0; i < slot._itemTempInfos.Count; i++)
                        {
                            var childInfo = slot._itemTempInfos[i];
                            if (amountChanged > 0)
                            {
                                childInfo.OffsetPosition(rows, amountChanged);
                            }

                            childInfo.AdjustSpan(rows, change, adjustDescendants);
                        }

                        amountChanged += change;
                    }
                }

                #endregion // AdjustChildSpans

                #region CalculateIntegralFactor

                /// <summary>
                /// Smallest multiplier making numerator * i / denominator whole, or 1 if it already
                /// is. Example: 3 slots over a span of 2 gives 1.5, and 2 makes it 3, so 2 is
                /// returned. When the search range is empty, as for 1 and 2, numerator *
                /// denominator is returned, here 2.
                /// </summary>
                private static int CalculateIntegralFactor(int numerator, int denominator)
                {
                    double result = (double)numerator / denominator;

                    if (result == Math.Truncate(result))
                        return 1;

                    int upperBound = numerator * denominator;
                    for (int i = 2; i < upperBound / 2; i++)
                    {
                        result = (double)numerator * i / denominator;
                        if (result == Math.Truncate(result))
                            return i;
                    }

                    return upperBound;
                }
                #endregion // CalculateIntegralFactor

                #region CalculateOverallSpan

                /// <summary>
                /// Grows the span to the computed overall span, aligning child spans per slot; it
                /// never shrinks.
                /// </summary>
                protected void CalculateOverallSpan(bool rows, bool label, bool isLabelDimension)
                {
                    int overall = this.CalculateOverallSpanImpl(rows, label, isLabelDimension, true);

                    int actualSpan = this.GetSpan(rows);

                    if (overall > actualSpan)
                    {
                        this.AdjustSpan(rows, overall - actualSpan, false);
                    }
                }

                /// <summary>
                /// Applies an expansion factor above 1 to this group and to each child's span and
                /// offset, sizes child groups recursively, then sums slots: label slots count one,
                /// others the largest per-slot span of their children. With adjust, except in the
                /// label dimension of a label pass, narrower children are widened to their slot's
                /// widest; only children in the last slot pass growth to their descendants.
                /// </summary>
                private int CalculateOverallSpanImpl(bool rows, bool label, bool isLabelDimension, bool adjust)
                {
                    int overall = 0;
                    List<FlattenRowColumnSlotInfo> mSlots = rows ? this._rowSlots : this._columnSlots;

                    // if this group's rows or columns have been expanded then increase the
                    // dimensions of its children by the expansion factor
                    int expansionFactor = rows ? this._rowExpansionFactor : this._columnExpansionFactor;

                    if (expansionFactor > 1)
                        this.ApplyExpansionFactorToSpan(rows, expansionFactor);

                    foreach (var childInfo in this._chilｄren)
                    {
                        if (expansionFactor > 1)
                        {
                            childInfo.ApplyExpansionFactorToSpan(rows, expansionFactor);
                            childInfo.ApplyExpansionFactorToOffset(rows, expansionFactor);
                        }

                        FlattenGroupTempInfo childAsGroup = childInfo as FlattenGroupTempInfo;
                        if (childAsGroup != null)
                        {
                            childAsGroup.CalculateOverallSpan(rows, label, isLabelDimension);
                        }
                    }

                    int slotCount = mSlots.Count;
                    for (int i = 0; i < slotCount; i++)
                    {
                        FlattenRowColumnSlotInfo slot = mSlots[i];

                        if (slot._isGroupLabelSlot)
                        {
                            overall++;
                            continue;
                        }

                        int currentMax = 0;

                        int itemCount = slot._itemTempInfos.Count;
                        for (int j = 0; j < itemCount; j++)
                        {
                            var childInfo = slot._itemTempInfos[j];

                            int itemSpan = childInfo.GetSpanPerSlot(rows);
                            currentMax = Math.Max(itemSpan, currentMax);
                        }

                        // If we are asked to adjust the spans then do so unless this is the
                        // label dimension of a label pass.
                        if (adjust)
                        {
                            if (!label || !isLabelDimension)
                            {
                                for (int j = 0; j < itemCount; j++)
                                {
                                    FlattenItemTempInfo childInfo = slot._itemTempInfos[j];
                                    int sp = childInfo.GetSpanPerSlot(rows);
                                    int delta = currentMax - sp;
                                    if (delta > 0)
                                    {
                                        // only adjust the descendants when this is the last slot
                                        // (column or row) of the group.
                                        childInfo.AdjustSpan(rows, delta, i == slotCount - 1);
                                    }
                                }
                            }
                        }

                        overall += currentMax;
                    }

                    return overall;
                }
                #endregion // CalculateOverallSpan

                #region InitializeDimension

                /// <summary>
                /// Picks an expansion factor when the group spans more than one row or column and
                /// its slot count is not a whole multiple of that span; otherwise 1. Example: 3
                /// slots over a span of 2 give factor 2.
                /// </summary>
                internal void InitializeDimension(bool rows, bool header, LabelLocation labelLocation)
                {
                    List<FlattenRowColumnSlotInfo> mSlots = rows ? this._rowSlots : this._columnSlots;

                    int numberOfSlots = mSlots.Count;
                    int currentSpan = rows ? this._flattenedPosition.RowSpan : this._flattenedPosition.ColumnSpan;

                    var expansionFactor = currentSpan > 1 ? CalculateIntegralFactor(numberOfSlots, currentSpan) : 1;

                    if (rows)
                        this._rowExpansionFactor = expansionFactor;
                    else
                        this._columnExpansionFactor = expansionFactor;
                }
                #endregion // InitializeDimension

                #region InitializeSlots

                /// <summary>
                /// Adds the node to each slot index from its start through its span, appending
                /// empty slots as needed. Example: start 1, span 2 on an empty list creates slots 0
                /// to 2 and puts the node in 1 and 2.
                /// </summary>
                private static void InitializeSlots(List<FlattenRowColumnSlotInfo> slots, bool rows, FieldPosition position, FlattenItemTempInfo itemTempInfo)
                {
                    int start = rows ? position.Row : position.Column;
                    int span = rows ? position.RowSpan : position.ColumnSpan;

                    for (int i = start; i < start + span; i++)
                    {
                        while (i >= slots.Count)
                        {
                            slots.Add(new FlattenRowColumnSlotInfo());
                        }

                        slots[i]._itemTempInfos.Add(itemTempInfo);
                    }
                }
                #endregion // InitializeSlots

                #region SlotGroupLabel

                /// <summary>
                /// Gives a labelled group its own first slot on the label axis (rows for vertical
                /// layouts, columns for horizontal ones) and moves every child, and its recorded
                /// slot indexes, one step past it; unlabelled groups are unchanged.
                /// </summary>
                internal void SlotGroupLabel(LayoutInfo layoutInfo, bool header, LabelLocation labelLocation)
                {
                    if (false == this.HasLabel)
                        return;

                    bool topToBottom = false == layoutInfo.FieldLayout.IsHorizontal;

                    // generically add a position for the group before all children

                    // the new position will need to reflect either a column position
                    // or a row position depending on the orientation.
                    //
                    List<FlattenRowColumnSlotInfo> rowOrColSlots = topToBottom ? this._rowSlots : this._columnSlots;

                    rowOrColSlots.Insert(0, new FlattenRowColumnSlotInfo(true));

                    foreach (FlattenItemTempInfo finfo in this._chilｄren)
                    {
                        finfo.OffsetPosition(topToBottom, 1);

                        if (topToBottom)
                        {
                            finfo._firstRowSlotInParent++;
                            finfo._lastRowSlotInParent++;
                        }
                        else
                        {
                            finfo._firstColumnSlotInParent++;
                            finfo._lastColumnSlotInParent++;
                        }
                    }
                }

                #endregion // SlotGroupLabel

                #region SynchronizeSiblingSpans

                /// <summary>
                /// Aligns children bottom-up: child groups first, then each child's aggregated span
                /// is refreshed. Slot start positions are computed from the children's spans, each
                /// child grows to reach the start of the slot after its last one, and the group's
                /// own span is reconciled.
                /// </summary>
                internal void SynchronizeSiblingSpans(bool rows, bool isLabelDimension, FlattenRootTempInfo rootInfo)
                {
                    int childInfoCount = this._chilｄren.Count;

                    for (int i = 0; i < childInfoCount; i++)
                    {
                        var childInfo = this._chilｄren[i];

                        FlattenGroupTempInfo childAsGroupTempInfo = childInfo as FlattenGroupTempInfo;

                        if (childAsGroupTempInfo != null)
                        {
                            childAsGroupTempInfo.SynchronizeSiblingSpans(rows, isLabelDimension, rootInfo);
                        }

                        childInfo.CalculateAggregatedSpan(rows, isLabelDimension, true);
                    }

                    List<FlattenRowColumnSlotInfo> slots = rows ? this._rowSlots : this._columnSlots;

                    int[] slotPositions = new int[slots.Count];

                    int position = 0;
                    for (int i = 0; i < slots.Count; i++)
                    {
                        slotPositions[i] = position;

                        FlattenRowColumnSlotInfo currentSlotInfo = slots[i];

                        if (currentSlotInfo._isGroupLabelSlot)
                        {
                            position++;
                            continue;
                        }

                        int maxSpanOfSlot = 0;
                        for (int j = 0; j < currentSlotInfo._itemTempInfos.Count; j++)
                        {
                            var childInfo = currentSlotInfo._itemTempInfos[j];

                            int firstSlotItemInParent = rows ? childInfo._firstRowSlotInParent : childInfo._firstColumnSlotInParent;
                            int lastSlotItemInParent = rows ? childInfo._lastRowSlotInParent : childInfo._lastColumnSlotInParent;
                            // A child spanning several slots contributes an even share to each,
                            // with the remainder in its last slot. Example: span 5 over 2 slots
                            // gives 2 then 3.
                            int parentSlotCount = lastSlotItemInParent + 1 - firstSlotItemInParent;

                            int span = childInfo.GetSpan(rows);
                            int amountPerParentSlot = span / parentSlotCount;

                            if (lastSlotItemInParent == i && parentSlotCount > 1)
                            {
                                // if we're the last member of the groups in that slot and there's more than one
                                // we must steal back the remainder to ensure that we allocated by the entire span
                                amountPerParentSlot = span - (amountPerParentSlot * (parentSlotCount - 1));
                            }


                            maxSpanOfSlot = Math.Max(maxSpanOfSlot, amountPerParentSlot);
                        }

                        position += maxSpanOfSlot;
                    }

                    for (int i = 0; i < childInfoCount; i++)
                    {
                        var childInfo = this._chilｄren[i];

                        int firstSlotItemInParent = rows ? childInfo._firstRowSlotInParent : childInfo._firstColumnSlotInParent;
                        int lastSlotItemInParent = rows ? childInfo._lastRowSlotInParent : childInfo._lastColumnSlotInParent;
                        int toFollowingOffset = slotPositions[firstSlotItemInParent];
                        for (; lastSlotItemInParent < slots.Count - 1; lastSlotItemInParent++)
                        {

                            int nextOffset = slotPositions[lastSlotItemInParent + 1];

                            if (nextOffset != lastSlotItemInParent)
                                break;
                        }

                        // The room a child should fill runs from its first slot's start to the
                        // start of the following slot, or to the total at the end; a shortfall is
                        // added to its span and passed down to its children.
                        if (lastSlotItemInParent < slots.Count - 1)
                            toFollowingOffset = slotPositions[lastSlotItemInParent + 1] - toFollowingOffset;
                        else
                            toFollowingOffset = position - toFollowingOffset;

                        int currentSpan = childInfo.GetSpan(rows);

                        int remainderAmount = toFollowingOffset - currentSpan;

                        if (remainderAmount > 0)
                            childInfo.AdjustSpan(rows, remainderAmount, true);
                    }

                    // If the slots need more than the group spans, the group grows without
                    // touching children; if the group is larger, the surplus is spread over its
                    // children.
                    int mSpan = GetSpan(rows);
                    if (mSpan < position)
                    {
                        this.AdjustSpan(rows, position - mSpan, false);
                    }
                    else if (mSpan > position)
                    {
                        this.AdjustChildSpans(rows, mSpan - position, true);
                    }
                }
                #endregion // SynchronizeSiblingSpans

                #endregion // Private/Internal Methods

                #region Private Members


                internal readonly FieldGroup _group;
                internal readonly List<FlattenItemTempInfo> _chilｄren = new List<FlattenItemTempInfo>();
                internal readonly List<FlattenRowColumnSlotInfo> _rowSlots = new List<FlattenRowColumnSlotInfo>();
                internal readonly List<FlattenRowColumnSlotInfo> _columnSlots = new List<FlattenRowColumnSlotInfo>();

                /// <summary>
                /// Set per dimension by InitializeDimension; 1 means no expansion.
                /// </summary>
                internal int _rowExpansionFactor = 1;
                internal int _columnExpansionFactor = 1;

                #endregion // Private Members
            }
            #endregion // FlattenGroupTempInfo Class

            #region FlattenRootTempInfo Class

            // this flattened layout info class represents the root object in the flattened
            // layout info. We will have a root temp info for
            // the label area as well as the cell area
            private class FlattenRootTempInfo : FlattenGroupTempInfo
            {
                /// <summary>
                /// True for the header pass and for labels in cells; read by Create and OnFinalize.
                /// </summary>
                internal readonly bool _header;
                internal readonly LabelLocation _labelLocation;

                /// <summary>
                /// The root has no item, sits at column 0, row 0 with span 1, and carries the pass
                /// settings used by Create.
                /// </summary>
                public FlattenRootTempInfo(bool header, LabelLocation labelLocation)
                    : base(null, new FieldPosition(0, 0, 1, 1), null, null)
                {
                    this._header = header;
                    this._labelLocation = labelLocation;
                }

                /// <summary>
                /// Computes one dimension for the whole tree: sizes the root from its slots, walks
                /// the root's slots pushing each top-level child on its first visit so it starts no
                /// earlier than the running position, finalises children, synchronises sibling
                /// spans, and places all descendants through ApplyAncestorOffsets from the root.
                /// </summary>
                internal void Finalize(bool rows, bool isLabelDimension)
                {
                    this.CalculateOverallSpan(rows, _header, isLabelDimension);

                    List<FlattenRowColumnSlotInfo> mSlots = rows ? this._rowSlots : this._columnSlots;

                    int slotCount = mSlots.Count;
                    int farthestPosition = 0;

                    HashSet<FlattenItemTempInfo> visitedInfos = new HashSet<FlattenItemTempInfo>(this._chilｄren);

                    // compute the positions of the children by walking the slots
                    for (int i = 0; i < slotCount; i++)
                    {
                        FlattenRowColumnSlotInfo slot = mSlots[i];
                        int maxPosition = 0;

                        for (int j = 0, count = slot._itemTempInfos.Count; j < count; j++)
                        {
                            FlattenItemTempInfo val = slot._itemTempInfos[j];

                            int slotSpan = val.GetSpanPerSlot(rows);
                            maxPosition = Math.Max(farthestPosition + slotSpan, maxPosition);

                            if (visitedInfos.Contains(val))
                            {
                                visitedInfos.Remove(val);

                                // as we process infos propagate the offsets so that we know the
                                // spans are based on proper positions
                                int position = val.GetPosition(rows);

                                // Only moves forward; a child already past the running position
                                // stays where it is.
                                if (farthestPosition > position)
                                {
                                    val.OffsetPosition(rows, farthestPosition - position);
                                }
                            }
                        }

                        if (visitedInfos.Count == 0)
                            break;

                        farthestPosition += maxPosition;
                    }

                    // now go through the children to calculate all of the children's spans, and update
                    // the dimenstions if needed
                    foreach (var child in this._chilｄren)
                    {
                        child.OnFinalize(rows, isLabelDimension, this);
                    }

                    // now after all the items in this dimension have been initialized, 
                    // synchronize their spans so that their positions are accurate
                    // relative to the others
                    this.SynchronizeSiblingSpans(rows, isLabelDimension, this);
                    this.ApplyAncestorOffsets(rows, 0, isLabelDimension);
                }
            }
            #endregion // FlattenRootTempInfo Class

            #endregion //Private Classes
        }

        #endregion // Private Class LayoutFlattener

        #region Private Class CollapsedItemsPositionManager

        /// <summary>
        /// Moves collapsed siblings of a dragged field so they stay near the visible neighbours
        /// they sat beside, pairing each item of the drag field's group in the layout's current
        /// layout info with its entry in the new layout.
        /// </summary>
        internal class CollapsedItemsPositionManager
        {
            #region Member Vars

            /// <summary>
            /// One pair per item of the dragged field's parent group.
            /// </summary>
            private List<ItemInfo> _items = new List<ItemInfo>();
            private ItemInfo _dragItemInfo;
            private bool _onlyVisibilityChanged;
            private LayoutInfo _newLayoutInfo;
            /// <summary>
            /// True for top-to-bottom auto arrangement: then a column bounds a run of items and
            /// rows are adjusted; otherwise a row bounds the run and columns are adjusted.
            /// </summary>
            private bool _verticalLayout;

            #endregion // Member Vars

            #region Constructor
            /// <summary>
            /// Original positions come from the field layout's current layout info. Items missing
            /// from the new layout are added there as collapsed clones of their original entry.
            /// dragField must not be null when both layout infos exist; when either is missing
            /// nothing is paired.
            /// </summary>
            internal CollapsedItemsPositionManager(LayoutInfo newLayoutInfo, FieldItem dragField, bool onlyVisibilityChanged)
            {
                var fl = newLayoutInfo != null ? newLayoutInfo._fieldLayout : null;
                var oldLI = fl != null ? fl.GetFieldLayoutInfo(true, false) : null;

                this._onlyVisibilityChanged = onlyVisibilityChanged;
                this._newLayoutInfo = newLayoutInfo;
                this._verticalLayout = newLayoutInfo != null && newLayoutInfo._fieldLayout.AutoArrangeCellsResolved == AutoArrangeCells.TopToBottom;

                if (newLayoutInfo != null && oldLI != null)
                {
                    foreach (var keyValPair in oldLI._info)
                    {
                        FieldItem fld = keyValPair.Key;

                        if (fld.ParentFieldGroup != dragField.ParentFieldGroup)
                            continue;

                        ItemLayoutInfo origItemInfo = keyValPair.Value;
                        ItemLayoutInfo newItemInfo = newLayoutInfo[fld];

                        if (newItemInfo == null)
                        {
                            newItemInfo = origItemInfo.Clone();
                            newItemInfo.IsCollapsed = true;
                            newLayoutInfo[fld] = newItemInfo;
                        }

                        ItemInfo itemInfo = new ItemInfo(origItemInfo, newItemInfo, fld);
                        this._items.Add(itemInfo);

                        if (fld == dragField)
                            this._dragItemInfo = itemInfo;
                    }
                }
            }

            #endregion // Constructor

            #region Methods

            #region Private Methods

            #region GetItemPrevNext

            /// <summary>
            /// Steps backward or forward from index through the sorted list and returns the first
            /// item that was visible originally and is not the dragged one, staying within the same
            /// original row (column for vertical layouts); -1 if the run ends first.
            /// </summary>
            private int GetItemPrevNext(List<ItemInfo> list, int index, bool prev)
            {
                int count = list.Count;
                bool verticalLayout = this._verticalLayout;
                ItemInfo itemInfo = list[index];

                int delta = prev ? -1 : 1;
                index += delta;

                while (index >= 0 && index < count)
                {
                    ItemInfo ii = list[index];

                    // if we cross the group boundary then break out
                    if (verticalLayout ? ii._origItemInfo.Column != itemInfo._origItemInfo.Column : ii._origItemInfo.Row != itemInfo._origItemInfo.Row)
                        break;

                    if (ii._origItemInfo.IsCollapsed == false && ii != this._dragItemInfo)
                        return index;

                    index += delta;
                }

                return -1;
            }

            #endregion // GetItemPrevNext
            #endregion // Private Methods

            #region Internal methods

            #region OffsetCollapsedItems
            /// <summary>
            /// Acts only when the dragged field was found, and changes positions only when
            /// onlyVisibilityChanged was true. A collapsed item still at its original place either
            /// follows the dragged item or copies a neighbour's move. A second pass moves items on
            /// a row or column vacated in the first pass.
            /// </summary>
            internal void OffsetCollapsedItems()
            {
                if (this._dragItemInfo != null)
                {
                    // The list is sorted in place by a stable merge sort: column then row for
                    // vertical layouts, row then column otherwise, with the field's compare index
                    // as the last tiebreak.
                    List<ItemInfo> list = this._items;

                    // We need a stable sort so that we end up with the same ordering.
                    //
                    Synetors.CoreUtilities.SortMergeGeneric(list, Synetors.CoreUtilities.CreateComparer<ItemInfo>((x, y) =>
                        {
                            int result;
                            if (this._verticalLayout)
                            {
                                result = x._origItemInfo.Column.CompareTo(y._origItemInfo.Column);

                                if (result == 0)
                                    result = x._origItemInfo.Row.CompareTo(y._origItemInfo.Row);
                            }
                            else
                            {
                                result = x._origItemInfo.Row.CompareTo(y._origItemInfo.Row);

                                if (result == 0)
                                    result = x._origItemInfo.Column.CompareTo(y._origItemInfo.Column);
                            }

                            if (result == 0)
                                result = x._field.IndexForCompare.CompareTo(y._field.IndexForCompare);

                            return result;
                        }));

                    // Position in the sorted order, used to see whether the drag item lies between
                    // an item's visible neighbours.
                    int indexOfDragItem = list.IndexOf(this._dragItemInfo);

                    // Maps an original column (row for vertical layouts) to where a collapsed item
                    // on it was moved, so the second pass can move others on the same line.
                    Dictionary<int, int> collapsedColRowMap = new Dictionary<int, int>();

                    for (int i = 0, count = list.Count; i < count; i++)
                    {
                        ItemInfo itemInfo = list[i];

                        if (itemInfo == this._dragItemInfo || itemInfo._origItemInfo.IsCollapsed == false)
                            continue;

                        // skip items whose position has already been changed
                        if (false == ItemLayoutInfo.AreEqual(itemInfo._origItemInfo, itemInfo._newItemInfo))
                            continue;

                        bool setPosition = false;

                        int prev = this.GetItemPrevNext(list, i, true);
                        int next = this.GetItemPrevNext(list, i, false);

                        ItemInfo prevfii = prev >= 0 ? list[prev] : null;
                        ItemInfo nextfii = next >= 0 ? list[next] : null;

                        if (this._onlyVisibilityChanged)
                        {
                            // An item that shared the drag item's original cell, with the drag
                            // item between its visible neighbours, goes right after the dragged
                            // item if later in the order, or onto the drag item's new start
                            // otherwise. Example: the drag item now ending at ColumnRight 5 puts a
                            // later item at column 6.
                            if (ItemLayoutInfo.HasSamePosition(this._dragItemInfo._origItemInfo, itemInfo._origItemInfo))
                            {
                                if ((prev < 0 || indexOfDragItem >= prev) &&
                                    (next < 0 || indexOfDragItem <= next))
                                {
                                    if (this._verticalLayout)
                                    {
                                        int row = i > indexOfDragItem
                                            ? this._dragItemInfo._newItemInfo.RowBottom + 1
                                            : this._dragItemInfo._newItemInfo.Row;

                                        // make sure we don't go below 0
                                        var maxPosition = Math.Max(0, row);

                                        // We keep track of any collapsed rows so that we can update any items below it as well
                                        if (false == collapsedColRowMap.ContainsKey(itemInfo._newItemInfo.Row))
                                            collapsedColRowMap.Add(itemInfo._newItemInfo.Row, maxPosition);

                                        itemInfo._newItemInfo.Row = maxPosition;
                                    }
                                    else
                                    {
                                        int col = i > indexOfDragItem
                                            ? this._dragItemInfo._newItemInfo.ColumnRight + 1
                                            : this._dragItemInfo._newItemInfo.Column;

                                        // make sure we don't go below 0
                                        var maxPosition = Math.Max(0, col);

                                        // We keep track of any collapsed columns so that we can update any items to the right as well
                                        if (false == collapsedColRowMap.ContainsKey(itemInfo._newItemInfo.Column))
                                            collapsedColRowMap.Add(itemInfo._newItemInfo.Column, maxPosition);

                                        itemInfo._newItemInfo.Column = maxPosition;
                                    }
                                    setPosition = true;
                                }
                            }

                            if (setPosition == false)
                            {
                                int col = 0;
                                int row = 0;


                                // Otherwise the item copies the move of a neighbour sharing its
                                // original cell; failing that, the previous neighbour's move when
                                // both moved alike and their distance did not shrink; failing
                                // that, the nearer neighbour's move along the run, only if it did
                                // not move across it. The delta is subtracted, clamped at 0.
                                // Example: a neighbour moved from column 3 to 1 has DeltaColumn 2,
                                // so column 4 becomes 2.
                                if (prevfii != null && ItemLayoutInfo.HasSamePosition(itemInfo._origItemInfo, prevfii._origItemInfo))
                                {
                                    col = prevfii.DeltaColumn;
                                    row = prevfii.DeltaRow;
                                }
                                else if (nextfii != null && ItemLayoutInfo.HasSamePosition(itemInfo._origItemInfo, nextfii._origItemInfo))
                                {
                                    col = nextfii.DeltaColumn;
                                    row = nextfii.DeltaRow;
                                }
                                else
                                {
                                    bool usePrevDelta = false;

                                    if (prevfii != null && nextfii != null &&
                                            prevfii.DeltaRow == nextfii.DeltaRow && prevfii.DeltaColumn == nextfii.DeltaColumn)
                                    {
                                        if (this._verticalLayout
                                                            ? Math.Abs(prevfii._origItemInfo.Row - nextfii._origItemInfo.Row) <= Math.Abs(prevfii._newItemInfo.Row - nextfii._newItemInfo.Row)
                                                            : Math.Abs(prevfii._origItemInfo.Column - nextfii._origItemInfo.Column) <= Math.Abs(prevfii._newItemInfo.Column - nextfii._newItemInfo.Column))
                                        {
                                            col = prevfii.DeltaColumn;
                                            row = prevfii.DeltaRow;
                                            usePrevDelta = true;
                                        }
                                    }

                                    if (false == usePrevDelta)
                                    {
                                        ItemInfo info = nextfii != null ? nextfii : prevfii;

                                        // find out which one (prev or next) is closer so that
                                        // the order of the items is maintained
                                        if (prevfii != null && nextfii != null)
                                        {
                                            if (this._verticalLayout
                                                    ? Math.Abs(itemInfo._origItemInfo.Row - prevfii._origItemInfo.Row) < Math.Abs(nextfii._origItemInfo.Row - itemInfo._origItemInfo.Row)
                                                    : Math.Abs(itemInfo._origItemInfo.Column - prevfii._origItemInfo.Column) < Math.Abs(nextfii._origItemInfo.Column - itemInfo._origItemInfo.Column))
                                                info = prevfii;
                                        }

                                        if (this._verticalLayout)
                                        {
                                            if (info != null && info.DeltaColumn == itemInfo.DeltaColumn)
                                                row = info.DeltaRow;
                                        }
                                        else
                                        {
                                            if (info != null && info.DeltaRow == itemInfo.DeltaRow)
                                                col = info.DeltaColumn;
                                        }
                                    }
                                }

                                itemInfo._newItemInfo.Column = Math.Max(0, itemInfo._origItemInfo.Column - col);
                                itemInfo._newItemInfo.Row = Math.Max(0, itemInfo._origItemInfo.Row - row);
                            }
                        }
                    }

                    // if we collapsed any cols or rows then we need to make sure any items below are updated as well
                    if (collapsedColRowMap.Count > 0)
                    {
                        // Items still at their original place whose line was vacated in the first
                        // pass move to the same new position, again only when the drag item lies
                        // between their neighbours.
                        for (int i = 0, count = list.Count; i < count; i++)
                        {
                            ItemInfo itemInfo = list[i];

                            if (itemInfo == this._dragItemInfo || itemInfo._origItemInfo.IsCollapsed == false)
                                continue;

                            // skip items whose position has already been changed
                            if (false == ItemLayoutInfo.AreEqual(itemInfo._origItemInfo, itemInfo._newItemInfo))
                                continue;

                            int prev = this.GetItemPrevNext(list, i, true);
                            int next = this.GetItemPrevNext(list, i, false);

                            if (this._onlyVisibilityChanged)
                            {
                                if ((prev < 0 || indexOfDragItem >= prev) &&
                                    (next < 0 || indexOfDragItem <= next))
                                {
                                    if (this._verticalLayout)
                                    {
                                        int oldRow;
                                        if (collapsedColRowMap.TryGetValue(itemInfo._newItemInfo.Row, out oldRow))
                                            itemInfo._newItemInfo.Row = oldRow;
                                    }
                                    else
                                    {
                                        int oldCol;
                                        if (collapsedColRowMap.TryGetValue(itemInfo._newItemInfo.Column, out oldCol))
                                            itemInfo._newItemInfo.Column = oldCol;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            #endregion // OffsetCollapsedItems

            #endregion // Internal methods

            #endregion // Methods

            #region Private Class ItemInfo

            /// <summary>
            /// Pairs an item's original and new entries; deltas are original minus new, so a move
            /// left or up gives a positive delta.
            /// </summary>
            private class ItemInfo
            {
                internal ItemInfo(ItemLayoutInfo origItemInfo, ItemLayoutInfo newItemInfo, FieldItem fld)
                {
                    this._origItemInfo = origItemInfo;
                    this._newItemInfo = newItemInfo;
                    this._field = fld;
                }

                #region Methods

                #region Internal methods
                internal bool HasPositionChanged
                {
                    get { return ItemLayoutInfo.HasSamePosition(this._origItemInfo, this._newItemInfo) == false; }
                }
                internal int DeltaColumn
                {
                    get { return this._origItemInfo.Column - this._newItemInfo.Column; }
                }
                internal int DeltaRow
                {
                    get { return this._origItemInfo.Row - this._newItemInfo.Row; }
                }
                #endregion // Internal methods

                #endregion // Methods

                #region Member Variables
                internal ItemLayoutInfo _origItemInfo;
                internal ItemLayoutInfo _newItemInfo;
                internal FieldItem _field;

                #endregion // Member Variables
            }

            #endregion // Private Class ItemInfo
        }

        #endregion // Private Class CollapsedItemsPositionManager

        #region Private Class OriginComparer

        /// <summary>
        /// Orders infos by row (rowWise) or column. On equal origins with positionChanged set, the
        /// drag item comes first and other ties go by span, smaller first; otherwise ties compare
        /// equal, which stable sorts leave in input order.
        /// </summary>
        internal class OriginComparer : IComparer<ItemLayoutInfo>, IComparer
        {
            #region Private Members

            private bool _rowWise;
            private ItemLayoutInfo _dragItem;
            private bool _positionChanged;


            #endregion // Private Members

            #region Constructor
            public OriginComparer(bool rowWise, ItemLayoutInfo dragItem, bool positionChanged)
            {
                this._rowWise = rowWise;
                this._dragItem = dragItem;
                this._positionChanged = positionChanged;
            }
            #endregion // Constructor

            #region IComparer Members

            /// <summary>
            /// Casts for non-generic callers; an argument of another type throws
            /// InvalidCastException.
            /// </summary>
            public int Compare(object x, object y)
            {
                return this.Compare((ItemLayoutInfo)x, (ItemLayoutInfo)y);
            }

            public int Compare(ItemLayoutInfo xx, ItemLayoutInfo yy)
            {
                int val = this._rowWise ? xx.Row.CompareTo(yy.Row) : xx.Column.CompareTo(yy.Column);

                // compare the spans only if row and col values are same and the position is changed
                if (0 == val && this._positionChanged && xx != yy)
                {
                    if (xx == this._dragItem)
                        val = -1;
                    else if (yy == this._dragItem)
                        val = 1;
                    else
                        val = this._rowWise ? xx.RowSpan.CompareTo(yy.RowSpan) : xx.ColumnSpan.CompareTo(yy.ColumnSpan);
                }

                return val;
            }
            #endregion
        }
        #endregion // Private Class OriginComparer

        #region Private Class FixedLocationComparer

        /// <summary>
        /// Groups infos by fixed location through GridUtilities.Compare, then orders by row (byRow)
        /// or column, then by span.
        /// </summary>
        private class FixedLocationComparer : IComparer<ItemLayoutInfo>
        {
            #region Member Vars

            private bool _byRow;

            #endregion // Member Vars

            #region Constructor

            internal FixedLocationComparer(bool byRow)
            {
                this._byRow = byRow;
            }

            #endregion // Constructor

            #region IComparer Members

            int IComparer<ItemLayoutInfo>.Compare(ItemLayoutInfo x, ItemLayoutInfo y)
            {
                int compareValue = GridUtilities.Compare(x._fixedLocation, y._fixedLocation);

                // then compare the row/column and the span
                if (0 == compareValue)
                {
                    compareValue = this._byRow ? x.Row.CompareTo(y.Row) : x.Column.CompareTo(y.Column);
                    if (0 == compareValue)
                        compareValue = this._byRow ? x.RowSpan.CompareTo(y.RowSpan) : x.ColumnSpan.CompareTo(y.ColumnSpan);
                }

                return compareValue;
            }

            #endregion // IComparer Members
        }

        #endregion // FixedLocationComparer

        #region Private Class ExplicitSetPositionTimeStampComparer

        /// <summary>
        /// Newest explicit position first: the comparison is negated so larger time stamps sort
        /// earlier.
        /// </summary>
        private class ExplicitSetPositionTimeStampComparer : IComparer<ItemLayoutInfo>
        {
            int IComparer<ItemLayoutInfo>.Compare(ItemLayoutInfo x, ItemLayoutInfo y)
            {
                // reverse the sort order so that the most recent stamps come first
                return -x._explicitSetPositionTimeStamp.CompareTo(y._explicitSetPositionTimeStamp);
            }
        }
        #endregion // ExplicitSetPositionTimeStampComparer
    }
}
