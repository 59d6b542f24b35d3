/*
 * Picks the mouse operation for a row or column header strip from the pointer's coordinate along
 * the strip: a right press opens the context menu, a point near an item boundary resizes or
 * unhides, and any other point over an item selects it. A left double-click outside edit mode
 * swaps both the resize and unhide choices for the autosize operation, so the same boundary tests
 * then autosize. Resizing and unhiding are offered only when the control allows header resizing
 * and is not editing. Operations are created once and reused, with IndexToResize or
 * HotTrackedItemIndex set just before each is returned.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Synetors.Calculations;
using Synetors.Calculations.Engine;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents;
using Synetors.Documents.Excel;
using Synetors.Controls.Menus;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetScrollRegionPanel : SpreadsheetElementLayerContainer<SpreadsheetScrollRegion>
	{
		#region Member Variables

		private SpreadsheetHeaderSelectionOperation _selectionOperation;
		private SpreadsheetHeaderResizeOperation _resizeOperation;
		private SpreadsheetHeaderResizeOperation _unhideOperation;
		private SpreadsheetHeaderResizeOperation _autoSizeOperation;
		private SpreadsheetHeaderContextMenuOperation _contextMenuOperation;

		private ScrollInfoTouchHelper _scrollTouchHelper;

		#endregion // Member Variables

		#region Constructor
		internal SpreadsheetScrollRegionPanel(SpreadsheetScrollRegion scrollRegion)
			: base(scrollRegion)
		{
			_selectionOperation = new SpreadsheetHeaderSelectionOperation();
			_resizeOperation = new SpreadsheetHeaderResizeOperation(SpreadsheetHeaderResizeType.Resize);
			_unhideOperation = new SpreadsheetHeaderResizeOperation(SpreadsheetHeaderResizeType.Unhide);
			_autoSizeOperation = new SpreadsheetHeaderResizeOperation(SpreadsheetHeaderResizeType.AutoSize);
			_contextMenuOperation = new SpreadsheetHeaderContextMenuOperation();
		}
		#endregion

		#region Private Properties

		internal override XamSpreadsheet Control { get { return ((XamSpreadsheetSelection)this.View.ActiveSelection).Control; } }

		#endregion // Private Properties

		#region Methods

		internal override SpreadsheetMouseOperation<SpreadsheetScrollRegion> GetMouseOperation(MouseEventArgs e)
		{
			Point p = e.GetPosition(this);

			SpreadsheetScrollRegion scrollRegion = this.View;

			bool isRow = scrollRegion is SpreadsheetRowScrollRegion;
			// The pointer's coordinate along the strip: Y for rows, X for columns.
			double minPosition = isRow ? p.Y : p.X;

			// Item boundaries; the span from positions[i - 1] to positions[i] belongs to
			// ItemPositions[i - 1].
			double[] positions = scrollRegion.GetRelativeItemPositions(true, false);

			// Grab widths before and after a boundary; narrow items shrink them in the loop below.
			double resizeTolerance = 8;
			double reopenTolerance = 7;
			
			XamSpreadsheet control = this.Control;

			bool canResizeCell = control != null && control.CanResizeHeader(isRow);

			bool isInEditMode = control != null && control.IsInEditMode;

			SpreadsheetHeaderResizeOperation unhideOp = _unhideOperation;
			SpreadsheetHeaderResizeOperation resizeOp = _resizeOperation;
			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			if (mouseButtonEventArgs != null &&
				!isInEditMode &&
				mouseButtonEventArgs.ButtonState == MouseButtonState.Pressed &&
				mouseButtonEventArgs.ChangedButton == MouseButton.Left &&
				mouseButtonEventArgs.ClickCount == 2)
			{
				// Both slots now point at the autosize operation, so every boundary match below
				// yields autosizing.
				unhideOp = resizeOp = _autoSizeOperation;
			}

			if (mouseButtonEventArgs != null &&
				mouseButtonEventArgs.ButtonState == MouseButtonState.Pressed &&
				mouseButtonEventArgs.ChangedButton == MouseButton.Right)
			{
				return _contextMenuOperation;
			}

			// With nothing laid out and no earlier visible item, only a point within
			// reopenTolerance of the start can unhide, and it targets MaxItemIndex.
			if (positions.Length == 0)
			{
				if (scrollRegion.PreviousVisibleItemIndex == null)
				{
					if (canResizeCell && minPosition < reopenTolerance)
					{
						unhideOp.IndexToResize = scrollRegion.MaxItemIndex;
						return unhideOp;
					}

					return null;
				}
			}

			// Finds the first boundary past the pointer. With positions 0, 50, 100, 160 and the
			// pointer at 103, index 3 matches: minOffset is 3, maxOffset 57 and the width 60.
			for (int index = 1; index < positions.Length; index++)
			{
				if (minPosition < positions[index]) 
				{
					double maxOffset = positions[index] - minPosition;
					double minOffset = minPosition - positions[index - 1];
					double cellWidth = positions[index] - positions[index - 1];

					// For items under 30 wide both tolerances become a quarter of the width with a
					// floor of 1; a width of 20 gives 5, a width of 2 gives 1.
					if (cellWidth < 30)
					{
						resizeTolerance = Math.Max(cellWidth * 0.25, 1);
						reopenTolerance = Math.Max(cellWidth * 0.25, 1);
					}

					if (canResizeCell && !isInEditMode)
					{
						if (minOffset < resizeTolerance)
						{
							// Near the item's leading edge: a hidden item before it is unhidden,
							// targeting the index just before this item's.
							if (scrollRegion.IsPreviousItemHidden(index - 1, false))
							{
								unhideOp.IndexToResize = scrollRegion.ItemPositions[index - 1].Index - 1;
								return unhideOp;
							}
							else if (index != 1)
							{
								// Otherwise the previous item is resized; index 1 is the first
								// laid-out item, which has nothing before it, so its leading edge
								// falls through to selection.
								resizeOp.IndexToResize = scrollRegion.ItemPositions[index - 2].Index;
								return resizeOp;
							}
						}
						else if (maxOffset < reopenTolerance)
						{
							// Near the trailing edge, the item itself is resized.
							resizeOp.IndexToResize = scrollRegion.ItemPositions[index - 1].Index;
							return resizeOp;
						}
					}

					// Fire off the selection operation
					if(this.IsMouseOver)
					    _selectionOperation.HotTrackedItemIndex = scrollRegion.ItemPositions[index - 1].Index;
                    else
                        _selectionOperation.HotTrackedItemIndex = null;
					// Any point inside an item that no boundary test claimed selects; the
					// hot-tracked index is kept only while the mouse is over this panel.
					return _selectionOperation;
				}
			}

			if (canResizeCell && !isInEditMode)
			{
				// Past the last boundary, trailing hidden items can be unhidden only when nothing
				// visible follows and the last laid-out item is below MaxItemIndex.
				if (scrollRegion.NextVisibleItemIndex == null)
				{
					if (scrollRegion.ItemPositions.Last().Index < scrollRegion.MaxItemIndex)
					{
						unhideOp.IndexToResize = scrollRegion.MaxItemIndex;
						return unhideOp;
					}
				}
			}

			return null;
		}

		protected override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			base.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion // Methods

		#region TouchSupport Properties

		internal override ScrollInfoTouchHelper TouchHelper
		{
			get
			{
				// Created on first use; only one of the two casts is non-null, matching the
				// region's kind.
				if(_scrollTouchHelper == null)
					_scrollTouchHelper = new SpreadsheetTouchScrollHelper(View as SpreadsheetRowScrollRegion, View as SpreadsheetColumnScrollRegion);

				return _scrollTouchHelper;
			}
		}

		#endregion // TouchSupport Properties
	}
}
