/*
 * Builds and queries the layout state of a tile panel. It generates tile containers for a layout
 * pass, maps between containers, items and layout items, converts between item scroll positions
 * and scroll offsets, scrolls a tile into view, moves or swaps tiles, and reports whether arranged
 * positions changed. _containerToItemMap links each XamTile to its item, and _layoutItemMap links
 * each item to its LayoutItem. _sparseArray holds ItemTileInfo entries in rearranged order, with
 * their scroll indexes. _itemsToBeArranged and _itemsInView are read by the hit-testing, in-view
 * and MakeVisible queries. InitializePanel clears all of these maps and sets before it attaches a
 * new panel.
 */
using System;
namespace Synetors.Controls.Layouts
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Synetors.Collections;
    using Synetors.Controls.Layouts.Primitives;
    using Synetors.Controls.Primitives;

    internal partial class TileLayoutManager : ILayoutContainer
    {
        /// <summary>
        /// Runs the generation step of a layout pass. When animation is on, it first regenerates
        /// containers for items that were arranged in the previous pass, if either their current or
        /// their target rect touches the viewport. It then sets the spacing for maximized mode and
        /// calls either the maximized-then-minimized generators or the normal generator.
        /// </summary>
        internal void GenerateElements(TileAreaPanel.GenerationCache genCache)
        {
            _lastTile = null;

            if (_owningManager.ShouldAnimate)
            {
                Rect viewportRect = new Rect(new Point(), _panel.TileAreaSize);

                // Iterates over a snapshot of the cache, because GetLayoutItem can remove entries
                // from _genCache._previousItemsToBeArrangedTempCache while containers are being
                // generated.
                List<LayoutItem> wasInViewItems =
                    new List<LayoutItem>(genCache._previousItemsToBeArrangedTempCache.Values);

                foreach (LayoutItem liCached in wasInViewItems)
                {
                    ItemTileInfo info = GetItemInfo(liCached.Item);

                    if (info != null)
                    {
                        UIElement container = liCached.Container;
                        // Skips collapsed containers, and items whose info has no valid index,
                        // since GenerateElement needs a non-negative index.
                        if (container != null &&
                            (container.Visibility != Visibility.Collapsed &&
                             info.Index >= 0))
                        {
                            // CurrentRectInternal is non-null while the tile is displayed
                            // somewhere other than its target, so that rect is the position the
                            // tile is seen at now.
                            Rect? originalRect = liCached.CurrentRectInternal;
                            Rect liRect;
                            if (originalRect != null)
                            {
                                liRect =
                                    liCached.CurrentRectInternal.Value;

                                // Stores the current rect through SetOriginalRect, so that the
                                // next arrange treats it as the starting rect.
                                liCached.SetOriginalRect(liRect, false);
                            }
                            else
                            {
                                // With no current rect, the target rect is the only known
                                // position, so the intersection test below checks it twice.
                                liRect = liCached.TargetRect;
                            }

                            // Either end of the move counts. For example, a tile whose current
                            // rect lies below the viewport but whose target is inside it still
                            // gets a container.
                            if (TileUtilities.IntersectsWith(viewportRect, liRect) ||
                                TileUtilities.IntersectsWith(viewportRect, liCached.TargetRect))
                            {
                                genCache.GenerateElement(info.Index);
                            }
                        }
                    }
                }
            }

            // These row and column totals are zeroed before either generation path runs.
            _totalColumnsDisplayed = 0;
            _totalRowsDisplayed = 0;

            if (_isInMaximizedMode)
            {
                GridBagLayoutManager overall = GridBagLayoutMaximizedModeOverall;
                // The maximized area and the minimized area are stacked on one axis, so the
                // inter-area spacing applies only along that axis. Top or Bottom stacks them
                // vertically, and Left or Right stacks them horizontally. Any other location value
                // leaves the spacing unchanged.
                switch (_maximizedTileLocation)
                {
                    case MaximizedTileLocation.Top:
                    case MaximizedTileLocation.Bottom:
                        overall.InterItemSpacingHorizontal = 0;
                        overall.InterItemSpacingVertical = _panel.GetInterTileAreaSpacing();
                        break;

                    case MaximizedTileLocation.Left:
                    case MaximizedTileLocation.Right:
                        overall.InterItemSpacingHorizontal = _panel.GetInterTileAreaSpacing();
                        overall.InterItemSpacingVertical = 0;
                        break;
                }

                // The maximized tiles are generated first. _wasLastScrollableItemGened is reset
                // between the two passes, so the value left by the maximized pass does not carry
                // into the minimized pass.
                GenerateMaximizedElements(genCache);
                _wasLastScrollableItemGened = false;
                GenerateMinimizedElements(genCache);
            }
            else
            {
                GenerateNormalElements(genCache);
            }
        }

        /// <summary>
        /// GetCurrentColumn and GetCurrentRow share one helper, whose bool argument selects the
        /// column (true) or the row (false).
        /// </summary>
        internal int GetCurrentColumn(ItemTileInfo info)
        {
            return GetCurrenRowColumnHelper(info, true);
        }

        internal int GetCurrentRow(ItemTileInfo info)
        {
            return GetCurrenRowColumnHelper(info, false);
        }

        /// <summary>
        /// Returns the part of the tile that lies inside the viewport, in the tile's own
        /// coordinates. It returns Rect.Empty when there is no panel, no item or layout item for
        /// the container, no info, or when the tile is not in _itemsInView.
        /// </summary>
        internal Rect GetInViewRect(XamTile container)
        {
            if (_panel == null)
            {
                return Rect.Empty;
            }

            object item;
            if (!_containerToItemMap.TryGetValue(container, out item))
            {
                return Rect.Empty;
            }

            LayoutItem li;
            if (!_layoutItemMap.TryGetValue(item, out li))
            {
                return Rect.Empty;
            }

            ItemTileInfo info = li.ItemInfo;

            if (info == null)
            {
                return Rect.Empty;
            }

            if (!_itemsInView.Contains(info))
            {
                return Rect.Empty;
            }

            Rect liRect = li.TargetRect;
            Rect viewportRect = new Rect(new Point(), _panel.TileAreaSize);
            Vector offset;
            // Maximized tiles are arranged with their own offset, separate from the offset that
            // scrolls the minimized or normal tiles.
            if (info.IsMaximized)
            {
                offset = ArrangeOffsetForMaxmizedTiles;
            }
            else
            {
                offset = ArrangeOffset;
            }

            liRect.X += offset.X;
            liRect.Y += offset.Y;

            // Example: a target rect of (-20,10,100,50) with a zero offset, in a 300x200 viewport,
            // intersects to (0,10,80,50). Shifting by the tile's top-left (-20,10) then gives
            // (20,0,80,50), which is the visible slice measured from the tile's corner.
            Rect retRect = viewportRect;
            retRect.Intersect(liRect);
            if (retRect.IsEmpty)
            {
                return retRect;
            }

            retRect.X -= liRect.Left;
            retRect.Y -= liRect.Top;

            return retRect;
        }

        /// <summary>
        /// Maps a logical index to an item. With useRearrangedOrder set, a filled _sparseArray slot
        /// wins. Otherwise the item is read from Items, and as side effects it is recorded in
        /// _itemsInOriginalOrder and its info is stored in the empty sparse slot. Callers such as
        /// GetItemAtScrollIndex rely on these side effects to fill the sparse array lazily.
        /// </summary>
        internal object GetItem(int index, bool useRearrangedOrder)
        {
            // The Count check keeps the rearranged lookup in range. An index past the sparse array
            // falls through to reading Items directly.
            if (useRearrangedOrder && index < _sparseArray.Count)
            {
                ItemTileInfo info = (ItemTileInfo)_sparseArray[index];
                if (info != null)
                {
                    return info.Item;
                }
            }

            object item = this.Items[index];
            this.EnsureItemArrayIsAllocated();
            object trackRearrangedItem = _itemsInOriginalOrder[index];
            // Only the first item seen at an index is recorded, so _itemsInOriginalOrder keeps the
            // order from the first lookup even after tiles are rearranged.
            if (trackRearrangedItem == null)
            {
                _itemsInOriginalOrder[index] = item;
            }

            ItemTileInfo itemInfo = (ItemTileInfo)_sparseArray[index];
            if (itemInfo == null)
            {
                itemInfo = GetItemInfo(item);
                _sparseArray[index] = itemInfo;
            }

            if (useRearrangedOrder && itemInfo != null)
            {
                return itemInfo.Item;
            }

            return item;
        }

        /// <summary>
        /// Finds the info that occupies a given scroll index, or null. It first tries the sparse
        /// array's own scroll index. If that fails, it walks logical indexes from scrollindex
        /// upward and calls GetItem, which also fills the sparse array. Starting the walk at
        /// scrollindex means it finds only items whose logical index is at least their scroll
        /// index.
        /// </summary>
        internal ItemTileInfo GetItemAtScrollIndex(int scrollindex)
        {
            if (scrollindex < _sparseArray.ScrollCount)
            {
                ItemTileInfo info = _sparseArray.GetItemAtScrollIndex(scrollindex);
                if (info != null)
                {
                    return info;
                }
            }

            int j = this.Items.Count;
            for (int i = scrollindex; i < j; i++)
            {
                object item = GetItem(i, true);

                if (item != null)
                {
                    ItemTileInfo info = GetItemInfo(item);
                    if (_sparseArray.GetScrollIndexOfItem(info) == scrollindex)
                    {
                        return info;
                    }
                }
            }

            return null;
        }

        internal object GetItemFromContainer(XamTile container)
        {
            object item;
            if (_containerToItemMap.TryGetValue(container, out item))
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// Returns a copy, so callers can iterate over it while layout changes _itemsInView.
        /// </summary>
        internal ItemTileInfo[] GetItemsInView()
        {
            return _itemsInView.ToArray();
        }

        internal int GetItemsInViewCount()
        {
            return _itemsInView.Count;
        }

        /// <summary>
        /// This is a live enumerator over _itemsToBeArranged, so it becomes invalid if the set is
        /// changed during enumeration.
        /// </summary>
        internal IEnumerator GetItemsToBeArranged()
        {
            return _itemsToBeArranged.GetEnumerator();
        }

        internal LayoutItem GetLayoutItem(object item)
        {
            return GetLayoutItem(item, null, false, false);
        }

        /// <summary>
        /// Resolves or creates the LayoutItem for an item and keeps the container-to-item map
        /// consistent. If no container is passed, the owner is asked for the tile of the item. If
        /// the container is already mapped to a different, non-null item, the container is rebound
        /// to the new item and the old item's layout item is released. If the item passed is null,
        /// the item mapped to the container is used instead, which is how MakeVisible looks up a
        /// layout item by container only.
        /// </summary>
        internal LayoutItem GetLayoutItem(object item, XamTile container, bool createIfNotFound, bool clearDimensions)
        {
            if (container == null)
            {
                container = _owningManager.TileFromItem(item);
            }

            LayoutItem li;

            if (container != null)
            {
                object existsingItem;
                if (_containerToItemMap.TryGetValue(container, out existsingItem))
                {
                    // object.Equals compares by value, so an equal item object still counts as the
                    // same item and leaves the map untouched.
                    if (!object.Equals(existsingItem, item))
                    {
                        if (item != null)
                        {
                            _containerToItemMap[container] = item;

                            LayoutItem xx;
                            if (_layoutItemMap.TryGetValue(existsingItem, out xx))
                            {
                                // The old item loses its container. It is removed from the arrange
                                // set, released, and dropped from the generation cache of the
                                // previous pass, so it is neither arranged nor regenerated with a
                                // container it no longer owns.
                                _itemsToBeArranged.Remove(xx);
                                xx.RecyclingRelease(false);
                                if (_genCache != null && _genCache._previousItemsToBeArrangedTempCache.ContainsKey(container))
                                {
                                    _genCache._previousItemsToBeArrangedTempCache.Remove(container);
                                }
                            }
                        }
                        else
                        {
                            item = existsingItem;
                        }
                    }
                }
                else
                {
                    if (item != null)
                    {
                        _containerToItemMap.Add(container, item);
                    }
                }
            }

            // Lookups with createIfNotFound false never add a layout item, and they return null
            // when the item has none.
            if (!_layoutItemMap.TryGetValue(item, out li))
            {
                if (!createIfNotFound)
                {
                    return null;
                }

                li = new LayoutItem(
                    container as FrameworkElement,
                    item,
                    this);

                _layoutItemMap.Add(item, li);

                // RemoveDuplicateContainerRefs runs whenever li has just been given a container:
                // here on creation, and below when its container changes.
                RemoveDuplicateContainerRefs(li);
            }
            else if (container != null)
            {
                FrameworkElement oldContainer = li.Container;
                // An existing layout item is re-pointed at the container it was found through.
                // clearDimensions decides whether its stored dimensions are reset.
                li.InitializeContainer(
                    container as FrameworkElement,
                    clearDimensions);

                if (container != oldContainer)
                {
                    RemoveDuplicateContainerRefs(li);
                }
            }

            return li;
        }

        internal LayoutItem GetLayoutItemFromMap(object item)
        {
            LayoutItem li;
            _layoutItemMap.TryGetValue(item, out li);
            return li;
        }

        /// <summary>
        /// Hit-tests a point given in panel coordinates against the target rects of the items to be
        /// arranged, skipping bypassItem. The point is first moved inside the tile-area padding.
        /// Then the maximized offset is used if the point falls in the maximized area's bounds, and
        /// the normal arrange offset is used otherwise. Example: with a left padding of 5 and an
        /// offset X of -100, a point at X 50 becomes 45 and then 145 in layout coordinates. The
        /// first matching item in set order is returned.
        /// </summary>
        internal LayoutItem GetLayoutItemFromPoint(Point ptRelativeToPanel, LayoutItem bypassItem)
        {
            Thickness thick = _owningManager.TileAreaPadding;

            ptRelativeToPanel.X -= thick.Left;
            ptRelativeToPanel.Y -= thick.Top;

            Vector arrangeOffsetToUse = _arrangeOffset;

            if (_isInMaximizedMode && _gridBagLayoutMaximized != null)
            {
                Rect maximizedRect = ((ILayoutContainer)this).GetBounds(_gridBagLayoutMaximized);
                if (maximizedRect.Contains(ptRelativeToPanel))
                {
                    arrangeOffsetToUse = _arrangeOffsetForMaxmizedTiles;
                }
            }

            ptRelativeToPanel.X -= arrangeOffsetToUse.X;
            ptRelativeToPanel.Y -= arrangeOffsetToUse.Y;

            foreach (LayoutItem li in _itemsToBeArranged)
            {
                if (li != bypassItem)
                {
                    Rect rect = li.TargetRect;
                    if (rect.Contains(ptRelativeToPanel))
                    {
                        return li;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null, not an empty enumerator, when there is nothing to arrange, so callers must
        /// check for null.
        /// </summary>
        internal IEnumerator GetLayoutItemsToBeAnimated()
        {
            if (_itemsToBeArranged == null || _itemsToBeArranged.Count == 0)
            {
                return null;
            }

            IEnumerator itemsinview = _itemsToBeArranged.GetEnumerator();
            return itemsinview;
        }

        /// <summary>
        /// Returns the item's logical index, or its scroll index when returnScrollPosition is set,
        /// and -1 when the item has no info or is not found. The sparse array is searched first. On
        /// a miss, every index is read through GetItem, which fills the sparse array as it goes.
        /// </summary>
        internal int GetLogicalIndexOfItem(object item, bool returnScrollPosition)
        {
            IList items = this.Items;
            ItemTileInfo info = GetItemInfo(item);

            if (info == null)
            {
                return -1;
            }

            int index = _sparseArray.IndexOf(info);
            if (index >= 0)
            {
                if (returnScrollPosition)
                {
                    return _sparseArray.GetScrollIndexOfItem(info);
                }
                return (index);
            }

            this.EnsureItemArrayIsAllocated();

            int len = items.Count;
            for (int i = 0; i < len; i++)
            {
                if (object.Equals(item, GetItem(i, true)))
                {
                    if (returnScrollPosition)
                    {
                        return _sparseArray.GetScrollIndexOfItem(info);
                    }
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gives the rect of a maximized-mode tile area in panel coordinates. The area's rect is
        /// shifted by the panel's tile-area origin, then by the matching arrange offset, and
        /// optionally clipped to the panel's tile area. Outside maximized mode, or when the area
        /// has no layout item, the whole panel tile area is returned.
        /// </summary>
        internal Rect GetMaximizedModeTileArea(TileArea area, bool clipInsideTileArea)
        {
            if (_panel == null)
            {
                return Rect.Empty;
            }

            Rect panelRect = _panel.GetTileArea();

            if (_isInMaximizedMode)
            {
                TileAreaLayoutItem tai = GetTileAreaLayoutItem(area);
                if (tai != null)
                {
                    Rect areaRect = tai.Rect;
                    Vector offset;

                    areaRect.X += panelRect.Left;
                    areaRect.Y += panelRect.Top;

                    if (area == TileArea.Maximized)
                    {
                        offset = this.ArrangeOffsetForMaxmizedTiles;
                    }
                    else
                    {
                        offset = this.ArrangeOffset;
                    }

                    areaRect.X += offset.X;
                    areaRect.Y += offset.Y;

                    if (clipInsideTileArea)
                    {
                        areaRect.Intersect(panelRect);
                    }

                    return areaRect;
                }
            }

            return panelRect;
        }

        /// <summary>
        /// Area constraints exist only in maximized mode, so normal mode returns null.
        /// </summary>
        internal ITileConstraints GetMaximizedModeTileAreaConstraints(TileArea area)
        {
            if (_isInMaximizedMode)
            {
                return GetTileAreaLayoutItem(area);
            }

            return null;
        }

        /// <summary>
        /// Converts a scroll position, counted in items, into a scroll offset. In maximized mode
        /// the offset is the position itself, clamped to the last scroll index: with 10 scroll
        /// items, position 15 gives 9. ShowAllTiles and explicit row/column layouts do not scroll,
        /// so they return 0. Variable layouts use the displayed rows or columns where possible and
        /// extrapolate otherwise. Fixed layouts divide by the number of items per row or column.
        /// </summary>
        internal double GetOffsetFromScrollPosition(int scrollPosition)
        {
            if (scrollPosition == 0)
            {
                return 0;
            }

            if (_panel == null)
            {
                return 0;
            }

            int sparseCount = _sparseArray.ScrollCount;

            if (_isInMaximizedMode)
            {
                return Math.Min((double)scrollPosition, Math.Max(sparseCount - 1, 0));
            }

            if (_owningManager.NormalModeSettingsSafe.ShowAllTiles)
            {
                return 0;
            }

            switch (_tileLayoutOrder)
            {
                case TileLayoutOrder.UseExplicitRowColumnOnTile:
                    {
                        return 0;
                    }

                case TileLayoutOrder.VerticalVariable:
                case TileLayoutOrder.HorizontalVariable:
                    {
                        GridBagLayoutManager overall = GridBagLayoutNormalModeOverall;

                        int colRowCount = overall.LayoutItems.Count;
                        if (colRowCount > 0)
                        {
                            // Positions between the first displayed item and the last arranged
                            // item are inside the rows or columns already laid out, so the exact
                            // ScrollOffset of the containing row or column is used.
                            if (scrollPosition >= _scrollPosition && scrollPosition <= _scrollPositionOfLastArrangedItem)
                            {
                                for (int i = 0; i < colRowCount; i++)
                                {
                                    TileRowColumnLayoutItem rci =
                                        overall.LayoutItems[i] as TileRowColumnLayoutItem;

                                    if (scrollPosition >= rci.GetFirstScrollPosition() &&
                                        scrollPosition <= rci.GetLastScrollPosition())
                                    {
                                        return rci.ScrollOffset;
                                    }
                                }
                            }

                            // The average is floored at 1, so the division below never divides by
                            // zero or inflates the estimate with an average below one.
                            double averageLayoutItemsPerRowCol = Math.Max(_variableAvgItemsPerRowColumn, 1);

                            if (scrollPosition > _scrollPositionOfLastArrangedItem)
                            {
                                // This branch extrapolates forward from the last arranged item and
                                // caps the result at the total. Example: last arranged position 20
                                // at logical offset 5, an average of 4, and target position 30
                                // give 5 + 10/4 = 7.5, which the int cast truncates to 7.
                                return
                                    (int)Math.Min((double)_scrollLogicalOffsetOfLastArrangedItem +
                                    (scrollPosition - _scrollPositionOfLastArrangedItem) / averageLayoutItemsPerRowCol,
                                        _variableTotalRowColmuns);
                            }
                            else
                            {
                                // This branch extrapolates backward from the first displayed
                                // position and floors the result at 0. Example: first position 20
                                // at offset 5, an average of 4, and target position 12 give 5 -
                                // 8/4 = 3.
                                return (int)Math.Max(_scrollLogicalOffset -
                                    (_scrollPosition - scrollPosition) / averageLayoutItemsPerRowCol,
                                    0);
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }

                case TileLayoutOrder.Vertical:
                case TileLayoutOrder.Horizontal:
                    {
                        int itemsPerRowCol = Math.Max(this.NormalModeItemsPerRowColumn, 1);
                        // Example: with 3 items per row, position 7 gives floor(7/3) = 2.
                        // Positions past the end are first clamped to ScrollCount - 1.
                        return Math.Floor((double)Math.Min(this.SparseArray.ScrollCount - 1, scrollPosition) / (double)itemsPerRowCol);
                    }
            }

            return 0;
        }

        /// <summary>
        /// Asks the grid-bag manager that contains the tile for its resize limits, measured
        /// relative to the child layout item that holds the tile, or to the grid itself. When there
        /// is no layout item or no containing grid, all four deltas are 0, which means no resizing.
        /// </summary>
        internal void GetResizeRange(ItemTileInfo itemInfo, out double maxDeltaLeft, out double maxDeltaRight, out double maxDeltaTop, out double maxDeltaBottom)
        {
            LayoutItem li = GetLayoutItem(itemInfo.Item);
            if (li != null)
            {
                ILayoutItem layoutItemRelativeTo;
                GridBagLayoutManager grid = GetContainingGridBagLayoutManager(li, out layoutItemRelativeTo);
                if (grid != null)
                {
                    object childLayoutItem = layoutItemRelativeTo != null ? (object)layoutItemRelativeTo : (object)grid;
                    grid.GetResizeRange(this, childLayoutItem, li, out maxDeltaLeft, out maxDeltaRight, out maxDeltaTop, out maxDeltaBottom);
                    return;
                }
            }

            maxDeltaLeft = 0;
            maxDeltaRight = 0;
            maxDeltaTop = 0;
            maxDeltaBottom = 0;
        }

        /// <summary>
        /// Converts a scroll offset back into a scroll position, counted in items. It mirrors
        /// GetOffsetFromScrollPosition. Offsets below 1 map to 0, maximized mode clamps to the last
        /// scroll index, and non-scrolling layouts give 0.
        /// </summary>
        internal int GetScrollPositionFromOffset(double offset)
        {
            if ((int)offset == 0)
            {
                return 0;
            }

            if (_panel == null)
            {
                return 0;
            }

            int sparseCount = _sparseArray.ScrollCount;

            if (_isInMaximizedMode)
            {
                return (int)Math.Min((double)offset, Math.Max(sparseCount - 1, 0));
            }

            if (_owningManager.NormalModeSettingsSafe.ShowAllTiles)
            {
                return 0;
            }

            // The offset is truncated to a whole row or column before the layout-specific mapping.
            offset = Math.Floor(offset);

            switch (_tileLayoutOrder)
            {
                case TileLayoutOrder.UseExplicitRowColumnOnTile:
                    {
                        return 0;
                    }

                case TileLayoutOrder.VerticalVariable:
                case TileLayoutOrder.HorizontalVariable:
                    {
                        GridBagLayoutManager overall = GridBagLayoutNormalModeOverall;

                        int colRowCount = overall.LayoutItems.Count;
                        if (colRowCount > 0)
                        {
                            // An offset inside the displayed rows or columns maps exactly to the
                            // first scroll position of that row or column. Example: with a first
                            // displayed offset of 5 and 3 displayed rows, offset 6 reads
                            // LayoutItems[1].
                            if ((int)offset >= _scrollLogicalOffset && (int)offset < _scrollLogicalOffset + colRowCount)
                            {
                                TileRowColumnLayoutItem rci =
                                    overall.LayoutItems[(int)offset - _scrollLogicalOffset] as TileRowColumnLayoutItem;
                                return (rci.GetFirstScrollPosition());
                            }

                            double averageLayoutItemsPerRowCol = Math.Max(_variableAvgItemsPerRowColumn, 1);

                            if (_scrollLogicalOffsetOfLastArrangedItem < (int)offset)
                            {
                                // This branch runs forward from the first displayed position and
                                // is capped at the last scroll index. Example: _scrollPosition 20,
                                // _scrollLogicalOffset 5, an average of 4, and offset 10 give 20 +
                                // 5*4 = 40.
                                return
                                    (int)Math.Min((double)(this.SparseArray.ScrollCount - 1),
                                    (double)_scrollPosition + ((double)offset - _scrollLogicalOffset) * averageLayoutItemsPerRowCol);
                            }
                            else
                            {
                                // This branch runs backward and is floored at 0. Example: with the
                                // same values, offset 3 gives 20 - 2*4 = 12.
                                return
                                     (int)Math.Max((double)_scrollPosition - (double)(_scrollLogicalOffset - (int)offset) * averageLayoutItemsPerRowCol,
                                     0);
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }

                case TileLayoutOrder.Vertical:
                case TileLayoutOrder.Horizontal:
                    {
                        int itemsPerRowCol = Math.Max(this.NormalModeItemsPerRowColumn, 1);

                        // Example: with 3 items per row, offset 4 gives position 12, clamped to
                        // the last scroll index.
                        return
                            Math.Min(
                                Math.Max(this.SparseArray.ScrollCount - 1, 0),
                                itemsPerRowCol * (int)offset);
                    }
            }

            return 0;
        }

        /// <summary>
        /// Creates or rebinds the layout item for a freshly prepared container with its dimensions
        /// cleared, and records the side its animation enters from.
        /// </summary>
        internal LayoutItem InitializeLayoutItem(XamTile container, object item, Dock enterFromSide)
        {
            LayoutItem li = GetLayoutItem(item, container, true, true);
            li.EnterFromSide = enterFromSide;
            li.SetDimensions(null);
            return li;
        }

        /// <summary>
        /// Resets all layout state for a new panel. Every layout item is released while
        /// _layoutItemMap can still be enumerated, and only then are the sets and maps cleared.
        /// Nulling _lastItemLocations makes the next OnArrange treat its pass as the first. Items
        /// are rebuilt only when a panel is attached.
        /// </summary>
        protected internal void InitializePanel(TileAreaPanel panel)
        {
            foreach (LayoutItem li in _layoutItemMap.Values)
            {
                li.RecyclingRelease(true);
            }

            this._itemsToBeArranged.Clear();
            this._itemsInView.Clear();

            _lastItemLocations = null;

            _containerToItemMap.Clear();
            _layoutItemMap.Clear();

            _panel = panel;
            if (_panel != null)
            {
                InitializeAllItems();
            }
        }

        /// <summary>
        /// Follows container to item to layout item, and reports whether that layout item is queued
        /// for the current arrange. Any missing link gives false.
        /// </summary>
        internal bool IsContainerInArrangeCache(XamTile container)
        {
            object item;
            if (!_containerToItemMap.TryGetValue(container, out item))
            {
                return false;
            }

            LayoutItem li;
            if (!_layoutItemMap.TryGetValue(item, out li))
            {
                return false;
            }

            bool isContainedIn = _itemsToBeArranged.Contains(li);
            return isContainedIn;
        }

        internal bool IsItemInView(ItemTileInfo item)
        {
            bool isContainedIn = _itemsInView.Contains(item);
            return isContainedIn;
        }

        /// <summary>
        /// Scrolls the panel so that a rectangle of a descendant visual becomes visible, and
        /// returns the rectangle. It returns Rect.Empty when nothing could be done. The visual must
        /// sit under a XamTile that is a direct child of the panel. Pixel scrolling is applied on
        /// axes not scrolled by whole tiles. On a tile-scrolled axis, the scroll position is moved
        /// and the panel is re-measured until the tile fits.
        /// </summary>
        internal Rect MakeVisible(Visual visual, Rect rectangle)
        {
            if (_panel == null)
            {
                return Rect.Empty;
            }

            UIElement element = visual as UIElement;

            if (rectangle.IsEmpty && element != null)
            {
                rectangle = new Rect(new Point(), element.RenderSize);
            }

            DependencyObject subElement = visual, child = visual;

            // Climbs the visual tree until the parent is the panel, so that subElement ends as the
            // panel's direct child. If the loop reaches null, the visual is not under this panel.
            while (child != null && child != _panel)
            {
                subElement = child;
                child = VisualTreeHelper.GetParent(subElement);
            }

            XamTile container = subElement as XamTile;
            if (child == null || container == null)
            {
                return Rect.Empty;
            }

            ItemTileInfo info = null;

            // Passing a null item makes GetLayoutItem look up the item mapped to this container.
            LayoutItem thisLayoutItem = this.GetLayoutItem(null, container, false, false);
            if (thisLayoutItem == null)
            {
                return Rect.Empty;
            }

            info = thisLayoutItem.ItemInfo;
            if (info == null)
            {
                return Rect.Empty;
            }

            Rect viewportRect = new Rect(new Point(), _panel.TileAreaSize);

            Vector scrollOffset = _panel.ScrollDataInfo._offset;
            GeneralTransform gt = element.TransformToVisual(_panel);
            Point childTopLeft = gt.Transform(new Point(0, 0));
            // offsetRect is the requested rectangle in panel coordinates, found by shifting it by
            // the element's top-left corner in the panel.
            Rect offsetRect = rectangle;
            offsetRect.X += childTopLeft.X;
            offsetRect.Y += childTopLeft.Y;

            if (container.Visibility == Visibility.Visible && _itemsInView.Contains(info))
            {
                Rect rect = thisLayoutItem.TargetRect;
                // When either the whole target rect of the tile or the requested part of it
                // already lies inside the viewport, no scrolling is needed.
                if (viewportRect.Contains(new Point(rect.Left, rect.Top)) &&
                    viewportRect.Contains(new Point(rect.Right, rect.Bottom)))
                {
                    return rectangle;
                }

                if (viewportRect.Contains(new Point(offsetRect.Left, offsetRect.Top)) &&
                    viewportRect.Contains(new Point(offsetRect.Right, offsetRect.Bottom)))
                {
                    return rectangle;
                }

                // During an animation the element is drawn at its current rect, not its target.
                // Adding the difference between target and current moves offsetRect to where the
                // element will settle.
                if (_panel.IsAnimationInProgress)
                {
                    Rect? originalRect = thisLayoutItem.CurrentRectInternal;
                    if (originalRect != null)
                    {
                        offsetRect.X = offsetRect.X + (thisLayoutItem.TargetRect.X - originalRect.Value.X);
                        offsetRect.Y = offsetRect.Y + (thisLayoutItem.TargetRect.Y - originalRect.Value.Y);
                    }
                }
            }

            Rect rectIn = thisLayoutItem.TargetRect;
            bool made = MakeVisiblePixelScrollingHelper(offsetRect, viewportRect, rectIn, scrollOffset);

            if (_scrollTilesVertically || _scrollTilesHorizontally)
            {
                if (info.OccupiesScrollPosition)
                {
                    int scrollPosition = info.ScrollPosition;
                    double curOffset = GetOffsetFromScrollPosition(scrollPosition);

                    // Only tiles that occupy scroll positions count toward how many positions fit
                    // in the view.
                    int itemsInView = 0;
                    foreach (ItemTileInfo i in _itemsInView)
                    {
                        if (i.OccupiesScrollPosition)
                        {
                            itemsInView++;
                        }
                    }

                    ScrollDirection dir;
                    int newScrollPosition = 0;
                    // Scrolling back puts the tile first in view. Scrolling forward moves just far
                    // enough for the tile to be last, and always advances at least one position.
                    // Example: with _scrollPosition 10, 6 counted tiles in view, and the tile at
                    // position 20, the new position is 14.
                    if (scrollPosition < _scrollPosition)
                    {
                        dir = ScrollDirection.Decrement;
                        newScrollPosition = scrollPosition;
                    }
                    else
                    {
                        dir = ScrollDirection.Increment;
                        newScrollPosition = Math.Max(_scrollPosition + 1, scrollPosition - (int)itemsInView);
                    }

                    double newOffset = GetOffsetFromScrollPosition(newScrollPosition);
                    TileAreaPanel.ScrollData sd = _panel.ScrollDataInfo;

                    if (_scrollTilesVertically)
                    {
                        sd._offset.Y = newOffset;
                    }
                    else
                    {
                        sd._offset.X = newOffset;
                    }

                    made = true;
                    // The offset was written directly, so VerifyScrollData is called to bring the
                    // scroll data back in line with the viewport and extent.
                    sd.VerifyScrollData(sd._viewport, sd._extent);

                    if (dir == ScrollDirection.Increment)
                    {
                        // A synchronous measure lays the tiles out at the new offset, so that
                        // TargetRect is current before the loop checks it.
                        _panel.Measure(_panel.LastMeasureSize);

                        rectIn = thisLayoutItem.TargetRect;
                        double lastLogicalOffset = -1;
                        // Steps one line at a time until the logical offset reaches the tile's own
                        // offset, a step leaves the offset unchanged (the last value is kept in
                        // lastLogicalOffset), or the tile has a width and fits in the viewport on
                        // the scrolled axis.
                        while (_scrollLogicalOffset != curOffset &&
                            (_scrollLogicalOffset != lastLogicalOffset &&
                            (rectIn.Width == 0 || !TileUtilities.IsContainedBy(viewportRect, rectIn, this._scrollTilesHorizontally))))
                        {
                            lastLogicalOffset = _scrollLogicalOffset;

                            if (_scrollTilesVertically)
                            {
                                ((IScrollInfo)this.Panel).LineDown();
                            }
                            else
                            {
                                ((IScrollInfo)this.Panel).LineRight();
                            }

                            _panel.Measure(_panel.LastMeasureSize);

                            rectIn = thisLayoutItem.TargetRect;
                        }
                    }
                }
            }

            // The rect is re-read after tile scrolling. Pixel scrolling is then applied again from
            // the same original offset, so the result depends only on the final layout.
            rectIn = thisLayoutItem.TargetRect;

            // The panel is invalidated whenever either pass changed an offset, and the caller then
            // gets the rectangle back.
            if (MakeVisiblePixelScrollingHelper(offsetRect, viewportRect, rectIn, scrollOffset) || made)
            {
                _panel.InvalidateMeasure();
                _panel.InvalidateArrange();
                return rectangle;
            }

            return Rect.Empty;
        }

        /// <summary>
        /// Sets pixel scroll offsets on each axis that is not scrolled by whole tiles and on which
        /// the rectangle is not fully inside the viewport. A rectangle sticking out on the near
        /// side aligns its near edge. Otherwise its far edge is aligned. Results are floored at 0.
        /// Example: an original X of 100 and rectangle.Left of -30 give 70. With Right 450 and a
        /// viewport width of 400, the result is 100 + 450 - 400 = 150. A zero-size liRect means the
        /// tile is not laid out, so nothing changes.
        /// </summary>
        private bool MakeVisiblePixelScrollingHelper(Rect rectangle, Rect panelRect, Rect liRect, Vector originalScrollOffset)
        {
            if (liRect.Width == 0 || liRect.Height == 0)
            {
                return false;
            }

            TileAreaPanel.ScrollData sd = _panel.ScrollDataInfo;
            bool changed = false;

            if (!_scrollTilesHorizontally && !TileUtilities.IsContainedBy(panelRect, rectangle, true))
            {
                if (panelRect.Left > rectangle.Left)
                {
                    sd._offset.X = Math.Max(originalScrollOffset.X + rectangle.Left, 0);
                }
                else
                {
                    sd._offset.X = Math.Max(originalScrollOffset.X + rectangle.Right - sd._viewport.Width, 0);
                }

                _panel.InvalidateMeasure();
                changed = true;
            }

            if (!_scrollTilesVertically && !TileUtilities.IsContainedBy(panelRect, rectangle, false))
            {
                if (panelRect.Top > rectangle.Top)
                {
                    sd._offset.Y = Math.Max(originalScrollOffset.Y + rectangle.Top, 0);
                }
                else
                {
                    sd._offset.Y = Math.Max(originalScrollOffset.Y + rectangle.Bottom - sd._viewport.Height, 0);
                }

                _panel.InvalidateMeasure();
                changed = true;
            }

            sd.VerifyScrollData(sd._viewport, sd._extent);
            return changed;
        }

        /// <summary>
        /// Moves or swaps two tiles, and returns true only when something changed. Between two
        /// maximized tiles it reorders MaximizedItemsInternal. Between a maximized tile and a
        /// normal one it only notifies the owner. In explicit row/column mode it swaps the grid
        /// placement. Otherwise it reorders the sparse array by logical index. The owner is told
        /// about swapped containers where the path calls for it, and the panel is re-measured.
        /// </summary>
        internal bool MoveTileHelper(LayoutItem sourceItem, LayoutItem targetItem, bool calledFromDragManager)
        {
            if (_panel == null)
            {
                return false;
            }

            if (sourceItem == null || targetItem == null ||
                sourceItem == targetItem ||
                sourceItem.Container == null || targetItem.Container == null)
            {
                return false;
            }

            ItemTileInfo sourceInfo = sourceItem.ItemInfo;
            ItemTileInfo targetInfo = targetItem.ItemInfo;

            if (sourceInfo == null || targetInfo == null)
            {
                return false;
            }

            FrameworkElement sourceContainer = sourceItem.Container;
            FrameworkElement targetContainer = targetItem.Container;
            if (sourceContainer == null || targetContainer == null)
            {
                return false;
            }

            AllowTileDragging allowTileDragging = _panel.GetAllowTileDragging(sourceContainer, sourceInfo);
            if (allowTileDragging == AllowTileDragging.None)
            {
                return false;
            }

            // source and targe should swap containers so we can know which two containers should be minimized/maximized
            bool swapContainer = allowTileDragging == AllowTileDragging.Swap;
            // Even when dragging is set to move rather than swap, a drop across the maximized
            // boundary still swaps containers.
            if (!swapContainer)
            {
                swapContainer = sourceInfo.IsMaximized != targetInfo.IsMaximized;
            }

            // CanSwapContainers is asked only when the call does not come from the drag manager.
            if (swapContainer && !calledFromDragManager && !_panel.CanSwapContainers(sourceContainer, sourceInfo, targetContainer, targetInfo))
            {
                return false;
            }

            // maximized is in it's own collection
            if (sourceInfo.IsMaximized && targetInfo.IsMaximized)
            {
                Synetors.Collections.ObservableCollectionExtended<object> maximizedItemsInternal = _owningManager.MaximizedItemsInternal;
                int index = maximizedItemsInternal.IndexOf(sourceInfo.Item);
                int index2 = maximizedItemsInternal.IndexOf(targetInfo.Item);
                if (index == index2)
                {
                    return false;
                }
                maximizedItemsInternal.BeginUpdate();
                try
                {
                    if (allowTileDragging == AllowTileDragging.Swap)
                    {
                        // The second removal accounts for the first one shifting later entries
                        // down by one. Example: [a,S,b,c,T,d] with S at 1 and T at 4 becomes
                        // [a,b,c,d] after the removals, then [a,T,b,c,S,d] after the inserts.
                        if (index < index2)
                        {
                            maximizedItemsInternal.RemoveAt(index);
                            maximizedItemsInternal.RemoveAt(index2 - 1);
                            maximizedItemsInternal.Insert(index, targetInfo.Item);
                            maximizedItemsInternal.Insert(index2, sourceInfo.Item);
                        }
                        else
                        {
                            maximizedItemsInternal.RemoveAt(index2);
                            maximizedItemsInternal.RemoveAt(index - 1);
                            maximizedItemsInternal.Insert(index2, sourceInfo.Item);
                            maximizedItemsInternal.Insert(index, targetInfo.Item);
                        }
                    }
                    else
                    {
                        // A plain move removes the source and inserts it at the target's old
                        // index, which shifts the tiles in between by one.
                        maximizedItemsInternal.RemoveAt(index);
                        maximizedItemsInternal.Insert(index2, sourceInfo.Item);
                    }
                }
                finally
                {
                    // EndUpdate sits in finally, so the collection leaves update mode even if a
                    // reorder throws.
                    maximizedItemsInternal.EndUpdate();
                }
                if (swapContainer)
                {
                    _owningManager.OnContainersSwapped(sourceContainer, sourceInfo, targetContainer, targetInfo);
                }
                _panel.InvalidateMeasure();
                return true;
            }
            else if (sourceInfo.IsMaximized || targetInfo.IsMaximized)
            {
                // Here the owner is only notified and the panel re-measured. No item collection is
                // reordered on this path.
                _owningManager.OnContainersSwapped(sourceContainer, sourceInfo, targetContainer, targetInfo);
                _panel.InvalidateMeasure();
                return true;
            }

            // handle explicit settings on both tiles
            if (!_isInMaximizedMode)
            {
                if (_tileLayoutOrder == TileLayoutOrder.UseExplicitRowColumnOnTile)
                {
                    // Both the move and the swap setting exchange the attached Column, ColumnSpan,
                    // Row and RowSpan values of the two containers, so each tile takes the other's
                    // grid cell.
                    int column = XamTileManager.GetColumn(targetItem.Container);
                    int colspan = XamTileManager.GetColumnSpan(targetItem.Container);
                    int row = XamTileManager.GetRow(targetItem.Container);
                    int rowspan = XamTileManager.GetRowSpan(targetItem.Container);

                    int col2 = XamTileManager.GetColumn(sourceItem.Container);
                    int colspan2 = XamTileManager.GetColumnSpan(sourceItem.Container);
                    int row2 = XamTileManager.GetRow(sourceItem.Container);
                    int rowspan2 = XamTileManager.GetRowSpan(sourceItem.Container);

                    XamTileManager.SetColumn(targetItem.Container, col2);
                    XamTileManager.SetColumnSpan(targetItem.Container, colspan2);
                    XamTileManager.SetRow(targetItem.Container, row2);
                    XamTileManager.SetRowSpan(targetItem.Container, rowspan2);

                    XamTileManager.SetColumn(sourceItem.Container, column);
                    XamTileManager.SetColumnSpan(sourceItem.Container, colspan);
                    XamTileManager.SetRow(sourceItem.Container, row);
                    XamTileManager.SetRowSpan(sourceItem.Container, rowspan);

                    _panel.InvalidateMeasure();
                    _owningManager.OnContainersSwapped(sourceContainer, sourceInfo, targetContainer, targetInfo);
                    return true;
                }
            }

            // both tiles are standard, let's get their indices
            int ndxSource;
            int ndxTarget;

            // A negative LogicalIndex means the tile has no place in the sparse array, so it
            // cannot be reordered.
            ndxSource = sourceInfo.LogicalIndex;
            if (ndxSource < 0)
            {
                return false;
            }

            ndxTarget = targetInfo.LogicalIndex;
            if (ndxTarget < 0 || ndxTarget == ndxSource)
            {
                return false;
            }

            ScrollManagerSparseArray sa = this.SparseArray;

            if (allowTileDragging == AllowTileDragging.Swap)
            {
                // Same index arithmetic as the maximized swap above, applied to ItemTileInfo
                // entries in the sparse array.
                if (ndxSource < ndxTarget)
                {
                    sa.RemoveAt(ndxSource);
                    sa.RemoveAt(ndxTarget - 1);

                    sa.Insert(ndxSource, targetInfo);
                    sa.Insert(ndxTarget, sourceInfo);
                }
                else
                {
                    sa.RemoveAt(ndxTarget);
                    sa.RemoveAt(ndxSource - 1);

                    sa.Insert(ndxTarget, sourceInfo);
                    sa.Insert(ndxSource, targetInfo);
                }
            }
            else
            {
                sa.RemoveAt(ndxSource);
                sa.Insert(ndxTarget, sourceInfo);
            }

            if (swapContainer)
            {
                _owningManager.OnContainersSwapped(sourceContainer, sourceInfo, targetContainer, targetInfo);
            }

            _panel.InvalidateMeasure();

            return true;
        }

        /// <summary>
        /// Compares the current row, column and size snapshot with the one stored from the last
        /// arrange. itemLocationsAreaTheSame is cleared by any change of row, column, preferred
        /// size, item identity or count, and by a change of tile-area alignment.
        /// inViewItemsAreTheSame is cleared only by a change of count or identity. The loop stops
        /// at the first difference, so later entries are not compared.
        /// </summary>
        internal void OnArrange(out bool itemLocationsAreaTheSame, out bool inViewItemsAreTheSame)
        {
            List<ItemRowColumnSizeInfo> itemLocations = GetItemRowColumnSnapshot();
            itemLocationsAreaTheSame = true;

            int count = itemLocations.Count;

            if (_lastItemLocations == null)
            {
                // this is the first time through
                itemLocationsAreaTheSame = true;
                // On the first pass nothing is known to have moved, but a non-empty set counts as
                // changed in-view items.
                inViewItemsAreTheSame = itemLocations.Count == 0;
            }
            else if (_lastItemLocations.Count != count)
            {
                itemLocationsAreaTheSame = false;
                inViewItemsAreTheSame = false;
            }
            else
            {
                inViewItemsAreTheSame = true;
                for (int i = 0; i < count; i++)
                {
                    ItemRowColumnSizeInfo curr = itemLocations[i];
                    ItemRowColumnSizeInfo last = _lastItemLocations[i];

                    if (curr.Info != last.Info)
                    {
                        inViewItemsAreTheSame = false;
                        itemLocationsAreaTheSame = false;
                        break;
                    }

                    if (curr.Row != last.Row ||
                        curr.Column != last.Column ||
                        curr.PreferredSize != last.PreferredSize)
                    {
                        itemLocationsAreaTheSame = false;
                        break;
                    }
                }
            }

            // The stored snapshot is replaced only on the first pass or after a change, so an
            // unchanged pass keeps the earlier list.
            if (_lastItemLocations == null || !itemLocationsAreaTheSame)
            {
                _lastItemLocations = itemLocations;
            }

            HorizontalAlignment currentHorizontalAlignment = _panel.GetHorizontalTileAreaAlignment();
            VerticalAlignment currentVerticalAlignment = _panel.GetVerticalTileAreaAlignment();

            // Alignment changes the placement of the whole tile area without changing any row or
            // column, so it counts as a location change by itself.
            if (currentHorizontalAlignment != _lastHorizontalTileAreaAlignment ||
                currentVerticalAlignment != _lastVerticalTileAreaAlignment)
            {
                itemLocationsAreaTheSame = false;
                _lastHorizontalTileAreaAlignment = currentHorizontalAlignment;
                _lastVerticalTileAreaAlignment = currentVerticalAlignment;
            }
        }

        /// <summary>
        /// Items that are XamTile instances are their own containers, so they are initialized with
        /// the owning manager as soon as they are added.
        /// </summary>
        private void OnItemAdded(object item)
        {
            XamTile tile = item as XamTile;
            if (tile != null)
            {
                tile.Initialize(_owningManager);
            }
        }

        private void OnItemRemoved(object item)
        {
        }
    }
}
