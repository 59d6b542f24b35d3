/*
 * Chooses the mouse operation for a row or column header strip: selection, resize, unhide,
 * auto-size or context menu. GetMouseOperation reads the pointer coordinate along the region's
 * axis (Y for rows, X for columns), finds the header item under it, and checks whether it is close
 * enough to an item boundary to resize or unhide. The operation instances are created once and
 * reused. Each call sets IndexToResize or HotTrackedItemIndex on the shared instance before
 * returning it.
 */
#region Using directives

using System;
using Synetors.Controls.Core;
using Synetors.Documents.Excel;

#endregion // Using directives

namespace Synetors.Controls.Grids.Core
{
    #region SpreadsheetScrollRegionLayerContainer

    internal class SpreadsheetScrollRegionLayerContainer : SpreadsheetLayerContainer<SpreadsheetScrollRegion>
    {
        #region Member Variables

        private SpreadsheetHeaderSelectionOperation _selectionOperation;

        private SpreadsheetHeaderResizeOperation _resizeOperation;
        private SpreadsheetHeaderResizeOperation _unhideOperation;
        private SpreadsheetHeaderResizeOperation _autoSizeOperation;
        private SpreadsheetHeaderContextMenuOperation _contextMenuOperation;

        #endregion // Member Variables

        #region Constructor

        internal SpreadsheetScrollRegionLayerContainer( SpreadsheetScrollRegion scrollRegion, ISpreadsheetLayerContainerOwner owner )
            : base( scrollRegion, owner )
        {
            this._selectionOperation = new SpreadsheetHeaderSelectionOperation();

            _resizeOperation = new SpreadsheetHeaderResizeOperation( SpreadsheetHeaderResizeType.Resize );
            _unhideOperation = new SpreadsheetHeaderResizeOperation( SpreadsheetHeaderResizeType.Unhide );
            // After a double-click, a single auto-size instance stands in for both resize and
            // unhide, so setting its IndexToResize serves either role.
            _autoSizeOperation = new SpreadsheetHeaderResizeOperation( SpreadsheetHeaderResizeType.AutoSize );
            _contextMenuOperation = new SpreadsheetHeaderContextMenuOperation();
        }

        #endregion // Constructor

        #region Control

        internal override Spreadsheet Control
        {
            get { return this.View.ActiveSelection.Spreadsheet; }
        }

        #endregion // Control

        #region GetMouseOperation

