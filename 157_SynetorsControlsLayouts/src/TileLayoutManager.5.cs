/*
 * Keeps the tile layout manager's item state in step with its grid-bag layout managers. Snapshots
 * record each item's row, column, target rect and preferred size, and VerifyMaximizeState later
 * shifts a recorded rect when the item's maximized state has changed. User resizing goes through
 * ItemResizeHelper into a grid-bag resizer. The sizes it returns become per-tile SizeOverride
 * values via UpdatePreferredSizeOverride, which dirties each item's preferred-size cache for the
 * next layout pass. Collection resets reconcile _itemsInOriginalOrder, the sparse array and
 * _itemInfoMap, then purge items whose index is negative. The ILayoutContainer members supply
 * bounds for each layout context and store the rects the managers compute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Layouts.Primitives;
using System.Collections.Specialized;
using Synetors.Controls.Layouts.Services;

namespace Synetors.Controls.Layouts
{	
	internal partial class TileLayoutManager : ILayoutContainer
	{
        // building list of items preserving the relative sizing at the time the function is called
        class ItemRowColumnSizeInfo
        {
            #region Members

            ItemTileInfo _info;
            int _row;
            int _column;
            Rect _targetRect;
            Size _preferredSize;
            /// <summary>
            /// Captured from the item at construction, so a later difference from
            /// ItemTileInfo.IsMaximized shows that the maximized state changed after the snapshot.
            /// </summary>
            bool _wasMaximized;
            #endregion Members

            #region Constructor

            internal ItemRowColumnSizeInfo(ItemTileInfo info, int row, int column, Rect targetRect, Size preferredSize)
            {
                _info = info;
                _row = row;
                _column = column;
                _targetRect = targetRect;
                _preferredSize = preferredSize;
                _wasMaximized = info.IsMaximized;
            }

            #endregion Constructor

            #region Properties

            internal int Column
            {
                get { return _column; }
            }

            internal ItemTileInfo Info
            {
                get { return _info; }
            }

            internal int Row
            {
                get { return _row; }
            }

            internal Size PreferredSize
            {
                get { return _preferredSize; }
            }

            internal Rect TargetRect
            {
                get { return _targetRect; }
            }

            internal bool WasMaximized
            {
                get { return _wasMaximized; }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Returns the zero vector when the maximized state is unchanged. Otherwise it moves
            /// the stored rect by the difference between the two offsets and records the new state,
            /// so a second call with the same state returns zero. Example: offset (10,20) and
            /// offsetForMaxmizedTiles (50,20) on a tile that was maximized but no longer is give
            /// change (40,0), so the rect's X grows by 40. The reverse transition gives (-40,0).
            /// </summary>
            internal Vector VerifyMaximizeState(Vector offset, Vector offsetForMaxmizedTiles)
            {
                bool isMaximized = _info.IsMaximized;
                if (_wasMaximized != isMaximized)
                {
                    Vector change;
                    if (_wasMaximized)
                        change = offsetForMaxmizedTiles - offset;
                    else
                        change = offset - offsetForMaxmizedTiles;

                    _targetRect.X += change.X;
                    _targetRect.Y += change.Y;

                    _wasMaximized = isMaximized;
                    return change;
                }
                return new Vector();
            }

            #endregion Methods
        }

        #region Methods

        /// <summary>
        /// In maximized mode, maximized-area items are recorded before minimized-area items. In
        /// normal mode the fixed orders read the single normal manager. The variable orders walk
        /// each row or column section of the overall manager instead.
        /// </summary>
        private List<ItemRowColumnSizeInfo> GetItemRowColumnSnapshot()
        {            
            List<ItemRowColumnSizeInfo> itemInfo = new List<ItemRowColumnSizeInfo>();
            if (_isInMaximizedMode)
            {
                GetItemRowColumnSnapshotHelper(itemInfo, GridBagLayoutMaximized.LayoutItems, null, null);
                GetItemRowColumnSnapshotHelper(itemInfo, GridBagLayoutMinimized.LayoutItems, null, null);
            }
            else
            {
                switch (_tileLayoutOrder)
                {
                    case TileLayoutOrder.Vertical:
                    case TileLayoutOrder.Horizontal:
                    default:
                        GetItemRowColumnSnapshotHelper(itemInfo, GridBagLayoutNormal.LayoutItems, null, null);
                        break;
                    case TileLayoutOrder.VerticalVariable:
                    case TileLayoutOrder.HorizontalVariable:
                        {
                            LayoutItemsCollection items = GridBagLayoutNormalModeOverall.LayoutItems;
                            int count = items.Count;
                            int? row = null;
                            int? column = null;

                            // VerticalVariable forces each child's column to its section's index
                            // and keeps the child's own row. HorizontalVariable does the reverse.
                            // The unforced axis stays null, so the helper falls back to the item's
                            // constraint.
                            bool shouldVaryColumn = _tileLayoutOrder == TileLayoutOrder.VerticalVariable;

                            for (int i = 0; i < count; i++)
                            {
                                TileRowColumnLayoutItem layoutItem = items[i] as TileRowColumnLayoutItem;
                                // The walk ends at the first entry that is not a row/column
                                // section, so later entries are not recorded.
                                if (layoutItem == null)
                                    break;

                                if (shouldVaryColumn)
                                    column = i;
                                else
                                    row = i;

                                GetItemRowColumnSnapshotHelper(itemInfo, layoutItem.GridBagManager.LayoutItems, row, column);
                            }
                            break;
                        }                        
                }
            }

            return itemInfo;
        }

        /// <summary>
        /// Appends one snapshot per layout item. An explicit row or column, when given, replaces
        /// the value from the item's grid-bag constraint.
        /// </summary>
        private void GetItemRowColumnSnapshotHelper(List<ItemRowColumnSizeInfo> list, 
            LayoutItemsCollection layoutItems, int? explicitRow, int? explicitColumn)
        {
            int count = layoutItems.Count;
            for (int i = 0; i < count; i++)
            {
                LayoutItem li = (LayoutItem)layoutItems[i];
                // Stops at the first null entry; items after it are not added to the list.
                if (li == null)
                    return;

                IGridBagConstraint constraint = li;
                list.Add(new ItemRowColumnSizeInfo(li.ItemInfo,
                    explicitRow.HasValue ? explicitRow.Value : constraint.Row,
                    explicitColumn.HasValue ? explicitColumn.Value : constraint.Column,
                    li.TargetRect,
                    li.PreferredSizeCache));
            }
        }

        /// <summary>
        /// When no element state has been captured, the state is treated as Normal. In that case
        /// the tile's own property value is used. For other states the grid-bag constraint is
        /// computed from the layout arrangement rather than from the tile.
        /// </summary>
        private object GetRowColumnProperty(XamTile tile, DependencyProperty property)
        {
            // this value is updated every layout pass in which the row/column constraints are accessed
            GetItemConstraints(tile);

            TileState state;
            if (_lastElementState.HasValue)
                state = _lastElementState.Value;
            else
                state = TileState.Normal;

            // Only Maximized takes the maximized layout order. Every other non-Normal state falls
            // through and uses whether the maximized area sits left or right.
            bool useMaximizedTileLayoutOrder = false;
            switch (state)
            {
                case TileState.Normal:
                    return tile.GetValue(property);
                case TileState.Maximized:
                    useMaximizedTileLayoutOrder = true;
                    break;
            }

            bool areRowsMaximized = IsMaximizedAreaLeftOrRight;

            switch (DependencyPropertyUtilities.GetName(property))
            {
                case "Column":
                    // Example: a maximized tile with SingleColumn order gets Column 0 and
                    // ColumnSpan 1. Any other order gets Column -1 and ColumnSpan 0. A
                    // non-maximized tile gets Column 0 and ColumnSpan 1 only when the maximized
                    // area is left or right.
                    if (useMaximizedTileLayoutOrder)
                    {
                        if (_maximizedTileLayoutOrder != MaximizedTileLayoutOrder.SingleColumn)
                            return -1;
                        else
                            return 0;
                    }
                    else
                    {
                        if (areRowsMaximized)
                            return 0;
                        else
                            return -1;
                    }
                case "ColumnSpan":
                    if (useMaximizedTileLayoutOrder)
                    {
                        if (_maximizedTileLayoutOrder != MaximizedTileLayoutOrder.SingleColumn)
                            return 0;
                        else
                            return 1;
                    }
                    else
                    {
                        if (areRowsMaximized)
                            return 1;
                        else
                            return 0;
                    }
                case "ColumnWeight":
                    return 0f;
                case "Row":
                    // Mirrors the column case on the row axis. SingleRow gives Row 0 and RowSpan
                    // 1. A non-maximized tile gets Row 0 and RowSpan 1 only when the maximized
                    // area is not left or right.
                    if (useMaximizedTileLayoutOrder)
                    {
                        if (_maximizedTileLayoutOrder != MaximizedTileLayoutOrder.SingleRow)
                            return -1;
                        else
                            return 0;
                    }
                    else
                    {
                        if (areRowsMaximized)
                            return -1;
                        else
                            return 0;
                    }
                case "RowSpan":
                    if (useMaximizedTileLayoutOrder)
                    {
                        if (_maximizedTileLayoutOrder != MaximizedTileLayoutOrder.SingleRow)
                            return 0;
                        else
                            return 1;
                    }
                    else
                    {
                        if (areRowsMaximized)
                            return 0;
                        else
                            return 1;
                    }
                case "RowWeight":
                    if (areRowsMaximized && state == TileState.MinimizedExpanded)
                    {
                        // minimized tile areas should be on the left or right if
                        // the row is maximized so return 1f to make that happen
                        return 1f;
                    }
                    else
                    {
                        return 0f;
                    }
                // Property names not listed above produce null.
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns the row or column slot that the manager computed for the item, or -1 when the
        /// manager has no dimensions recorded for it.
        /// </summary>
        private int GetRowColumnSlot(bool isColumn, ILayoutItem li, GridBagLayoutManager gbm)
        {
            GridBagLayoutItemDimensionsCollection layoutItemDimsCol = gbm.GetLayoutItemDimensions(this, gbm);
            GridBagLayoutItemDimensions gbld = layoutItemDimsCol[li];
            if (gbld != null)
            {
                if (isColumn)
                    return gbld.Column;
                else
                    return gbld.Row;
            }
            return -1;
        }

        /// <summary>
        /// Linear search of the maximized-mode overall manager; returns null when no area item
        /// matches.
        /// </summary>
        private TileAreaLayoutItem GetTileAreaLayoutItem(TileArea area)
        {
            GridBagLayoutManager gbl = GridBagLayoutMaximizedModeOverall;
            int count = gbl.LayoutItems.Count;
            for (int i = 0; i < count; i++)
            {
                TileAreaLayoutItem taLayoutItem = gbl.LayoutItems[i] as TileAreaLayoutItem;
                if (taLayoutItem != null && taLayoutItem.Area == area)
                    return taLayoutItem;
            }

            return null;
        }

        /// <summary>
        /// Replays OnItemAdded for every current item. The reset paths use it to rebuild state from
        /// scratch.
        /// </summary>
        private void InitializeAllItems()
        {
            foreach (var item in Items)
            {
                OnItemAdded(item);
            }
        }

        /// <summary>
        /// Returns false when the item has no layout item or no containing resizer. Otherwise it
        /// returns true when at least one size was produced and applied.
        /// </summary>
        private bool ItemResizeHelper(ItemTileInfo itemInfo, double deltaX, double deltaY)
        {
            LayoutItem li = GetLayoutItem(itemInfo.Item);
            if (li == null)
                return false;

            if (!_isInMaximizedMode)
            {
                if (_tileLayoutOrder == TileLayoutOrder.Horizontal ||
                    _tileLayoutOrder == TileLayoutOrder.Vertical)
                {
                    // In cells mode, just apply resizing to the tile by determining its size and then adding / subtracting 
                    // how much the gridbagresizer said the item (column/row) should change by. We'll find the size of the tile
                    // individually when the tile area is arranged again and apply that size to the tile when it is recalculating
                    // the constraint values
                    ItemTileInfo info = li.ItemInfo;
                    if (info != null)
                    {
                        // Example: a 100-wide tile dragged by deltaX -150 gives max(1, -50) = 1.
                        // UpdatePreferredSizeOverride then stores 0.5 as the width override.
                        Size newSize = new Size(li.TargetRect.Width, li.TargetRect.Height);
                        newSize.Width = Math.Max(1, newSize.Width + deltaX);
                        newSize.Height = Math.Max(1, newSize.Height + deltaY);

                        UpdatePreferredSizeOverride(newSize, deltaX, deltaY, li, info);
                        return true;
                    }
                    return false;
                }
            }

            ILayoutItem correctResizerItem;
            GridBagLayoutManager resizer = GetContainingGridBagLayoutManager(li, out correctResizerItem);

            if (resizer == null)
                return false;

            // The notification is attributed to the section item that holds the tile when there is
            // one, otherwise to the resizer itself.
            object resizeNotificationOriginator = correctResizerItem ?? (object)resizer;

            // These flags are saved so that the explicit-layout branch can switch them off for a
            // single ResizeItem call and restore them afterwards.
            bool resizerExpandToFitWidth = resizer.ExpandToFitWidth;
            bool resizerExpandToFitHeight = resizer.ExpandToFitHeight;
            bool? resizerShrinkToFitWidth = resizer.ShrinkToFitWidth;
            bool? resizerShrinkToFitHeight = resizer.ShrinkToFitHeight;
            bool resizerHorizontalContentAlignmentStretch = (resizer.HorizontalContentAlignment == HorizontalAlignment.Stretch);
            bool resizerVerticalContentAlignmentStretch = (resizer.VerticalContentAlignment == VerticalAlignment.Stretch);

            ExplicitRowColumnLayoutItem explicitRowColumnItem = correctResizerItem as ExplicitRowColumnLayoutItem;
            // With explicit rows and columns, fitting and stretching are disabled on the
            // synchronized axis. The resizer therefore changes only the dragged section instead of
            // redistributing space among siblings.
            if (explicitRowColumnItem != null)
            {
                double newItemWidth = 0;
                double newItemHeight = 0;

                if (_explicitTileSizeBehavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileWidthsAcrossRows)
                {
                    resizerHorizontalContentAlignmentStretch = false;
                    resizer.ExpandToFitWidth = false;
                    resizer.ShrinkToFitWidth = false;

                    // Only whether this value is nonzero matters downstream: it selects which axis
                    // of the siblings' size overrides is reset to their current target size.
                    newItemWidth = deltaX;
                }
                else
                {
                    resizerVerticalContentAlignmentStretch = false;
                    resizer.ExpandToFitHeight = false;
                    resizer.ShrinkToFitHeight = false;

                    newItemHeight = deltaY;                    
                }

                SetPreferredSizeOverrideToTargetSize(newItemWidth, newItemHeight, explicitRowColumnItem);
            }

            Dictionary<ILayoutItem, Size> sizes = resizer.ResizeItem(this, resizeNotificationOriginator, li, deltaX, deltaY,
                    resizerHorizontalContentAlignmentStretch, resizerVerticalContentAlignmentStretch);

            // Restored right after the resize, so the temporary settings never outlive this call.
            resizer.ExpandToFitWidth = resizerExpandToFitWidth;
            resizer.ExpandToFitHeight = resizerExpandToFitHeight;
            resizer.ShrinkToFitWidth = resizerShrinkToFitWidth;
            resizer.ShrinkToFitHeight = resizerShrinkToFitHeight;

            int updateCount = sizes.Count;
            foreach (var kvp in sizes)
            {
                LayoutItem layoutItem = kvp.Key as LayoutItem;
                if (layoutItem != null)
                {
                    ItemTileInfo info = layoutItem.ItemInfo;
                    if (info != null)
                    {
                        double actualDeltaX = deltaX;
                        double actualDeltaY = deltaY;

                        // In variable orders, siblings only take the delta along the section's own
                        // axis. HorizontalVariable drops the vertical delta and VerticalVariable
                        // drops the horizontal one for every item except the dragged one.
                        if (layoutItem != li)
                        {
                            // there's no padding in between the items so we only want to change the layoutitem we're
                            // resizing for this resizer since changes in its siblings will also be changes in ours.
                            if (_tileLayoutOrder == TileLayoutOrder.HorizontalVariable)
                                actualDeltaY = 0;
                            else if (_tileLayoutOrder == TileLayoutOrder.VerticalVariable)
                                actualDeltaX = 0;                            
                        }

                        UpdatePreferredSizeOverride(kvp.Value, actualDeltaX, actualDeltaY, layoutItem, info);
                    }
                }
            }

            if (explicitRowColumnItem != null)
            {
                // the size of each of the child sections was updated above from user resizing.
                // now we need to update the others that were in a different column
                // and all the children need to update their sizing info.
                bool needToResizeOtherRows = false;
                // Other sections need resizing only when the synchronized axis actually moved and
                // the section's manager stretches content along that axis.
                if (_explicitTileSizeBehavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileWidthsAcrossRows)
                    needToResizeOtherRows = deltaX != 0 && explicitRowColumnItem.GridBagManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;
                else
                    needToResizeOtherRows = deltaY != 0 && explicitRowColumnItem.GridBagManager.VerticalContentAlignment == VerticalAlignment.Stretch;

                if (needToResizeOtherRows)
                {
                    double newItemWidth = 0;
                    double newItemHeight = 0;

                    if (_explicitTileSizeBehavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileWidthsAcrossRows)
                        newItemWidth = deltaX;
                    else
                        newItemHeight = deltaY;

                    // The overall normal-mode manager lays out the sections themselves, so
                    // resizing the dragged section there yields new sizes for its sibling
                    // sections.
                    GridBagLayoutManager otherResizer = GridBagLayoutNormalModeOverall;

                    Dictionary<ILayoutItem, Size> otherSizes = otherResizer.ResizeItem(this, otherResizer, explicitRowColumnItem, newItemWidth, newItemHeight,
                        resizer.HorizontalContentAlignment == HorizontalAlignment.Stretch,
                        resizer.VerticalContentAlignment == VerticalAlignment.Stretch);

                    foreach (var nextItemKVP in otherSizes)
                    {
                        ExplicitRowColumnLayoutItem nextItem = nextItemKVP.Key as ExplicitRowColumnLayoutItem;
                        
                        // The dragged section is skipped because its children were already updated
                        // above.
                        if (nextItem == null || nextItem == explicitRowColumnItem)
                            continue;

                        Rect tempRect = nextItem.Rect;
                        nextItem.Rect = new Rect(tempRect.Left, tempRect.Top, nextItemKVP.Value.Width, nextItemKVP.Value.Height);

                        SetPreferredSizeOverrideToTargetSize(newItemWidth, newItemHeight, nextItem);

                        // Each changed section has its layout invalidated and its min, max and
                        // preferred sizes recomputed, so the next pass uses the new rect.
                        nextItem.GridBagManager.InvalidateLayout();
                        nextItem.CalculateminMaxPreffered();
                    }

                    // The dragged section's children get their preferred-size caches dirtied
                    // before its own layout is invalidated and its sizes recomputed.
                    foreach (ILayoutItem li2 in explicitRowColumnItem.GridBagManager.LayoutItems)
                    {
                        LayoutItem layoutItem = li2 as LayoutItem;
                        if (layoutItem != null)
                        {
                            layoutItem.DirtyPreferredSizeCache();                        
                        }
                    }

                    explicitRowColumnItem.GridBagManager.InvalidateLayout();
                    explicitRowColumnItem.CalculateminMaxPreffered();
                }
            }

            return updateCount > 0;
        }

        private void OnItemsCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnItemsChanged(e);
        }

        /// <summary>
        /// For each item of the computed dimensions: a tile item receives its dimensions, is queued
        /// for arrange, is recorded as in view and has the generation cache updated. A row/column
        /// section instead refreshes its generated elements. Every item is then added to the target
        /// manager.
        /// </summary>
        private void ProcessDimensionsCollection(GridBagLayoutManager gbl, TileAreaPanel.GenerationCache genCache, GridBagLayoutItemDimensionsCollection dimsCollection)
        {
            foreach (ILayoutItem item in dimsCollection)
            {
                LayoutItem li = item as LayoutItem;
                if (li != null)
                {
                    li.SetDimensions(dimsCollection[li]);

                    AddItemToBeArranged(li);

                    _itemsInView.Add(li.ItemInfo);

                    UpdateGenCacheOnItemAdded(genCache, li);

                    // A maximized tile with a container gets ZIndex 1000, so it draws above tiles
                    // with a lower ZIndex.
                    if (li.ItemInfo.IsMaximized && li.Container != null)
                        li.Container.SetValue(Panel.ZIndexProperty, 1000);

                }
                else
                {
                    TileRowColumnLayoutItem taLayoutItem = item as TileRowColumnLayoutItem;
                    if (taLayoutItem != null)
                    {
                        // update the TileRowColumnLayoutItem's elements for generating new items
                        taLayoutItem.ProcessGeneratedElements(genCache);
                    }
                }

                gbl.LayoutItems.Add(item, item);
            }
        }

        /// <summary>
        /// Every exit path, including the early returns, runs the finally block. Items whose info
        /// index is negative are therefore always purged from the maps after a reset.
        /// </summary>
        private void ProcessResetNotification()
        {
            this.OwningManager.VerifyMaximizedItems();
            try
            {

                if (_itemsInOriginalOrder == null)
                {
                    InitializeAllItems();
                    return;
                }

                // find out which items have been removed
                IList newList = this.Items;

                int newCount = newList.Count;
                int oldCount = _itemsInOriginalOrder.Count;

                #region Verify SparseArray is good

                // A sparse array whose count differs from the old item count cannot be trusted. It
                // is cleared, sized to the new count, and all items are re-added.
                if (_sparseArray.Count != oldCount)
                {
                    _sparseArray.Clear();
                    _sparseArray.Expand(newCount);
                    _itemsInOriginalOrder = null;
                    InitializeAllItems();
                    return;
                }

                bool isSparseArrayGood = true;

                int notNullItems = 0;
                // Scans from the end and stops at the first non-null original entry that lies
                // beyond the new list or differs from the item now at its index.
                for (int i = oldCount - 1; i >= 0; i--)
                {
                    object origItem = _itemsInOriginalOrder[i];

                    if (origItem != null)
                    {
                        notNullItems++;

                        if (i >= newCount || origItem != newList[i])
                        {
                            isSparseArrayGood = false;
                            break;
                        }
                    }
                }

                #endregion Verify SparseArray is good

                if (notNullItems == 0 ||
                    !isSparseArrayGood)
                {
                    // The sparse array is useless because there have been
                    // too many changes. For example the source collection
                    // had its indexer manipulated and we got multiple add/
                    // remove notifications. For that scenario we lose table
                    // info. In another scenario the WPF layout support 
                    // changed the indexers for the items. In the end we need
                    // to reset.
                    //
                    _itemsInOriginalOrder = null;
                    _sparseArray.Clear();

                    InitializeAllItems();
                    return;
                }

                // Example: old order [A, B, null] and new list [A, B] pass the check above. The
                // single trailing slot is then trimmed from _itemsInOriginalOrder, and the sparse
                // array is cut back to two entries if it holds more.
                if (newCount < oldCount)
                {
                    for (int i = newCount; i < oldCount; i++)
                    {
                        object item = _itemsInOriginalOrder[i];

                        if (null != item)
                        {
                            ItemTileInfo iti = GetItemInfo(item, false, -1);

                            if (iti != null)
                                _sparseArray.Remove(iti);
                        }
                    }

                    _itemsInOriginalOrder.RemoveRange(newCount, oldCount - newCount);

                    int newScrollCount = _sparseArray.Count;

                    // The sparse array can still exceed the new count after per-item removals, so
                    // its tail is trimmed to match.
                    if (newScrollCount > newCount)
                        _sparseArray.RemoveRange(newCount, newScrollCount - newCount);
                }
                else if (newCount > oldCount)
                {
                    // expand the sparse array cache
                    this.ExpandCachedItemArrays(newCount);
                }
            }
            finally
            {
                // We need to notify that items were removed here if there are items that don't
                // have reference counters on them. This works off of the _itemInfoMap which is
                // why we do it here instead of earlier
                List<object> itemsToBeRemoved = new List<object>();
                foreach (KeyValuePair<object, ItemTileInfo> kvp in _itemInfoMap)
                {
                    if (kvp.Value.Index < 0)
                    {
                        itemsToBeRemoved.Add(kvp.Key);
                    }
                }

                for (int i = 0, count = itemsToBeRemoved.Count; i < count; ++i)
                {
                    RemoveItemFromMaps(itemsToBeRemoved[i], true);
                    this.OnItemRemoved(itemsToBeRemoved[i]);
                }

                // Once no item info remains, every recycled container held for this panel is
                // released.
                if (_itemInfoMap.Count == 0)
                    RecyclingManager.Manager.ReleaseAll(_panel);
            }
        }

        /// <summary>
        /// Drops a different layout item that still claims this item's container from the arrange
        /// list and releases it, so that one container is not arranged for two items.
        /// </summary>
        private void RemoveDuplicateContainerRefs(LayoutItem layoutItem)
        {
            DependencyObject container = layoutItem.Container;

            if (null == container)
                return;

            TileAreaPanel.GenerationCache genCache = _genCache;

            if (null != genCache)
            {
                LayoutItem match;

                // With a generation cache, the previous-arrange cache maps each container to its
                // last layout item. A different match is released only if it is still queued, and
                // the container entry is always removed.
                if (genCache._previousItemsToBeArrangedTempCache.TryGetValue(container, out match) &&
                    match != layoutItem)
                {
                    if (_itemsToBeArranged.Contains(match))
                    {
                        _itemsToBeArranged.Remove(match);
                        match.RecyclingRelease(false);
                    }
                    genCache._previousItemsToBeArrangedTempCache.Remove(container);
                }
            }
            else
            {
                // this list shouldn't be that big if it is normally in recycle mode.
                foreach (LayoutItem li in _itemsToBeArranged)
                {
                    // ignore ourselves since we are part of the tile and they may be siblings
                    if (li != layoutItem && li.Container == container)
                    {
                        // Stops at the first match, so at most one other layout item is released
                        // per call.
                        _itemsToBeArranged.Remove(li);
                        li.RecyclingRelease(false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the item's info from _itemInfoMap and the sparse array, then removes its layout
        /// item. Passing dispose forwards to RemoveLayoutItem.
        /// </summary>
        private void RemoveItemFromMaps(object item, bool dispose)
        {
            // Remove from container generator.
            ItemTileInfo info;
            _itemInfoMap.TryGetValue(item, out info);

            if (_itemInfoMap.Remove(item))
            {
                // Remove from sparse array.
                _sparseArray.Remove(info);
            }
            else if (_sparseArray.Count > 0)
            {
                // When the item had no info entry, the sparse array still loses its last slot, so
                // its count shrinks by one along with the item.
                _sparseArray.RemoveAt(_sparseArray.Count - 1);
            }

            // Remove from UI cache.
            if (_layoutItemMap.ContainsKey(item))
            {
                LayoutItem li = _layoutItemMap[item];
                RemoveLayoutItem(li, dispose);
            }
        }

        /// <summary>
        /// The list is the removed range starting at startIndex. Each entry is removed from the
        /// maps and reported through OnItemRemoved.
        /// </summary>
        private void RemoveRangeHelper(int startIndex, IList list)
        {
            int count = list.Count;

            // Only the first entry is tested. A null there means the range is re-read from
            // _itemsInOriginalOrder.
            if (count > 0 && null == list[0])
            {
                // When we are removing a range that contains items that don't yet have
                // the correct slot, we can fix it up by first copying the items into a new
                // list and then removing the item from the underlying list. Otherwise we'll
                // lose the ability to find these items because we didn't get the correct item.
                // We wait until now to do this since it's rare and we'd prefer to not incur the
                // perf hit of populating a temp list until we need to.
                List<object> newList = new List<object>(count);
                for (int i = 0; i < count; i++)
                {
                    // we can't remove them from the source list yet because we're still accessing
                    // out by startIndex
                    newList.Add(_itemsInOriginalOrder[startIndex + i]);
                }

                list = newList;
            }

            // Must follow the copy above, because the copy reads _itemsInOriginalOrder at
            // startIndex + i, and those indexes shift once the range is removed.
            _itemsInOriginalOrder.RemoveRange(startIndex, count);

            for (int i = 0; i < count; i++)
            {
                object item = list[i];
                RemoveItemFromMaps(item, true);
                this.OnItemRemoved(item);
            }
        }

        /// <summary>
        /// Does nothing when both values are zero. Otherwise every child tile gets its size
        /// override reset to its current target rect on each axis whose value is nonzero, while the
        /// other axis keeps its existing override.
        /// </summary>
        private static void SetPreferredSizeOverrideToTargetSize(double deltaX, double deltaY, ExplicitRowColumnLayoutItem siblingSection)
        {
            // resizer sends us the new width for every item, however, in this scenario when we are resizing 
            // columns, we only want to set the size of the items
            // whose row is that of the sibling we resized and set the rest to the current size so that when we re-layout the items only
            // the target item changed width.
            if (deltaX == 0 && deltaY == 0)
                return;

            foreach (ILayoutItem currentItem in siblingSection.GridBagManager.LayoutItems)
            {
                LayoutItem li = currentItem as LayoutItem;
                if (li != null)
                {
                    ItemTileInfo info = li.ItemInfo;

                    if (info != null)
                    {
                        Rect itemRect = li.TargetRect;
                        Size newSize = new Size(itemRect.Width, li.TargetRect.Height);

                        UpdatePreferredSizeOverride(newSize, deltaX, deltaY, li, info);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the pending flag and records the current scroll position and logical offset as
        /// the last ones.
        /// </summary>
        private void SynchLastScrollPosition()
        {
            _isSynchLastScrollPosOperationPending = false;
            _lastScrollPosition = _scrollPosition;
            _lastScrollLogicalOffset = _scrollLogicalOffset;
        }

        /// <summary>
        /// A container already in the previous-arrange cache is being reused, so removing it there
        /// marks it as still in use. Otherwise the layout item is recorded as newly arranged.
        /// </summary>
        private static void UpdateGenCacheOnItemAdded(TileAreaPanel.GenerationCache genCache, LayoutItem li)
        {
            // Clear dependencies: container is not recycled
            if (genCache._previousItemsToBeArrangedTempCache.ContainsKey(li.Container))
            {
                genCache._previousItemsToBeArrangedTempCache.Remove(li.Container);
            }
            else
            {
                genCache._newItemsToBeArrangedTempCache.Add(li);
            }
        }

        /// <summary>
        /// Example: target 120x80, deltaX 5, deltaY 0 and an existing override of 100x60 give
        /// 119.5x60. Without an existing override the result is 119.5x0. The 0.5 subtraction is
        /// floored at zero.
        /// </summary>
        private static void UpdatePreferredSizeOverride(Size targetSize, double deltaX, double deltaY, LayoutItem li, ItemTileInfo liInfo)
        {
            Size? sizeOverride = liInfo.SizeOverride;

            Size newSizeOverride = new Size();

            if (deltaX != 0)
                newSizeOverride.Width = Math.Max(targetSize.Width - .5, 0);

            else if (sizeOverride.HasValue)
                newSizeOverride.Width = sizeOverride.Value.Width;

            if (deltaY != 0)
                newSizeOverride.Height = Math.Max(targetSize.Height - .5, 0);
            else if (sizeOverride.HasValue)
                newSizeOverride.Height = sizeOverride.Value.Height;

            liInfo.SizeOverride = newSizeOverride;

            // The item's cached preferred size is dirtied so the next measure picks up the new
            // override.
            li.DirtyPreferredSizeCache();
        }

        private bool UpdateScrollingInfo(GridBagLayoutManager gbl, Size preferredSize, bool isScrollingTilesVertically, bool checkIfScrolledTooFar)
        {
            _scrollTilesVertically = false;
            _scrollTilesHorizontally = false;

            bool minimalScrolling;
            bool stretchItems;
            // Maximized mode always stretches items and scrolls minimally only when all minimized
            // tiles are shown. Normal mode stretches when all tiles are shown, and also scrolls
            // minimally under explicit row/column placement.
            if (this.IsInMaximizedMode)
            {
                stretchItems = true;
                minimalScrolling = this.OwningManager.MaximizedModeSettingsSafe.ShowAllMinimizedTiles;
            }
            else
            {
                stretchItems = this.OwningManager.NormalModeSettingsSafe.ShowAllTiles;
                minimalScrolling = stretchItems ||
                    _tileLayoutOrder == TileLayoutOrder.UseExplicitRowColumnOnTile;
            }

            if (!minimalScrolling)
            {
                // The two flags are complements here, so at most one axis scrolls by tile and at
                // most one CalculateTileScrollExtents call sets rearrange.
                _scrollTilesHorizontally = !isScrollingTilesVertically;
                _scrollTilesVertically = isScrollingTilesVertically;
            }
            else
            {
                // With minimal scrolling, the last arranged item is taken to be the last scroll
                // slot. For example, a ScrollCount of 12 gives 11.
                _scrollPositionOfLastArrangedItem = _sparseArray.ScrollCount - 1;
            }


            Size sizeOfContent;
            // Stretched layouts measure content at the manager's minimum size; otherwise the
            // passed preferred size is used.
            if (stretchItems)
            {
                sizeOfContent = gbl.CalculateMinimumSize(this, gbl);
            }
            else
            {
                sizeOfContent = preferredSize;
            }


            Size vpEx = new Size(1d, 1d);
            Size contentEx = new Size();
            Size taPanelSize = _panel.TileAreaSize;

            bool rearrange = false;

            if (_scrollTilesHorizontally)
            {
                rearrange = CalculateTileScrollExtents(checkIfScrolledTooFar, ref contentEx, ref vpEx);
            }
            else
            {
                // Pixel scrolling on this axis uses a small change of 10 and a large change of one
                // viewport less 10, at least 10. Example: a width of 300 with content 500 gives
                // large change 290 and maximum offset 200.
                _scrollSmallChange.X = 10;
                _scrollLargeChange.X = Math.Max(taPanelSize.Width - 10, 10);

                contentEx.Width = sizeOfContent.Width;
                vpEx.Width = taPanelSize.Width;

                _scrollMaxOffset.X = Math.Max(contentEx.Width - vpEx.Width, 0);
            }

            if (_scrollTilesVertically)
            {
                rearrange = CalculateTileScrollExtents(checkIfScrolledTooFar, ref contentEx, ref vpEx);
            }
            else
            {
                _scrollSmallChange.Y = 10;
                _scrollLargeChange.Y = Math.Max(taPanelSize.Height - 10, 10);

                contentEx.Height = sizeOfContent.Height;
                vpEx.Height = taPanelSize.Height;

                _scrollMaxOffset.Y = Math.Max(contentEx.Height - vpEx.Height, 0);
            }

            // Scroll data is pushed when tile scrolling asked for a rearrange or when no
            // over-scroll check was requested. Axes with nothing to scroll collapse to 1x1
            // extents, and the tile-scrolling axis takes the logical offset.
            if (rearrange || !checkIfScrolledTooFar)
            {
                TileAreaPanel.ScrollData scrollData = _panel.ScrollDataInfo;

                if (_scrollMaxOffset.X == 0)
                {
                    vpEx.Width = 1;
                    contentEx.Width = 1;
                }

                if (_scrollMaxOffset.Y == 0)
                {
                    vpEx.Height = 1;
                    contentEx.Height = 1;
                }

                if (_scrollTilesVertically)
                {
                    scrollData._offset.Y = _scrollLogicalOffset;
                }
                else if (_scrollTilesHorizontally)
                {
                    scrollData._offset.X = _scrollLogicalOffset;
                }

                scrollData.VerifyScrollData(vpEx, contentEx);
            }

            return rearrange;
        }

        /// <summary>
        /// Fills a negative index from the item's position in Items. It returns false when the item
        /// is not found there, since IndexOf gives -1.
        /// </summary>
        private bool VerifyItemSlot(object item, ref int originalItemIndex)
        {
            // the index may not have been initialized yet. this should be before we resize the sparse
            // array if it hasn't yet
            if (originalItemIndex < 0)
            {
                // the index will be -1
                originalItemIndex = this.Items.IndexOf(item);
                if (originalItemIndex < 0)
                    return false;
            }

            return true;
        }

        #endregion Methods

        #region ILayoutContainer Members

        /// <summary>
        /// The maximized and minimized managers map to their tile area rects, and section items use
        /// their own Rect. Any other context gets a rect at the origin sized to the tile area
        /// panel.
        /// </summary>
        private Rect GetBounds(object containerContext)
        {
            if (containerContext == _gridBagLayoutMaximized)
            {
                return MaximizedTileArea.Rect;
            }
            else if (containerContext == _gridBagLayoutMinimized)
            {
                return MinimizedTileArea.Rect;
            }
            else if (containerContext is TileRowColumnLayoutItem)
            {
                TileRowColumnLayoutItem trcLayoutItem = containerContext as TileRowColumnLayoutItem;
                return trcLayoutItem.Rect;
            }
            else if (containerContext is ExplicitRowColumnLayoutItem)
            {
                ExplicitRowColumnLayoutItem rncLayoutItem = containerContext as ExplicitRowColumnLayoutItem;
                return rncLayoutItem.Rect;
            }
            else
            {
                Size container = _panel.TileAreaSize;

                if (containerContext is GridBagLayoutManager)
                {
                    GridBagLayoutManager gbl = containerContext as GridBagLayoutManager;

                    // Infinite panel sizes are replaced by the manager's preferred size, then the
                    // result is grown to its minimum. Example: panel (infinity, 400), preferred
                    // 600x350 and minimum 200x450 give 600x450.
                    if (double.IsPositiveInfinity(container.Width) || double.IsPositiveInfinity(container.Height))
                    {

                        Size preferred = gbl.CalculatePreferredSize(this, gbl);

                        if (double.IsPositiveInfinity(container.Width))
                            container.Width = preferred.Width;
                        if (double.IsPositiveInfinity(container.Height))
                            container.Height = preferred.Height;
                    }

                    // There are cases where we will calculate the size of a grid whose columns/rows should
                    // only expand using the weighting data. In those cases we can't use a container size of 
                    // 0,0 since bounds of 0,0 while laying out the items tell the layout to just use their
                    // preferred sizes. Therefore we'll get at least the minimum size so that the layout can
                    // operate off of that.
                    //
                    Size min = gbl.CalculateMinimumSize(this, gbl);
                    container.Width = Math.Max(container.Width, min.Width);
                    container.Height = Math.Max(container.Height, min.Height);
                }

                return new Rect(new Point(), container);
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the private GetBounds.
        /// </summary>
        Rect Synetors.Controls.Layouts.Primitives.ILayoutContainer.GetBounds(object containerContext) { return this.GetBounds(containerContext); }

        /// <summary>
        /// The two overall managers position their area or section items by storing the rect on
        /// them. Any other context positions a tile layout item by setting its target rect.
        /// </summary>
        void ILayoutContainer.PositionItem(ILayoutItem item, Rect rect, object containerContext)
        {
            if (containerContext == _gridBagLayoutMaximizedModeOverall)
            {
                TileAreaLayoutItem tileArea = item as TileAreaLayoutItem;

                if (tileArea != null)
                    tileArea.Rect = rect;
            }
            else if (containerContext == _gridBagLayoutNormalModeOverall)
            {
                ExplicitRowColumnLayoutItem rowColItem = item as ExplicitRowColumnLayoutItem;

                if (rowColItem != null)
                {
                    rowColItem.Rect = rect;
                    // Returns here so an explicit section is not also tested as a row/column
                    // section.
                    return;
                }

                // Added support so the sizing behaves like with an explicit tile.
                TileRowColumnLayoutItem taRowColItem = item as TileRowColumnLayoutItem;
                if (taRowColItem != null)
                    taRowColItem.Rect = rect;
            }
            else
            {
                LayoutItem layoutItem = item as LayoutItem;

                if (layoutItem != null)
                {
                    layoutItem.SetTargetRect(rect, true);
                }
            }
        }
        #endregion ILayoutContainer Members
    }
}
