using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Handles resizing, auto-fitting and unhiding a row or column from its header edge. While
    /// dragging, only ActualItemPositions is rewritten as a preview, and the worksheet extents
    /// change on mouse up.
    /// </summary>
    internal class SpreadsheetHeaderResizeOperation : SpreadsheetHeaderMouseOperation
    {
        #region Member Variables

        private SpreadsheetHeaderResizeType _operation;
        private double _initialAdjustment;
        private double _initialOffset;
        // these are the maximum adjustments to the original height/width
        private double _maxNearAdjustment;
        /// <summary>
        /// Never negative: the most the item can grow before reaching the view's maximum item
        /// extent.
        /// </summary>
        private double _maxFarAdjustment;
        // the last position of the mouse as we potentially update the header
        private double _lastOffset;
        /// <summary>
        /// Index into ItemPositions of the item being resized, or of the next item for unhide;
        /// negative when that item lies past the existing positions.
        /// </summary>
        private int _itemPositionIndex;
        private IList<WorksheetItemPosition> _nextVisibleItems;
        private bool _isAutoSizeOperation;
        private bool _isUnhideOperation;
        /// <summary>
        /// Set while the mouse is outside the control bounds, so the preview shows the original
        /// layout and mouse up applies nothing.
        /// </summary>
        private bool _forceNoOp;

        #endregion //Member Variables

        #region Constructor
        internal SpreadsheetHeaderResizeOperation(SpreadsheetHeaderResizeType operation)
        {
            _operation = operation;
            // Unhide grows a zero-extent item placed before the next visible one, instead of
            // growing the item's own extent.
            _isUnhideOperation = operation == SpreadsheetHeaderResizeType.Unhide;
            _isAutoSizeOperation = operation == SpreadsheetHeaderResizeType.AutoSize;
        } 
        #endregion //Constructor

        #region Base Class Overrides

        #region AllowScrollColumns
        protected override bool AllowScrollColumns
        {
            get
            {
                // we don't allow any scrolling in the header
                return false;
            }
        }
        #endregion // AllowScrollColumns

        #region AllowScrollRows
        protected override bool AllowScrollRows
        {
            get
            {
                // we don't allow any scrolling in the header
                return false;
            }
        }
        #endregion // AllowScrollRows

        #region Cursor
        public override SpreadsheetCursor Cursor
        {
            get
            {
                if (this.IsRowHeader)
                {
                    if (!_isUnhideOperation)
                        return SpreadsheetCursor.ResizeRow;
                    else
                        return SpreadsheetCursor.UnhideRow;
                }
                else
                {
                    if (!_isUnhideOperation)
                        return SpreadsheetCursor.ResizeColumn;
                    else
                        return SpreadsheetCursor.UnhideColumn;
                }
                
            }
        }
        #endregion // Cursor

        #region OnAttached
        protected override void OnAttached(SpreadsheetScrollRegion newView)
        {
            base.OnAttached(newView);
        }
        #endregion // OnAttached

        #region OnCurrentStateChanged
        /// <summary>
        /// Invoked when the <see cref="CurrentState"/> has been changed.
        /// </summary>
        /// <param name="oldState">The previous <see cref="MouseOperationState"/></param>
        /// <param name="newState">The new <see cref="MouseOperationState"/></param>
        protected override void OnCurrentStateChanged(MouseOperationState oldState, MouseOperationState newState)
        {
            base.OnCurrentStateChanged(oldState, newState);

            switch (newState)
            {
                // Clearing ItemBeingResized when the operation ends or is cancelled removes the
                // resize edge from the view.
                case MouseOperationState.NotStarted:
                case MouseOperationState.Cancelling:
                    this.View.ItemBeingResized = null;
                    break;
            }
        }
        #endregion // OnCurrentStateChanged

        #region OnMouseDownOverride
        protected override bool OnMouseDownOverride(Synetors.Controls.Primitives.InputProxy input)
        {
            // Clears any out-of-bounds state left over from a previous drag.
            _forceNoOp = false;

            if (_isAutoSizeOperation)
            {
                // Auto-fit applies at once on press and returns false, so no drag is tracked and
                // mouse move and mouse up do nothing.
                this.PerformAutoSize();
                return false;
            }

            this.View.ItemBeingResized = this.IndexToResize;

            // this is where the mouse is relative to the scrollable area
            Point p = input.GetRelativePoint();

            SpreadsheetScrollRegion view = this.View;
            // The mouse position is divided by the zoom level, so all later offsets are in
            // unzoomed units; at zoom 2, a 200px position becomes 100.
            double offset = (this.IsRowHeader ? p.Y : p.X) / view.ZoomLevel;
            WorksheetItemPosition itemPosition = view.GetItemPosition(this.IndexToResize);
            double existingOffset = view.GetRelativeOffset(itemPosition, false);
            _nextVisibleItems = null;
            // For unhide, the position looked up is the item after the hidden one, since the
            // hidden item has no entry of its own.
            _itemPositionIndex = view.GetItemPositionIndexFromActualIndex(this.IndexToResize + (_isUnhideOperation ? 1 : 0));
            // this is the offset between the edge of the item being resized and the point of the mouse
            _initialAdjustment = offset - existingOffset;
            _initialOffset = offset;
            // Always 0 here: the drag starts with no adjustment.
            _lastOffset = offset - _initialOffset;

            view.ItemBeingResizedRelativeEdge = offset - _initialAdjustment;

            // the minimum is defined as when the offset of the mouse is such that the extent is 0
            _maxNearAdjustment = Math.Min(_initialAdjustment - offset, 0);

            // the resizing of headers is restricted to the maximum extent that can be displayed
            _maxFarAdjustment = view.ConvertItemUnitsToPixels((long)Math.Max(view.MaxItemExtent - itemPosition.Extent + _initialAdjustment, 0));

            // True keeps the operation running so that mouse moves and mouse up reach it.
            return true;
        }
        #endregion // OnMouseDownOverride

        #region OnMouseMove
        protected internal override void OnMouseMove(Synetors.Controls.Primitives.InputProxy input)
        {
            base.OnMouseMove(input);

            // Moves are ignored until the operation has started, such as before a press or after a
            // cancel.
            if (this.CurrentState == MouseOperationState.Started)
                this.OnMouseMoveImpl(input);
        }

        private void OnMouseMoveImpl(Synetors.Controls.Primitives.InputProxy input)
        {
            // this is where the mouse is relative to the scrollable area
            Point p = input.GetRelativePoint();

            SpreadsheetScrollRegion view = this.View;

            // the x or y intercept of the mouse in units
            double offset = (this.IsRowHeader ? p.Y : p.X) / view.ZoomLevel;

            // calculate the delta of how much we want to adjust the header
            double adjustment = offset - _initialOffset;

            // bound the offset to the range specified by the operation where it must stay within the range of 
            // -max etc (i.e. stop reducing once the item has 0 extent and can't adjust any further) and +max 
            // which is the maximum amount we are willing to grow the operation to.
            adjustment = Math.Max(Math.Min(adjustment, _maxFarAdjustment), _maxNearAdjustment);
            
            // if the mouse still has a different y location than last time...
            if (adjustment != _lastOffset)
            {
                // remember where we were so we don't update to it again
                _lastOffset = adjustment;

                // ItemPositions is the committed layout; ActualItemPositions is rebuilt from it on
                // each move, so previews never build on each other.
                var basePositions = view.ItemPositions;
                var actualList = view.ActualItemPositions;

                // Dragging outside the control shows the original layout, and the resize is
                // cancelled unless the mouse comes back inside.
                Rect bounds = this.ControlBounds;
                if (this.IsRowHeader)
                {
                    if (p.Y < bounds.Y || p.Y >= bounds.Bottom)
                    {
                        _forceNoOp = true;
                    }
                    else
                    {
                        _forceNoOp = false;
                    }
                }
                else
                {
                    if (p.X < bounds.X || p.X >= bounds.Right)
                    {
                        _forceNoOp = true;
                    }
                    else
                    {
                        _forceNoOp = false;
                    }
                }

                // When outside the bounds, the edge returns to its mouse-down position.
                View.ItemBeingResizedRelativeEdge = (_forceNoOp ? _initialOffset : offset) - _initialAdjustment;

                actualList.BeginUpdate();
                actualList.Clear();

                // A shrink only happens when the item has an existing position; a shrink past the
                // last position falls back to the original layout.
                if (!_forceNoOp && !CoreUtilities.AreClose(adjustment, 0) &&
                    (adjustment >= 0 || _itemPositionIndex >= 0))
                {
                    // the item is past the existing positions
                    if (_itemPositionIndex < 0)
                    {
                        // Keeps all existing positions and appends one tail entry at the maximum
                        // index, whose extent is the drag distance past the end.
                        actualList.ReInitialize(basePositions);

                        long endOffset;
                        
                        if (basePositions.Count != 0)
                        {
                            var position = basePositions.Last();
                            endOffset = position.End;
                        }
                        else
                        {
                            endOffset = 0;
                        }

                        // Clamped at 0 so that a drag which does not reach beyond the last item
                        // adds an empty tail.
                        double delta = Math.Max(adjustment + view.StartIndexOutOfViewExtent - _initialAdjustment, 0);
                        int tailExtent = (int)view.ConvertPixelsToItemUnits(delta);
                        actualList.Add(new WorksheetItemPosition(view.MaxItemIndex, endOffset, tailExtent));
                    }
                    // for the smaller part
                    else if (adjustment < 0)
                    {
                        // we need to maintain the next visible items
                        if (_nextVisibleItems == null)
                            _nextVisibleItems = view.GetItemsThatWouldFit(this.IndexToResize + 1);

                        // This is the total extent from the first listed item to the mouse, handed
                        // out in order to the items up to and including the one resized. Items
                        // that no longer fit are left out.
                        long delta = view.ConvertPixelsToItemUnits(
                            Math.Max(offset + view.StartIndexOutOfViewExtent - _initialAdjustment, 0));
                        // we want to keep reducing by just the item index we were interested in ...
                        for (int i = 0; i <= _itemPositionIndex; i++)
                        {
                            if (delta <= 0)
                                break;

                            var existing = basePositions[i];
                            // Example: if 150 units remain and the item is 100, it keeps 100 and
                            // 50 carries to the next item.
                            long change = Math.Min(existing.Extent, delta);
                            delta -= change;

                            actualList.Add(new WorksheetItemPosition(existing.Index, existing.Offset, (int)change));
                        }

                        long nextOffset;
                        
                        // after we add the items that we are adjusting
                        if (actualList.Count != 0)
                        {
                            // use the end of the offset of the last one
                            var last = actualList[actualList.Count - 1];
                            nextOffset = last.End;
                        }
                        else
                        {
                            // if we didn't add anything, then start at the offset of the first item
                            nextOffset = basePositions[0].Offset;
                        }
                        
                        // ..and then add the next visible items after them
                        for (int i = 0; i < _nextVisibleItems.Count; i++)
                        {
                            var next = _nextVisibleItems[i];
                            actualList.Add(new WorksheetItemPosition(next.Index, nextOffset, next.Extent));
                            nextOffset += next.Extent;
                        }
                    }
                    // for the bigger part, we'll grow the item and shift the items after it
                    else
                    {
                        // copy all the items leading up to the one we are resizing
                        for (int i = 0; i < _itemPositionIndex; i++)
                        {
                            actualList.Add(basePositions[i]);
                        }

                        // in the unhide operation, we want to start with an item that starts at the same offset 
                        // and has no extent
                        var item = _isUnhideOperation ? 
                            new WorksheetItemPosition(this.IndexToResize, basePositions[_itemPositionIndex].Offset, 0) : 
                            basePositions[_itemPositionIndex];

                        // grow until it reaches
                        long extent = view.ConvertPixelsToItemUnits(adjustment) + item.Extent;
                        actualList.Add(new WorksheetItemPosition(item.Index, item.Offset, (int)extent));

                        // next item needs to go after this one
                        long nextOffset = actualList[actualList.Count - 1].End;

                        // from the next item on, just shift the offsets
                        int startIndex = _isUnhideOperation ? _itemPositionIndex : _itemPositionIndex + 1;
                        for (int i = startIndex; i < basePositions.Count; i++)
                        {
                            var position = basePositions[i];
                            actualList.Add(new WorksheetItemPosition(position.Index, nextOffset, position.Extent));
                            nextOffset += position.Extent;
                        }
                    }
                }
                else
                {
                    // Restores the unchanged layout when there is no change, the mouse is outside,
                    // or a shrink has no position to work from.
                    actualList.ReInitialize(basePositions);
                }

                actualList.EndUpdate();
            }
        }
        #endregion // OnMouseMove

        #region OnMouseUpOverride
        protected override void OnMouseUpOverride(Synetors.Controls.Primitives.InputProxy input)
        {
            if (!_forceNoOp)
            {
                // A drag that ends where it began changes nothing and records no transaction.
                if (!CoreUtilities.AreClose(_lastOffset, 0))
                {
                    if (this.ExecuteInTransaction != null)
                    {
                        bool isRow = this.IsRowHeader;
                        var operation = isRow ? SpreadsheetTransactionOperation.HeaderRowResized : SpreadsheetTransactionOperation.HeaderColumnResized;

                        // When the header belongs to a full row or column selection, every
                        // selected row or column gets the new size.
                        bool updateSelection = ShouldUpdateSelection(this.View.ActiveSelection, isRow, this.IndexToResize);

                        this.ExecuteInTransaction(operation, updateSelection, this.UpdateItems);
                    }
                    else
                    {
                        this.UpdateItems();
                    }
                }
            }
        }
        #endregion // OnMouseUpOverride

        #region OnPreMouseDown
        internal override MouseDownInProgressResult OnPreMouseDown(Synetors.Controls.Primitives.InputProxy proxy)
        {
            // Another press that arrives while this operation is running is ignored.
            return MouseDownInProgressResult.IgnoreMouseDown;
        }
        #endregion // OnPreMouseDown

        #region OnReleased
        protected override void OnReleased(SpreadsheetScrollRegion oldView)
        {
            base.OnReleased(oldView);

            // Clears the resize edge even when the operation ends without a state change.
            oldView.ItemBeingResized = null;
            _forceNoOp = false;
        }
        #endregion // OnReleased
        #endregion // Base Class Overrides
        
        #region Properties

        #region IndexToResize
        internal int IndexToResize { get; set; } 
        #endregion // IndexToResize

        #endregion // Properties

        #region Methods

        #region PerformAutoSize
        private void PerformAutoSize()
        {
            if (this.ExecuteInTransaction != null)
            {
                bool isRow = this.IsRowHeader;
                var operation = isRow ? SpreadsheetTransactionOperation.HeaderRowResized : SpreadsheetTransactionOperation.HeaderColumnResized;

                bool updateSelection = ShouldUpdateSelection(this.View.ActiveSelection, isRow, this.IndexToResize);

                this.ExecuteInTransaction(operation, updateSelection, this.PerformAutoSizeImpl);
            }
            else
            {
                this.PerformAutoSizeImpl();
            }
        }
        #endregion //PerformAutoSize

        #region PerformAutoSizeImpl
        private void PerformAutoSizeImpl()
        {
            // determine if we should update the selection and then do so.
            if (ShouldUpdateSelection(this.View.ActiveSelection, this.IsRowHeader, this.IndexToResize))
            {
                // update the extent
                UpdateSelection(this.View.ActiveSelection, this.IsRowHeader, this.View, -1);
            }
            else
            {
                // we tell this guy to only set this particular item extent on this one item
                this.View.SetItemExtent(-1, this.IndexToResize);
            }
        }
        #endregion //PerformAutoSizeImpl

        #region ShouldUpdateSelection
        /// <summary>
        /// True only when some range contains the index and every range is a full row selection (or
        /// full column selection); a mixed selection resizes only the one item.
        /// </summary>
        private static bool ShouldUpdateSelection(SpreadsheetSelection selection, bool isRow, int indexToResize)
        {
            // assume we want to resize the header first
            bool shouldUpdateSelection = false;

            // determine if any of the ranges fall within the row/col being resized
            foreach (SpreadsheetCellRange range in selection.CellRanges)
            {
                if (isRow)
                {
                    if (range.FirstRow <= indexToResize && indexToResize <= range.LastRow)
                    {
                        shouldUpdateSelection = true;
                        break;
                    }
                }
                else
                {
                    if (range.FirstColumn <= indexToResize && indexToResize <= range.LastColumn)
                    {
                        shouldUpdateSelection = true;
                        break;
                    }
                }
            }

            // if the row/col being resized is within the selected range...
            if (shouldUpdateSelection)
            {
                // ...but not all the ranges are full rows/cols, then we should not update it
                foreach (SpreadsheetCellRange range in selection.CellRanges)
                {
                    if (isRow)
                    {
                        if (!selection.IsRowSelection(range))
                        {
                            shouldUpdateSelection = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!selection.IsColumnSelection(range))
                        {
                            shouldUpdateSelection = false;
                            break;
                        }
                    }
                }
            }

            return shouldUpdateSelection;
        } 
        #endregion // ShouldUpdateSelection

        #region UpdateItems
        private void UpdateItems()
        {
            SpreadsheetSelection selection = this.View.ActiveSelection;

            bool isRow = this.IsRowHeader;
            bool shouldUpdateSelection = ShouldUpdateSelection(selection, isRow, this.IndexToResize);

            SpreadsheetScrollRegion view = this.View;

            // if the amount is greater than 0...
            if (_lastOffset > 0)
            {
                int baseExtent;
                
                // in the regular resize we grow from the existing extent..
                if (!_isUnhideOperation) 
                {
                    var existingPosition = _itemPositionIndex >= 0 ? view.ItemPositions[_itemPositionIndex] : view.GetItemPosition(this.IndexToResize);
                    baseExtent = existingPosition.Extent;
                }
                // ..in the unhide operation we start from 0
                else
                {
                    baseExtent = 0;
                }

                // The pixel drag is converted to item units and added to the base; for unhide the
                // base is 0.
                int newExtent = (int)(baseExtent + view.ConvertPixelsToItemUnits(_lastOffset));

                if (shouldUpdateSelection)
                {
                    UpdateSelection(selection, isRow, view, newExtent);
                }
                else
                {
                    view.SetItemExtent(newExtent, this.IndexToResize);
                }
            }
            // we need to reduce everything from this point
            else
            {
                var itemPositions = view.ItemPositions;
                var actualItemPositions = view.ActualItemPositions;
                // The loops below run up to and including the resized item. With unhide,
                // _itemPositionIndex already points one past it.
                int itemPositionIndex = _isUnhideOperation ? _itemPositionIndex : _itemPositionIndex + 1;

                // if we have a full row or full column...
                if (shouldUpdateSelection)
                {
                    int newExtent = 0;

                    // ...we need to only use the 1 value of the item being resized
                    for (int i = 0; i < actualItemPositions.Count; i++)
                    {
                        var position = actualItemPositions[i];

                        if (position.Index == this.IndexToResize)
                        {
                            // The extent comes from the preview list, so it matches what was shown
                            // while dragging; it stays 0 if the item was squeezed out.
                            newExtent = actualItemPositions[i].Extent;
                            break;
                        }
                    }

                    // let the selection update us
                    UpdateSelection(selection, isRow, view, newExtent);
                }
                else
                {
                    int i = 0;

                    // we want to update those items that we changed before
                    for (; i < itemPositionIndex; i++)
                    {
                        // only update it if the extent changed
                        var basePosition = itemPositions[i];
                        var actualPosition = actualItemPositions[i];

                        // stop at the first item that was not kept in the adjusted positions
                        if (basePosition.Index != actualPosition.Index)
                            break;

                        // Items whose extent is unchanged are skipped, so untouched rows or
                        // columns are not written.
                        if (basePosition.Extent != actualPosition.Extent)
                        {
                            view.SetItemExtent(actualPosition.Extent, actualPosition.Index);
                        }
                    }
                    
                    // the remaining items up to the one being resized are squished to 0
                    for (; i < itemPositionIndex; i++)
                    {
                        var position = itemPositions[i];
                        view.SetItemExtent(0, position.Index);
                    }
                }
            }
        } 
        #endregion // UpdateItems

        #region UpdateSelection
        private static void UpdateSelection(SpreadsheetSelection selection, bool isRow, SpreadsheetScrollRegion view, int newExtent)
        {
            var list = isRow ? selection.AllRows : selection.AllColumns;
            bool full = isRow ? selection.AreAllRowsSelected : selection.AreAllColumnsSelected;

            if (full)
            {
                // When every row or column is selected, one call applies the size to all of them
                // instead of listing each index.
                view.SetItemExtentForAll(newExtent);
            }
            else
            {
                view.SetItemExtentForMany(newExtent, list.ToArray());
            }
        } 
        #endregion // UpdateSelection

        #endregion // Methods
    }
}