        internal override SpreadsheetMouseOperation<SpreadsheetScrollRegion> GetMouseOperation( InputProxy proxy )
        {
            System.Windows.Point point = proxy.GetRelativePoint();

            SpreadsheetScrollRegion scrollRegion = this.View;
            bool isRowSR = scrollRegion is SpreadsheetRowScrollRegion;
            double position = isRowSR ? point.Y : point.X;
            // Boundary positions of the visible header items, relative to this region; the loop
            // below reads this array in step with ItemPositions by the same index.
            double[] headerItemPositions = scrollRegion.GetRelativeItemPositions( true, false );

            // Select item
            double distanceToPrev = 8;
            double distanceToNext = 7;

            Spreadsheet spreadsheet = this.Control;
            bool inEditMode = null != spreadsheet && spreadsheet.IsInEditMode;
            // Without a control, resizing is treated as disallowed.
            bool resizingAllowed = null != spreadsheet && spreadsheet.CanResizeHeader( isRowSR );

            SpreadsheetHeaderResizeOperation unhideOperation = _unhideOperation;
            SpreadsheetHeaderResizeOperation resizeOperation = _resizeOperation;
            // On a left double-click outside edit mode, whichever of resize or unhide is chosen
            // below becomes an auto-size of the same index.
            if ( !inEditMode && proxy.IsInputContactPressed() && InputContactChangeType.MouseLeftButton == proxy.GetChangeType() && 2 == proxy.GetInputClickCount() )
            {
                resizeOperation = _autoSizeOperation;
                unhideOperation = _autoSizeOperation;
            }

            if ( proxy.IsInputContactPressed() && InputContactChangeType.MouseRightButton == proxy.GetChangeType() )
                return _contextMenuOperation;

            // First check to see if the position is on the start boundary for the first item
            if ( 0 == headerItemPositions.Length && !scrollRegion.PreviousVisibleItemIndex.HasValue )
            {
                if ( resizingAllowed && position < distanceToNext )
                {
                    unhideOperation.IndexToResize = scrollRegion.MaxItemIndex;
                    return unhideOperation;
                }

                return null;
            }

            if ( 0 < headerItemPositions.Length )
            {
                // Item quadrangle to the left of first boundary
                for ( int i = 1; i < headerItemPositions.Length; ++i )
                {
                    if ( position < headerItemPositions[i] )
                    {
                        double distanceToNextBoundary = headerItemPositions[i] - position;
                        double distanceFromPrevBoundary = position - headerItemPositions[i - 1];
                        double boundaryDistance = headerItemPositions[i] - headerItemPositions[i - 1];
                        // Items narrower than 30 get hot zones of a quarter of their width, but at
                        // least 1. For example, width 20 gives 5 on each side and width 2 gives 1.
                        if ( 30 > boundaryDistance )
                        {
                            distanceToPrev = Math.Max( boundaryDistance * 0.25, 1 );
                            distanceToNext = Math.Max( boundaryDistance * 0.25, 1 );
                        }

                        // Auto-sizing is honored only when resizing is on.
                        // 
                        if ( resizingAllowed && !inEditMode )                        
                        {
                            // Near the item's start, this unhides the hidden item just before it,
                            // or else resizes the previous visible item. For the first item (i =
                            // 1) with nothing hidden before it, control falls through to
                            // selection.
                            if ( distanceFromPrevBoundary < distanceToPrev )
                            {
                                if ( scrollRegion.IsPreviousItemHidden( i - 1, false ) )
                                {
                                    unhideOperation.IndexToResize = scrollRegion.ItemPositions[i - 1].Index - 1;
                                    return unhideOperation;
                                }
                                else if ( 1 != i )
                                {
                                    resizeOperation.IndexToResize = scrollRegion.ItemPositions[i - 2].Index;
                                    return resizeOperation;
                                }
                            }
                            else if ( distanceToNextBoundary < distanceToNext )
                            {
                                resizeOperation.IndexToResize = scrollRegion.ItemPositions[i - 1].Index;
                                return resizeOperation;
                            }
                        }

                        // Hot tracking is set only while the owner reports the mouse over the
                        // control, and is cleared otherwise.
                        if ( this.Owner.IsMouseOver() )
                            _selectionOperation.HotTrackedItemIndex = scrollRegion.ItemPositions[i - 1].Index;
                        else
                            _selectionOperation.HotTrackedItemIndex = null;
                            
                        return _selectionOperation;
                    }
                }
            }

            // Reached when no boundary past the pointer was found. If there is no further visible
            // item and the last shown index is below MaxItemIndex, the trailing hidden items can
            // be unhidden.
            if ( resizingAllowed && !inEditMode )
            {
                if ( !scrollRegion.NextVisibleItemIndex.HasValue )
                {
                    if ( System.Linq.Enumerable.Last( scrollRegion.ItemPositions ).Index < scrollRegion.MaxItemIndex )
                    {
                        // Follow the pattern that CanResizeHeader() call is used to determine whether we
                        // need to use the unhide or the resize operation. We should always call the CanResizeHeader
                        // method before using resize or the unhide operations because there are many different
                        // conditions on what should be allowed to be resized and what shouldn't.
                        // 
                        unhideOperation.IndexToResize = scrollRegion.MaxItemIndex;
                        return unhideOperation;
                    }
                }
            }

            // Anywhere else, no header operation applies.
            return null;
        }

        #endregion // GetMouseOperation
    }

    #endregion // SpreadsheetScrollRegionLayerContainer
}
