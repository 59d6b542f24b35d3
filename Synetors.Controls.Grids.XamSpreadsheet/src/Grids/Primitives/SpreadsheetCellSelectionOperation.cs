/*
 * Runs mouse interaction over the cell area of a spreadsheet pane. A press resets, adds to or
 * extends the active selection, depending on Shift and Ctrl or the selection's CellSelectionMode,
 * and dragging extends the selection further. While no press is active, hovering tracks the
 * hyperlink under the pointer's text and schedules a delayed tooltip for the hovered cell. A
 * release follows the hyperlink only if it is the same one that was pressed and the hold timer has
 * not fired. The hyperlink under the mouse, the ignore flag, the Shift/Ctrl flag and the owner's
 * edit mode all feed UpdateResolvedCursor, which raises a change only when the cursor really
 * differs. OnAttached hooks the owner state and OnReleased unhooks it and clears all transient
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetCellSelectionOperation : SpreadsheetPaneMouseOperation
	{
		#region Private Members

		/// <summary>
		/// Delay handed to the hold timer started on a press over a hyperlink; when it fires before
		/// release, the release no longer visits the link.
		/// </summary>
		private const int HYPERLINK_TIMEOUT_DELAY = 1000;

		private WorksheetHyperlink _hyperlinkUnderMouse;
		/// <summary>
		/// True while the last seen input has Shift or Ctrl down; it turns off the hyperlink
		/// cursor.
		/// </summary>
		private bool _modifiersDisallowHyperlinks;
		/// <summary>
		/// Set by the hold timer; cleared when the state returns to None, on mouse up, and whenever
		/// the hyperlink under the mouse changes.
		/// </summary>
		private bool _ignoreHyperlink;
		private KeyEventTracker _keyTracker;
		/// <summary>
		/// Last input seen while attached; the tooltip timer rereads the pointer position from it,
		/// and UpdateModifierKey reads its modifiers.
		/// </summary>
		private InputProxy _lastInputProxy;
		private SpreadsheetOwnerState _ownerState;
		private IPropertyChangeListener _listener;
		private TimedOperation _hyperlinkTimeoutOperation;
		private Point _lastMouseDownPoint;
		/// <summary>
		/// Version of the view's CellTextArrangeVersion that _cachedTextLocations was built for.
		/// </summary>
		private int _cachedCellTextLayoutVersion;
		/// <summary>
		/// Rectangle of rendered text per cell (merged cells keyed by their start cell), used to
		/// limit hyperlink hits to the text itself.
		/// </summary>
		private Dictionary<SpreadsheetCell, Rect> _cachedTextLocations;
		/// <summary>
		/// Cell whose tooltip is pending or shown; null means none, so the next hover starts a new
		/// one.
		/// </summary>
		private SpreadsheetCell? _toolTipCell;
		private TimedOperation _toolTipDelay;
		private SpreadsheetCursor _cursorResolved = SpreadsheetCursor.SelectMode;

		#endregion // Private Members

		#region Constructor

		internal SpreadsheetCellSelectionOperation()
		{
			// Routes owner-state property changes through the static overload to the virtual
			// instance handler.
			_listener = new PropertyChangeListener<SpreadsheetCellSelectionOperation>(this, new Action<SpreadsheetCellSelectionOperation, object, string, object>(OnPrivateSubObjectPropertyChanged), false);
			_cachedTextLocations = new Dictionary<SpreadsheetCell, Rect>();
		}

		#endregion // Constructor

		#region Overrides

		#region AllowScrollColumns

		protected override bool AllowScrollColumns
		{
			get
			{
				// Scrolling is allowed only when this pane shares its column region with the
				// active pane, so panes not linked to it stay put.
				return this.View.ColumnScrollRegion == this.View.ColumnScrollRegion.SheetPaneOwner.ActivePane.ColumnScrollRegion;
			}
		}

		#endregion // AllowScrollColumns

		#region AllowScrollRows

		protected override bool AllowScrollRows
		{
			get
			{
				return this.View.RowScrollRegion == this.View.RowScrollRegion.SheetPaneOwner.ActivePane.RowScrollRegion;
			}
		}

		#endregion // AllowScrollRows

		#region Cursor

		public override SpreadsheetCursor Cursor
		{
			get { return _cursorResolved; }
		}

		#endregion // Cursor

		#region OnAttached

		protected override void OnAttached(SpreadsheetPane newView)
		{
			// Hooks the owner state, whose IsInEditMode changes reach
			// OnPrivateSubObjectPropertyChanged and update the cursor.
			this.SpreadsheetOwnerState = newView.Owner.SpreadsheetOwnerState;
			base.OnAttached(newView);
		}

		#endregion // OnAttached

		#region OnCurrentStateChanged

		protected override void OnCurrentStateChanged(MouseOperationState oldState, MouseOperationState newState)
		{
			// Returning to idle ends any press, so the hold timer and the ignore flag are reset
			// for the next click.
			if (newState == MouseOperationState.None)
			{
				this.CancelHyperlinkTimeoutDelay();
				_ignoreHyperlink = false;
			}

			// The key tracker runs only while idle over a hyperlink; this switches it on or off to
			// match the new state.
			this.VerifyModifyKeyTracker();
			base.OnCurrentStateChanged(oldState, newState);
		}

		#endregion // OnCurrentStateChanged

		#region OnMouseDown

		protected override bool OnMouseDownOverride(InputProxy input)
		{
			this.UpdateLastInputProxyCache(input);

			Point pos = input.GetRelativePoint();
			// Pointer coordinates are divided by zoom to get unzoomed sheet offsets, e.g. x = 300
			// at zoom 2 looks up offset 150.
			double zoomFactor = this.View.RowScrollRegion.ZoomLevel;
			WorksheetItemPosition currentColumn = this.View.ColumnScrollRegion.GetItemFromRelativeOffset(pos.X / zoomFactor);
			WorksheetItemPosition currentRow = this.View.RowScrollRegion.GetItemFromRelativeOffset(pos.Y / zoomFactor);

			SpreadsheetSelection selection = this.View.RowScrollRegion.ActiveSelection;
			_lastMouseDownPoint = pos;

			// If the active selection refuses to start a new mouse-down, the press is not handled.
			if (selection.OnBeforeSelectionMouseDown() == false)
				return false;

			ModifierKeys modifiers = input.GetModifierKeys();

			SpreadsheetCell activatedCell = new SpreadsheetCell(currentRow.Index, currentColumn.Index);
			SpreadsheetCellRange activatedCellRange = this.View.Owner.GetCellRange(activatedCell);

			SpreadsheetCellSelectionMode selectionMode = selection.CellSelectionMode;
			bool canSelectCell = this.View.Owner.CanSelect(activatedCell);
			// Shift or ExtendSelection mode extends, and Ctrl or AddToSelection mode adds; the
			// modes act like held keys.
			bool expandSelection = (modifiers & ModifierKeys.Shift) != 0 ||
				selectionMode == SpreadsheetCellSelectionMode.ExtendSelection;
			bool expandRange = (modifiers & ModifierKeys.Control) != 0 ||
				selectionMode == SpreadsheetCellSelectionMode.AddToSelection;

			bool selectionChanged = false;
			WorksheetHyperlink hyperlink = null;

			// Equal flags mean a plain click or Shift+Ctrl, and both start a fresh selection; only
			// the plain click looks up a hyperlink.
			if (expandRange == expandSelection)
			{
				if (this.ActivatePane() == false)
					return false;

				if (expandRange == false)
					hyperlink = this.GetHyperlink(pos, ref currentColumn, ref currentRow);

				// Read again after activation so that the reset applies to whichever selection is
				// active by then.
				selection = this.View.RowScrollRegion.ActiveSelection;
				if (canSelectCell)
					selectionChanged = selection.ResetSelection(activatedCellRange.UpperLeft);
			}
			else if (canSelectCell)
			{
				// Ctrl adds a new range at the cell; Shift extends from the active cell and is
				// skipped when the click lands on the active cell itself.
				if (expandRange)
					selectionChanged = selection.AddActiveCellRange(activatedCell);
				else if (activatedCell != selection.ActiveCell)
					selectionChanged = selection.ExtendActiveCellRange(activatedCell, true);
			}

			// Modified clicks leave hyperlink null, which clears any link remembered from
			// hovering.
			this.HyperlinkUnderMouse = hyperlink;
			this.UpdateResolvedCursor();

			// Arms the hold timer; a press held past HYPERLINK_TIMEOUT_DELAY turns into a plain
			// selection click.
			if (this.HyperlinkUnderMouse != null)
				this.StartHyperlinkTimeoutDelay();

			return selectionChanged;
		}

		#endregion // OnMouseDown

		#region OnMouseMove

		protected internal override void OnMouseMove(InputProxy input)
		{
			this.UpdateLastInputProxyCache(input);

			Point pos = input.GetRelativePoint();
			SpreadsheetPane pane = this.View;
			double zoomFactor = pane.RowScrollRegion.ZoomLevel;
			WorksheetItemPosition currentColumn = pane.ColumnScrollRegion.GetItemFromRelativeOffset(pos.X / zoomFactor);
			WorksheetItemPosition currentRow = pane.RowScrollRegion.GetItemFromRelativeOffset(pos.Y / zoomFactor);
			SpreadsheetSelection selection = pane.RowScrollRegion.ActiveSelection;

			// Hover path, only while idle: update the hyperlink under the text and manage the
			// tooltip.
			if (this.CurrentState == MouseOperationState.None)
			{
				int relativeRow, relativeCol;
				this.HyperlinkUnderMouse = this.GetHyperlink(pos, ref currentColumn, ref currentRow, out relativeRow, out relativeCol);

				// Cell arrays are indexed one above the position index, as in every lookup of this
				// class.
				SpreadsheetCellValueInfo valueInfo = pane.CellValueArray[relativeRow + 1, relativeCol + 1];
				// A merged cell is keyed by its start cell, so moving within one merged area does
				// not restart the tooltip.
				SpreadsheetCell cell = valueInfo != null && valueInfo.IsMergedCell
					? new SpreadsheetCell(valueInfo.StartRowIndex, valueInfo.StartColumnIndex)
					: new SpreadsheetCell(currentRow.Index, currentColumn.Index);

				// Tooltip work runs only when the hovered cell changes: hide the old one, remember
				// the new cell, and arm the timer if there is something to show.
				if (_toolTipCell.HasValue == false || _toolTipCell.Value != cell)
				{
					this.HideToolTip();
					_toolTipCell = cell;

					SpreadsheetToolTipType toolTipType;
					if (this.GetToolTip(relativeRow, relativeCol, out toolTipType) != null)
					{
						// Hyperlink tooltips wait until the pointer is over the link text;
						// clipped-value and date tooltips show anywhere in the cell.
						if (SpreadsheetUtilities.IsHyperlinkToolTip(toolTipType) == false || this.HyperlinkUnderMouse != null)
							this.StartToolTipTimer();
					}
				}
			}

			// While dragging, the selection grows to the raw cell under the pointer, provided the
			// owner allows selecting it.
			if (this.CurrentState == MouseOperationState.Started)
			{
				SpreadsheetCell cell = new SpreadsheetCell(currentRow.Index, currentColumn.Index);

				if (pane.Owner.CanSelect(cell))
					selection.ExtendActiveCellRange(cell, true);
			}

			this.UpdateResolvedCursor();

			base.OnMouseMove(input);
		}

		#endregion // OnMouseMove

		#region OnMouseUp

		protected override void OnMouseUpOverride(InputProxy input)
		{
			this.UpdateLastInputProxyCache(input);
			// The tooltip is hidden first on every release.
			this.HideToolTip();

			Point pos = input.GetRelativePoint();
			double zoomFactor = this.View.RowScrollRegion.ZoomLevel;
			WorksheetItemPosition currentColumn = this.View.ColumnScrollRegion.GetItemFromRelativeOffset(pos.X / zoomFactor);
			WorksheetItemPosition currentRow = this.View.RowScrollRegion.GetItemFromRelativeOffset(pos.Y / zoomFactor);

			// Hit-tests again at the release point to compare with the link armed on press.
			WorksheetHyperlink hyperlink = this.GetHyperlink(pos, ref currentColumn, ref currentRow);

			// The link is visited only with owner state present, a link armed on press, the hold
			// timer not fired, and the same link at release. A press on link A released over link
			// B only moves tracking to B.
			if (_ownerState != null && this.HyperlinkUnderMouse != null && _ignoreHyperlink == false && hyperlink == this.HyperlinkUnderMouse)
			{
				if (_ownerState.VisitHyperlinkAction != null)
					_ownerState.VisitHyperlinkAction(hyperlink);
			}
			else
			{
				this.HyperlinkUnderMouse = hyperlink;
			}

			// Clears press-related hyperlink state and rereads modifiers for the hover that
			// follows.
			this.CancelHyperlinkTimeoutDelay();
			_ignoreHyperlink = false;
			this.UpdateModifierKey();
			this.UpdateResolvedCursor();
		}

		#endregion // OnMouseUp

		#region OnPreMouseDown

		internal override MouseDownInProgressResult OnPreMouseDown(InputProxy proxy)
		{
			this.UpdateLastInputProxyCache(proxy);
			// The input is cached before the press is declined with CancelOperationAndSkip, so
			// later hovers and tooltips use current input.
			return MouseDownInProgressResult.CancelOperationAndSkip;
		}

		#endregion // OnPreMouseDown

		#region OnReleased

		protected override void OnReleased(SpreadsheetPane oldView)
		{
			// A null proxy also resets the modifier flag, so the cursor computed two lines down
			// starts clean.
			this.UpdateLastInputProxyCache(null);
			this.HyperlinkUnderMouse = null;
			this.UpdateResolvedCursor();
			// Detaches the owner-state listener hooked in OnAttached.
			this.SpreadsheetOwnerState = null;
			this.HideToolTip();

			base.OnReleased(oldView);
		}

		#endregion // OnReleased

		#endregion // Overrides

		#region Private Properties

		#region HyperlinkUnderMouse

		private WorksheetHyperlink HyperlinkUnderMouse
		{
			get { return _hyperlinkUnderMouse; }
			// Setting the same link does nothing. A new value resets the ignore flag, re-evaluates
			// the key tracker and hides the tooltip.
			set
			{
				if (value != _hyperlinkUnderMouse)
				{
					_ignoreHyperlink = false;
					_hyperlinkUnderMouse = value;
					this.VerifyModifyKeyTracker();
					this.HideToolTip();
				}
			}
		}

		#endregion // HyperlinkUnderMouse

		#region SpreadsheetOwnerState

		private SpreadsheetOwnerState SpreadsheetOwnerState
		{
			get { return _ownerState; }
			set
			{
				// Assigned through the listener helper with _listener, which is how owner-state
				// changes reach this class.
				PropertyChangeListenerList.ManageListenerHelper<SpreadsheetOwnerState>(ref _ownerState, value, _listener, true);
			}
		}

		#endregion // SpreadsheetOwnerState

		#endregion // Private Properties

		#region Methods

		#region CancelHyperlinkTimeoutDelay

		private void CancelHyperlinkTimeoutDelay()
		{
			// The field is nulled before Cancel, so the timer callback, which also calls this
			// method, finds nothing left to cancel.
			TimedOperation operation = _hyperlinkTimeoutOperation;
			_hyperlinkTimeoutOperation = null;

			if (operation != null)
				operation.Cancel();
		}

		#endregion // CancelHyperlinkTimeoutDelay

		#region DisableModifierKeyTracker

		private void DisableModifierKeyTracker()
		{
			if (_keyTracker != null)
			{
				_keyTracker.Deactivate();
				_keyTracker.KeyEvent -= new KeyEventHandler(this.OnKeyTrackerKeyEvent);
				_keyTracker = null;
			}
		}

		#endregion // DisableModifierKeyTracker

		#region EnableModifierKeyTracker

		/// <summary>
		/// Idempotent, and needs an attached view. Key events then refresh the Shift/Ctrl flag and
		/// the cursor without a mouse move.
		/// </summary>
		private void EnableModifierKeyTracker()
		{
			if (_keyTracker == null && this.View != null)
			{
				_keyTracker = new KeyEventTracker();
				_keyTracker.KeyEvent += new KeyEventHandler(this.OnKeyTrackerKeyEvent);
				_keyTracker.Activate();
			}
		}

		#endregion // EnableModifierKeyTracker

		#region GetHyperlink

		private WorksheetHyperlink GetHyperlink(Point relativeMousePosition, ref WorksheetItemPosition col, ref WorksheetItemPosition row)
		{
			int relativeRow, relativeCol;
			return this.GetHyperlink(relativeMousePosition, ref col, ref row, out relativeRow, out relativeCol);
		}

		/// <summary>
		/// Maps the actual row and column to position indices in the visible arrays and returns
		/// null when either is negative. It then returns the hyperlink stored for that cell, except
		/// when a cached text rectangle exists for the cell (or its merged start) and the point
		/// lies outside it. Cells without a cached rectangle therefore count the whole cell as the
		/// link.
		/// </summary>
		private WorksheetHyperlink GetHyperlink(Point relativeMousePosition, ref WorksheetItemPosition col, ref WorksheetItemPosition row, out int relativeRow, out int relativeCol)
		{
			// Refreshes the text-rectangle cache before any hit test uses it.
			this.VerifyCachedTextLocations();

			relativeRow = this.View.RowScrollRegion.GetItemPositionIndexFromActualIndex(row.Index);
			relativeCol = this.View.ColumnScrollRegion.GetItemPositionIndexFromActualIndex(col.Index);

			if (relativeCol < 0 || relativeRow < 0)
				return null;

			WorksheetHyperlink hyperlink = this.View.HyperlinkArray[relativeRow + 1, relativeCol + 1];
			SpreadsheetCellValueInfo valueInfo = this.View.CellValueArray[relativeRow + 1, relativeCol + 1];

			if (valueInfo != null)
			{
				int rowIndex = row.Index;
				int columnIndex = col.Index;

				if (valueInfo.IsMergedCell)
				{
					rowIndex = valueInfo.StartRowIndex;
					columnIndex = valueInfo.StartColumnIndex;
				}

				Rect textRect;
				if (_cachedTextLocations.TryGetValue(new SpreadsheetCell(rowIndex, columnIndex), out textRect) && textRect.Contains(relativeMousePosition) == false)
					return null;
			}

			return hyperlink;
		}

		#endregion // GetHyperlink

		#region GetToolTip

		/// <summary>
		/// Returns the first match in priority order: the hyperlink's own ToolTip, then a
		/// resource-formatted default built from the unescaped target address, then, for cells
		/// showing hashes, an invalid-date message or the cell's full text from the owner.
		/// Otherwise it returns null with type ClippedValue.
		/// </summary>
		internal object GetToolTip(int relativeRow, int relativeColumn, out SpreadsheetToolTipType type)
		{
			SpreadsheetPane pane = this.View;

			if (pane != null)
			{
				WorksheetHyperlink hyperlink = pane.HyperlinkArray[relativeRow + 1, relativeColumn + 1];

				if (hyperlink != null)
				{
					if (string.IsNullOrEmpty(hyperlink.ToolTip) == false)
					{
						type = SpreadsheetToolTipType.Hyperlink;
						return hyperlink.ToolTip;
					}

					string targetAddress = hyperlink.TargetAddress;

					if (string.IsNullOrEmpty(targetAddress) == false)
					{
						// Percent-escapes are decoded for display, e.g. "a%20b" becomes "a b".
						targetAddress = Uri.UnescapeDataString(targetAddress);
						type = SpreadsheetToolTipType.HyperlinkDefault;
						return SpreadsheetUtilities.GetResourceString("DefaultHyperlinkToolTip", targetAddress);
					}
				}

				SpreadsheetCellValueInfo valueInfo = pane.CellValueArray[relativeRow + 1, relativeColumn + 1];

				if (valueInfo != null && valueInfo.DisplaysHashes && _ownerState != null)
				{
					if (valueInfo.IsInvalidDateTime)
					{
						type = SpreadsheetToolTipType.InvalidDateTime;
						return SpreadsheetUtilities.GetResourceString("InvalidDateTimeToolTip");
					}

					// Position indices are converted back to actual sheet indices before asking
					// the owner for the cell text.
					WorksheetItemPosition rowPosition = pane.RowScrollRegion.ItemPositions[relativeRow];
					SpreadsheetCell cell = new SpreadsheetCell(rowPosition.Index, pane.ColumnScrollRegion.ItemPositions[relativeColumn].Index);

					type = SpreadsheetToolTipType.ClippedValue;
					return _ownerState.GetCellText(cell);
				}
			}

			type = SpreadsheetToolTipType.ClippedValue;
			return null;
		}

		#endregion // GetToolTip

		#region HideToolTip

		private void HideToolTip()
		{
			// Cancels a pending show, forgets the cell so the next hover rearms, and clears any
			// tooltip on screen.
			if (_toolTipDelay != null)
			{
				_toolTipDelay.Cancel();
				_toolTipDelay = null;
			}

			_toolTipCell = null;
			this.ToolTip = null;
		}

		#endregion // HideToolTip

		#region OnKeyTrackerKeyEvent

		private void OnKeyTrackerKeyEvent(object sender, KeyEventArgs e)
		{
			this.UpdateModifierKey();
			this.UpdateResolvedCursor();
		}

		#endregion // OnKeyTrackerKeyEvent

		#region OnPrivateSubObjectPropertyChanged

		/// <summary>
		/// Only IsInEditMode on the owner state matters here, because edit mode turns off the
		/// hyperlink cursor.
		/// </summary>
		protected virtual void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			if (sender == _ownerState)
			{
				switch (property)
				{
					case "IsInEditMode":
						this.UpdateResolvedCursor();
						break;
				}
			}
		}

		private static void OnPrivateSubObjectPropertyChanged(SpreadsheetCellSelectionOperation owner, object sender, string property, object extraInfo)
		{
			owner.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion // OnPrivateSubObjectPropertyChanged

		#region StartHyperlinkTimeoutDelay

		private void StartHyperlinkTimeoutDelay()
		{
			// An already running timer is left as is, so the hold time counts from the first
			// press.
			if (_hyperlinkTimeoutOperation == null)
			{
				_hyperlinkTimeoutOperation = new TimedOperation(() =>
				{
					_ignoreHyperlink = true;
					this.CancelHyperlinkTimeoutDelay();
					this.UpdateResolvedCursor();
				}, HYPERLINK_TIMEOUT_DELAY);
			}
		}

		#endregion // StartHyperlinkTimeoutDelay

		#region StartToolTipTimer

		private void StartToolTipTimer()
		{
			// Each call restarts the delay, so only the last hovered cell's tooltip can appear.
			if (_toolTipDelay != null)
				_toolTipDelay.Cancel();

			_toolTipDelay = new TimedOperation(() =>
			{
				// Conditions are checked again when the timer fires, and the pointer position is
				// reread from the last input rather than taken from when the timer was scheduled.
				if (_toolTipCell.HasValue && this.View != null && _lastInputProxy != null && this.CurrentState == MouseOperationState.None)
				{
					Point pos = _lastInputProxy.GetRelativePoint();
					double zoomFactor = this.View.RowScrollRegion.ZoomLevel;
					WorksheetItemPosition currentColumn = this.View.ColumnScrollRegion.GetItemFromRelativeOffset(pos.X / zoomFactor);
					WorksheetItemPosition currentRow = this.View.RowScrollRegion.GetItemFromRelativeOffset(pos.Y / zoomFactor);

					int relativeRow = this.View.RowScrollRegion.GetItemPositionIndexFromActualIndex(currentRow.Index);
					int relativeCol = this.View.ColumnScrollRegion.GetItemPositionIndexFromActualIndex(currentColumn.Index);

					SpreadsheetToolTipType toolTipType;
					object toolTip = this.GetToolTip(relativeRow, relativeCol, out toolTipType);

					if (toolTip == null)
					{
						this.HideToolTip();
						return;
					}

					if (SpreadsheetUtilities.IsHyperlinkToolTip(toolTipType))
					{
						SpreadsheetCellValueInfo valueInfo = this.View.CellValueArray[relativeRow + 1, relativeCol + 1];
						bool isMerged = valueInfo != null && valueInfo.IsMergedCell;

						// Hyperlink tooltips are centered under the cell or merged area, with
						// sheet offsets multiplied by zoom back to control coordinates. For
						// example, left 100 and right 200 give x = 150, placed 4 below the bottom
						// edge.
						double bottom = this.View.RowScrollRegion.GetRelativeOffset(isMerged ? valueInfo.EndRowIndex : currentRow.Index, false) * zoomFactor;
						double left = this.View.ColumnScrollRegion.GetRelativeOffset(isMerged ? valueInfo.StartColumnIndex : currentColumn.Index, true) * zoomFactor;
						double right = this.View.ColumnScrollRegion.GetRelativeOffset(isMerged ? valueInfo.EndColumnIndex : currentColumn.Index, false) * zoomFactor;

						Rect bounds = this.ControlBounds;

						// When bounds are known, the anchor edges are clamped into the control, so
						// a partly scrolled-out cell still gets a visible tooltip.
						if (bounds.IsEmpty == false)
						{
							if (bottom > bounds.Bottom)
								bottom = bounds.Bottom;

							if (left < bounds.Left)
								left = bounds.Left;

							if (right > bounds.Right)
								right = bounds.Right;
						}

						pos = new Point(left + (right - left) / 2d, bottom + 4d);
					}
					else
					{
						// Other tooltips sit 10 below the pointer.
						pos = new Point(pos.X, pos.Y + 10d);
					}

					this.ToolTip = new SpreadsheetToolTipContext { Position = pos, ToolTip = toolTip, ToolTipType = toolTipType };
				}
			}, 250);
		}

		#endregion // StartToolTipTimer

		#region UpdateLastInputProxyCache

		/// <summary>
		/// A proxy is kept only while attached; a detached operation always holds null.
		/// </summary>
		private void UpdateLastInputProxyCache(InputProxy proxy)
		{
			if (this.View != null)
			{
				_lastInputProxy = proxy;

				if (_lastInputProxy == null)
					this.UpdateModifierKey();
			}
			else
			{
				_lastInputProxy = null;
			}
		}

		#endregion // UpdateLastInputProxyCache

		#region UpdateModifierKey

		/// <summary>
		/// With no input or view the flag is false; otherwise Shift or Ctrl makes it true.
		/// </summary>
		private void UpdateModifierKey()
		{
			if (_lastInputProxy == null || this.View == null)
			{
				_modifiersDisallowHyperlinks = false;
				return;
			}

			ModifierKeys modifiers = _lastInputProxy.GetModifierKeys();
			_modifiersDisallowHyperlinks = (modifiers & ModifierKeys.Shift) != 0 || (modifiers & ModifierKeys.Control) != 0;
		}

		#endregion // UpdateModifierKey

		#region UpdateResolvedCursor

		/// <summary>
		/// The hyperlink cursor needs all four conditions: a link under the text, no Shift/Ctrl, no
		/// edit mode, and no fired hold timer. PropertyChanged is raised only when the resolved
		/// value changes.
		/// </summary>
		private void UpdateResolvedCursor()
		{
			bool isInEditMode = _ownerState != null && _ownerState.IsInEditMode;

			SpreadsheetCursor cursor = _hyperlinkUnderMouse != null && _modifiersDisallowHyperlinks == false && isInEditMode == false && _ignoreHyperlink == false
				? SpreadsheetCursor.Hyperlink
				: SpreadsheetCursor.SelectMode;

			if (cursor != _cursorResolved)
			{
				_cursorResolved = cursor;
				this.OnPropertyChanged("Cursor");
			}
		}

		#endregion // UpdateResolvedCursor

		#region VerifyCachedTextLocations

		/// <summary>
		/// Empties the cache when detached. When the arrange version changes, it rebuilds from the
		/// cell value container, and only if the panel, hyperlink data and cell values all exist;
		/// otherwise the cache stays empty.
		/// </summary>
		private void VerifyCachedTextLocations()
		{
			if (this.View == null)
			{
				_cachedTextLocations.Clear();
				return;
			}

			if (_cachedCellTextLayoutVersion != this.View.CellTextArrangeVersion)
			{
				_cachedCellTextLayoutVersion = this.View.CellTextArrangeVersion;
				_cachedTextLocations.Clear();

				Panel panel = this.View.Panel;

				if (panel != null && this.View.HyperlinkArray.HasData && this.View.CellValuesInternal.Count > 0)
				{
					SpreadsheetPaneCellValueGenerator.CellValueContainer container = PresentationUtilities.GetVisualDescendant<SpreadsheetPaneCellValueGenerator.CellValueContainer>(panel, null, null);

					if (container != null)
						container.AddCellLocations(_cachedTextLocations, panel);
				}
			}
		}

		#endregion // VerifyCachedTextLocations

		#region VerifyModifyKeyTracker

		/// <summary>
		/// Key tracking is needed only while idle over a hyperlink, where modifiers decide the
		/// cursor.
		/// </summary>
		private void VerifyModifyKeyTracker()
		{
			if (this.HyperlinkUnderMouse != null && this.CurrentState == MouseOperationState.None)
			{
				this.EnableModifierKeyTracker();
				return;
			}

			this.DisableModifierKeyTracker();
		}

		#endregion // VerifyModifyKeyTracker

		#endregion // Methods
	}
}
