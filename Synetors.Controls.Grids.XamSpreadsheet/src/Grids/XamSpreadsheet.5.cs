/*
 * Private helpers of the spreadsheet control that turn live workbook, worksheet, pane, selection
 * and tab-manager state into answers for the command system. GetCurrentState builds a bitmask of
 * the states a caller asks about. The Is...DirtiedBy predicates sort workbook change notifications
 * into the cached values they make stale. OnSubObjectPropertyChanged turns sub-object property and
 * collection changes into InternalFlags bits handed to QueueInvalidation. Row/column hiding,
 * indenting and merging run through ExecuteActionWithUndo so each is recorded as one undoable
 * operation. Shared state includes the _flags bitfield read by GetFlag, _sheetManager, _tabManager
 * and the sticky _accessClipboardFailed switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;
using Synetors.Undo;
using WDOM = Synetors.Controls.Grids.Primitives.WorkbookDataObjectManager;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// An Excel-like spreadsheet control that can function much like Excel or function closer to an ordinary WPF grid.
	/// </summary>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region Private Methods

		#region GetCurrentState

		/// <summary>
		/// Returns only bits that were requested in statesToQuery and currently hold, with one
		/// exception in the selection-mode block below. For example, querying HasWorkbook | CanUndo
		/// with a workbook loaded and the CanUndo flag clear yields just HasWorkbook.
		/// </summary>
		private SpreadsheetStates GetCurrentState(SpreadsheetStates statesToQuery, object commandParameter)
		{
			// Runs before the reads of InternalFlags.CanUndo and CanRedo further down.
			VerifyCanUndoRedo();

			SpreadsheetStates currentState = (SpreadsheetStates)0;

			// The Workbook property is read only when at least one of the two workbook bits was
			// requested.
			if ((statesToQuery & (SpreadsheetStates.HasWorkbook | SpreadsheetStates.IsWorkbookProtected)) != 0)
			{
				Workbook workbook = this.Workbook;
				if ((statesToQuery & SpreadsheetStates.HasWorkbook) != 0 && workbook != null)
					currentState |= SpreadsheetStates.HasWorkbook;

				// Here "protected" means the workbook's protection disallows editing its
				// structure.
				if ((statesToQuery & SpreadsheetStates.IsWorkbookProtected) != 0 && workbook != null && !this.Workbook.Protection.AllowEditStructure)
					currentState |= SpreadsheetStates.IsWorkbookProtected;
			}

			if ((statesToQuery & SpreadsheetStates.HasMultiplePanes) != 0 && this.Panes.Count > 1)
				currentState |= SpreadsheetStates.HasMultiplePanes;

			// Every worksheet-derived bit needs a sheet manager; with none they stay clear even if
			// requested. HasWorksheet is set whenever a sheet manager exists.
			if (_sheetManager != null)
			{
				if ((statesToQuery & SpreadsheetStates.HasWorksheet) != 0)
					currentState |= SpreadsheetStates.HasWorksheet;

				// A split is reported when the manager's Columns collection holds more than one
				// entry; rows are handled the same way below.
				if ((statesToQuery & SpreadsheetStates.HasColumnScrollRegionSplit) != 0 && _sheetManager.Columns.Count > 1)
					currentState |= SpreadsheetStates.HasColumnScrollRegionSplit;

				if ((statesToQuery & SpreadsheetStates.HasRowScrollRegionSplit) != 0 && _sheetManager.Rows.Count > 1)
					currentState |= SpreadsheetStates.HasRowScrollRegionSplit;

				if ((statesToQuery & SpreadsheetStates.HasFrozenPanes) != 0 && _sheetManager.HasFrozenPanes)
					currentState |= SpreadsheetStates.HasFrozenPanes;

				if ((statesToQuery & (SpreadsheetStates.HasRowsSelected | SpreadsheetStates.HasColumnsSelected)) != 0 && _sheetManager.ActivePane != null)
				{
					SpreadsheetSelection selection = _sheetManager.ActivePane.Selection;

					if ((statesToQuery & SpreadsheetStates.HasRowsSelected) != 0 && selection.SelectedRows.Count > 0)
						currentState |= SpreadsheetStates.HasRowsSelected;

					if ((statesToQuery & SpreadsheetStates.HasColumnsSelected) != 0 && selection.SelectedColumns.Count > 0)
						currentState |= SpreadsheetStates.HasColumnsSelected;
				}

				// The protection bits below are set only on a protected worksheet and are inverted
				// from the Allow... flags: a bit is set when the matching action is not allowed.
				if (_sheetManager.Worksheet.IsProtected)
				{
					if ((statesToQuery & SpreadsheetStates.IsWorksheetProtected) != 0)
						currentState |= SpreadsheetStates.IsWorksheetProtected;

					var protection = _sheetManager.Worksheet.Protection;

					if ((statesToQuery & SpreadsheetStates.IsNavigatingUnlockedCellsOnly) != 0 && protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCellsOnly)
						currentState |= SpreadsheetStates.IsNavigatingUnlockedCellsOnly;

					if ((statesToQuery & SpreadsheetStates.IsFormatCellsProtected) != 0 && !protection.AllowFormattingCells)
						currentState |= SpreadsheetStates.IsFormatCellsProtected;

					if ((statesToQuery & SpreadsheetStates.IsFormatColumnsProtected) != 0 && !protection.AllowFormattingColumns)
						currentState |= SpreadsheetStates.IsFormatColumnsProtected;

					if ((statesToQuery & SpreadsheetStates.IsFormatRowsProtected) != 0 && !protection.AllowFormattingRows)
						currentState |= SpreadsheetStates.IsFormatRowsProtected;

					if ((statesToQuery & SpreadsheetStates.IsInsertColumnsProtected) != 0 && !protection.AllowInsertingColumns)
						currentState |= SpreadsheetStates.IsInsertColumnsProtected;

					if ((statesToQuery & SpreadsheetStates.IsInsertRowsProtected) != 0 && !protection.AllowInsertingRows)
						currentState |= SpreadsheetStates.IsInsertRowsProtected;

					if ((statesToQuery & SpreadsheetStates.IsDeleteColumnsProtected) != 0 && !protection.AllowDeletingColumns)
						currentState |= SpreadsheetStates.IsDeleteColumnsProtected;

					if ((statesToQuery & SpreadsheetStates.IsDeleteRowsProtected) != 0 && !protection.AllowDeletingRows)
						currentState |= SpreadsheetStates.IsDeleteRowsProtected;
				}
			}

			// Scroll lock comes from the live keyboard toggle state, not from stored control
			// state.
			if ((statesToQuery & SpreadsheetStates.HasScrollLock) != 0 && Keyboard.IsKeyToggled(Key.Scroll))
				currentState |= SpreadsheetStates.HasScrollLock;

			if ((statesToQuery & SpreadsheetStates.IsInEndMode) != 0 && this.IsInEndMode)
				currentState |= SpreadsheetStates.IsInEndMode;

			// If any selection-mode bit is requested, the bit for the current mode is set even
			// when it was not the one asked for. Asking only for IsInNormalSelectionMode while in
			// ExtendSelection mode returns IsInExtendedSelectionMode.
			if ((statesToQuery & (SpreadsheetStates.IsInNormalSelectionMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsInAddToSelectionMode)) != 0)
			{
				switch (this.SelectionMode)
				{
					case SpreadsheetCellSelectionMode.Normal:
						currentState |= SpreadsheetStates.IsInNormalSelectionMode;
						break;

					case SpreadsheetCellSelectionMode.ExtendSelection:
						currentState |= SpreadsheetStates.IsInExtendedSelectionMode;
						break;

					case SpreadsheetCellSelectionMode.AddToSelection:
						currentState |= SpreadsheetStates.IsInAddToSelectionMode;
						break;
				}
			}

			if ((statesToQuery & SpreadsheetStates.IsInEditMode) != 0 && this.IsInEditModeResolved)
				currentState |= SpreadsheetStates.IsInEditMode;

			if ((statesToQuery & SpreadsheetStates.CanUndo) != 0 && this.GetFlag(InternalFlags.CanUndo))
				currentState |= SpreadsheetStates.CanUndo;

			if ((statesToQuery & SpreadsheetStates.CanRedo) != 0 && this.GetFlag(InternalFlags.CanRedo))
				currentState |= SpreadsheetStates.CanRedo;

			if ((statesToQuery & SpreadsheetStates.EnterKeyNavigation) != 0 && this.IsEnterKeyNavigationEnabled)
				currentState |= SpreadsheetStates.EnterKeyNavigation;

			// The tab bits come from _tabManager. Multiple selected worksheets means more than one
			// selected tab.
			if ((statesToQuery & SpreadsheetStates.IsPreviousWorksheetTabOutOfView) != 0 && _tabManager.IsPreviousItemOutOfView)
				currentState |= SpreadsheetStates.IsPreviousWorksheetTabOutOfView;

			if ((statesToQuery & SpreadsheetStates.IsNextWorksheetTabOutOfView) != 0 && _tabManager.IsNextItemOutOfView)
				currentState |= SpreadsheetStates.IsNextWorksheetTabOutOfView;

			if ((statesToQuery & SpreadsheetStates.HasMultipleSelectedWorksheets) != 0 && _tabManager.SelectedTabs.Count > 1)
				currentState |= SpreadsheetStates.HasMultipleSelectedWorksheets;

			return currentState;
		}

		#endregion //GetCurrentState

		/// <summary>
		/// True if any bit of flag is set in _flags, so a combined flag tests "any of", not "all
		/// of".
		/// </summary>
		bool GetFlag(InternalFlags flag)
		{
			return (_flags & flag) != 0;
		}

		/// <summary>
		/// Returns a point in srcElement's coordinates. For the formula bar editor it is the caret
		/// position. For the control itself or another cell editor it is the active cell, clamped
		/// into the active pane's visible area. Otherwise it is the element's center.
		/// </summary>
		internal Point GetKeyboardContextMenuPosition(FrameworkElement srcElement)
		{
			var editorBase = srcElement as SpreadsheetCellEditorBase;

			if (editorBase != null &&
				editorBase.EditorType == SpreadsheetCellEditorType.FormularBarEditor)
			{
				// The bottom-right corner of the character rectangle at the end of the text
				// selection places the menu just under the caret.
				Rect r = editorBase.Selection.End.GetCharacterRect(LogicalDirection.Forward);

				return r.BottomRight;
			}

			if (srcElement is XamSpreadsheet || editorBase != null)
			{
				SpreadsheetSelection selection = this.ActiveSelection;

				if (selection != null && _rootPanel != null)
				{
					SpreadsheetPane pane = this.ActivePane;
					Panel target = pane == null ? null : _rootPanel.GetPanel(pane);

					if (target != null)
					{
						var contextMenuArea = this.GetCellContextMenuArea(selection);
						double zoomLevel = pane.RowScrollRegion.ZoomLevel;
						SpreadsheetCell activeCell = selection.ActiveCell;

						// Clamps the active cell into the visible range so the menu stays on
						// screen. With visible columns 10..30, column 50 becomes 30 and column 5
						// becomes 10. Rows are clamped the same way below.
						int column = Math.Min(
							Math.Max(activeCell.Column, pane.ColumnScrollRegion.StartIndex),
							pane.ColumnScrollRegion.EndIndex);

						int row = Math.Min(
							Math.Max(activeCell.Row, pane.RowScrollRegion.StartIndex),
							pane.RowScrollRegion.EndIndex);

						bool isHeightEdgeBased = false;
						bool isWidthEdgeBased = false;

						// For a column context menu, the row is pinned to the first visible row
						// with an edge-based vertical offset. For a row menu, the column is pinned
						// to the first visible column with an edge-based horizontal offset.
						switch (contextMenuArea)
						{
							case SpreadsheetContextMenuArea.Column:
								row = pane.RowScrollRegion.StartIndex;
								isHeightEdgeBased = true;
								break;

							case SpreadsheetContextMenuArea.Row:
								column = pane.ColumnScrollRegion.StartIndex;
								isWidthEdgeBased = true;
								break;
						}

						// Both axes are scaled by the row scroll region's zoom level.
						double x = pane.ColumnScrollRegion.GetRelativeOffset(column, isWidthEdgeBased) * zoomLevel;
						double y = pane.RowScrollRegion.GetRelativeOffset(row, isHeightEdgeBased) * zoomLevel;

						try
						{
							// First maps from the pane panel to this control. When srcElement is
							// an editor rather than the control, it maps on into the editor's
							// coordinates.
							var transform = target.TransformToAncestor(this);
							var pt = transform.Transform(new Point(x, y));

							if (!(srcElement is XamSpreadsheet))
							{
								transform = this.TransformToDescendant(srcElement);
								pt = transform.Transform(pt);
							}

							return pt;
						}
						catch
						{
							// The above calls can throw in some environments, so we need to play it safe.
						}
					}
				}
			}

			// Fallback used when there is no selection, root panel or pane panel, or when a
			// transform threw.
			return new Point(srcElement.ActualWidth / 2, srcElement.ActualHeight / 2);
		}

		/// <summary>
		/// Resolves a named reference against the active cell's position and returns null when the
		/// reference is not a NamedCalcReference.
		/// </summary>
		private RefBase GetReferenceFromNamedReference(
			RefBase reference,
			WorksheetRow activeRow, short activeColumnIndex)
		{
			NamedCalcReference nr = reference as NamedCalcReference;

			if (nr == null)
				return null;

			CellCalcReference cell = activeRow.GetCellCalcReference(activeColumnIndex);

			return nr.NamedReference.GetReferenceHelper(true, cell);
		}

		/// <summary>
		/// Requires a sheet manager with an active pane, since both are dereferenced unchecked. The
		/// active column is narrowed to short for the format lookup.
		/// </summary>
		private WorksheetCellFormatData GetResolvedActiveCellFormat()
		{
			SpreadsheetSelection selection = _sheetManager.ActivePane.Selection;
			SpreadsheetCell cell = selection.ActiveCell;
			WorksheetRow activeRow = _sheetManager.Worksheet.Rows.GetIfCreated(cell.Row);
			bool isDefault;

			// Keep the cell format object read only since we are only reading the properties
			var cellFormat = _sheetManager.Worksheet.GetCellFormatElementReadOnly(activeRow, cell.Row, (short)cell.Column, out isDefault, false);
			return cellFormat;
		} 

		/// <summary>
		/// An empty array, rather than null, when there is no active selection, so callers can
		/// always enumerate the result.
		/// </summary>
		private IEnumerable<SpreadsheetCellRange> GetSelectionCellRanges()
		{
			SpreadsheetSelection selection = this.ActiveSelection;

			if (selection == null)
				return new SpreadsheetCellRange[0];

			return selection.CellRanges;
		}

		/// <summary>
		/// The rows argument picks both the transaction kind (HideRows or HideColumns) and what the
		/// sheet manager acts on. The hide argument chooses between hiding and unhiding.
		/// </summary>
		private void HideRowsOrColumns(bool hide, bool rows)
		{
			SpreadsheetTransactionOperation operation = rows ? SpreadsheetTransactionOperation.HideRows : SpreadsheetTransactionOperation.HideColumns;
			this.ExecuteActionWithUndo(operation,
									   ()=> _sheetManager.HideRowsOrColumns(hide, rows),
			                           null,
			                           false, null, true);
		} 

		/// <summary>
		/// Does nothing without a sheet manager or active pane. Otherwise the indent change is
		/// recorded as a FormatCells transaction.
		/// </summary>
		private void Indent(bool increase)
		{
			if (null == _sheetManager || null == _sheetManager.ActivePane)
				return;

			this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.FormatCells,
									   () => _sheetManager.ChangeIndent(increase),
									   null, 
									   false, null, true);
		}

		/// <summary>
		/// Pushes a worksheet-derived value into a dependency property while isInitializingFlag is
		/// raised. The flag's previous value is restored in finally, so nested calls and exceptions
		/// leave it as it was. SetCurrentValue changes the value without replacing existing
		/// bindings.
		/// </summary>
		private void InitializeFromSheetManager(InternalFlags isInitializingFlag, DependencyProperty property, Func<Worksheet, object> getPropertyValue)
		{
			if (_sheetManager != null)
			{
				Worksheet worksheet = _sheetManager.Worksheet;

				bool wasSet = this.GetFlag(isInitializingFlag);
				this.SetFlag(isInitializingFlag, true);

				try
				{
					this.SetCurrentValue(property, getPropertyValue(worksheet));
				}
				finally
				{
					this.SetFlag(isInitializingFlag, wasSet);
				}
			}
		}

		/// <summary>
		/// Change kinds after which the active cell's displayed value is treated as stale; every
		/// other kind returns false.
		/// </summary>
		private static bool IsActiveCellValueDirtiedBy(ChangeInfo changeInfo)
		{
			ExcelChangeAction changeType = changeInfo.ChangeType;

			switch (changeType)
			{
				case ExcelChangeAction.RowSetHidden:
				case ExcelChangeAction.FormulaValueChange:
				case ExcelChangeAction.ShiftRows:
				case ExcelChangeAction.ColumnWidthChanged:
				case ExcelChangeAction.RowRemoved:
				case ExcelChangeAction.IndentChanged:
				case ExcelChangeAction.FontChanged:
				case ExcelChangeAction.VerticalAlignmentChanged:
				case ExcelChangeAction.HorizontalAlignmentChanged:
				case ExcelChangeAction.TextRotationChanged:
				case ExcelChangeAction.ShadingFillForegroundColorChanged:
				case ExcelChangeAction.ShadingFillBackgroundColorChanged:
				case ExcelChangeAction.ColumnRemoved:
				case ExcelChangeAction.NamedReferenceChange:
				case ExcelChangeAction.TextChanged:
				case ExcelChangeAction.MergedCellsChange:
				case ExcelChangeAction.MergedCellIndexChange:
				case ExcelChangeAction.SetCellValue:
				case ExcelChangeAction.EditModeFlagRemoved:
				case ExcelChangeAction.FindAndReplaceChange:
				case ExcelChangeAction.PreferredWidthChange:
				case ExcelChangeAction.PreferredHeightChange:
				case ExcelChangeAction.ShadingFillPatternColorChanged:
				case ExcelChangeAction.CalculationIterationCountChanged:
				case ExcelChangeAction.ColumnHiddenChanged:
				case ExcelChangeAction.WorkbookPropertyChange:
				case ExcelChangeAction.RowHiddenChanged:
				case ExcelChangeAction.HiddenStateChanged:
					return true;
			}
			return false;
		}

		/// <summary>
		/// A narrower set: only structural removal, visibility changes and workbook property
		/// changes make the selection's cell format stale.
		/// </summary>
		private static bool IsActiveSelectionCellFormatDirtiedBy(ChangeInfo changeInfo)
		{
			ExcelChangeAction changeType = changeInfo.ChangeType;

			switch (changeType)
			{
				case ExcelChangeAction.RowSetHidden:
				case ExcelChangeAction.RowRemoved:
				case ExcelChangeAction.ColumnRemoved:
				case ExcelChangeAction.ColumnHiddenChanged:
				case ExcelChangeAction.WorkbookPropertyChange:
				case ExcelChangeAction.RowHiddenChanged:
					return true;
			}
			return false;
		}


		/// <summary>
		/// Returns false whenever the clipboard cannot be read, so failure counts as "maybe not
		/// empty".
		/// </summary>
		private bool IsClipboardEmpty()
		{
			if (_accessClipboardFailed)
				return false;

			try
			{
				var data = Clipboard.GetDataObject();

				return !WDOM.HasAnyPasteFormat(data);
			}
			catch (ExternalException)
			{
				return false;
			}
			catch (Exception)
			{
				// Any other failure is remembered, and all later calls return false without
				// touching the clipboard.
				_accessClipboardFailed = true;
				return false;
			}
		} 

		/// <summary>
		/// True for FormulaValueChange, plus every change that IsActiveSelectionCellFormatDirtiedBy
		/// accepts.
		/// </summary>
		private static bool IsFormulaValueDirtiedBy(ChangeInfo changeInfo)
		{
			ExcelChangeAction changeType = changeInfo.ChangeType;

			if (changeType == ExcelChangeAction.FormulaValueChange)
				return true;

			return IsActiveSelectionCellFormatDirtiedBy(changeInfo);

		}

		/// <summary>
		/// Command availability is refreshed only when IsProtected changes on the workbook or a
		/// worksheet, or when SelectionMode is reported through ActiveCellFormattingApplied. Other
		/// names in these cases fall to the final false.
		/// </summary>
		private static bool IsNotifyCanExecuteDirtiedBy(ChangeInfo changeInfo)
		{
			switch (changeInfo.ChangeType)
			{
				case ExcelChangeAction.WorkbookPropertyChange:
				case ExcelChangeAction.WorksheetPropertyChange:
					{
						if (changeInfo.Name == "IsProtected")
							return true;
						break;
					}
				case ExcelChangeAction.ActiveCellFormattingApplied:
					{
						if (changeInfo.Name == "SelectionMode")
							return true;

						break;
					}

			}

			return false;
		}

		// CellReferenceMode and CurrentFormat are related to the active cell.
		private static bool IsSimpleNamedReferenceDirtiedBy(ChangeInfo changeInfo)
		{
			// Defined-name changes count only when the Name property changed. Workbook property
			// changes count only for the listed property names.
			ExcelChangeAction changeType = changeInfo.ChangeType;

			switch (changeType)
			{
				case ExcelChangeAction.CalculationReset:
				case ExcelChangeAction.CalculationModeChanged:
				case ExcelChangeAction.CalculationIterationIsEnabledChanged:
				case ExcelChangeAction.CalculationMaximumChangeChanged:
				case ExcelChangeAction.TextChanged:
				case ExcelChangeAction.WorksheetSorted:
				case ExcelChangeAction.CalculationIterationCountChanged:
				case ExcelChangeAction.WorkbookColorPaletteChanged:
				case ExcelChangeAction.CellReferenceModeChanged:
					return true;
				case ExcelChangeAction.SingleDefinedNameChange:
				case ExcelChangeAction.NamedReferenceChange:
					{
						if (changeInfo.Name == "Name")
						{
							return true;
						}
						break;
					}
				case ExcelChangeAction.WorkbookPropertyChange:
					{
						string propertyName = changeInfo.Name;
						switch (propertyName)
						{
							case "":
							case "CellReferenceMode":
							case "CurrentFormat":
								return true;
						}
						break;
					}
			}
			return false;
		}

		/// <summary>
		/// Default is true, so every change kind not listed marks the workbook dirty. Window and
		/// tab-bar layout changes, tab selection changes and selected-cell changes are excluded so
		/// they do not disturb cell selection.
		/// </summary>
		private static bool IsWorkbookDirtiedBy(ChangeInfo changeInfo)
		{
			ExcelChangeAction changeType = changeInfo.ChangeType;

			switch (changeType)
			{
				case ExcelChangeAction.WorkbookChange:
					{
						// Any other WorkbookChange name breaks out to the final return true.
						switch (changeInfo.Name)							
						{
							case "BoundsInTwips":
							case "FirstVisibleTabIndex":
							case "Minimized":
							case "TabBarWidth":
							case "SelectedWorksheet":
								return false;
						}
						break;
					}
				case ExcelChangeAction.WorksheetChange:
					{
						// We need to skip notifications about when the tab is selected because the tab should not cause cell selections to change.
						switch (changeInfo.Name)
						{
							case "IsTabSelected":
								return false;
						}
						break;
					}

				case ExcelChangeAction.SelectedCellsChanged:
					return false;

				default:
					return true;
			}

			// Reached through the breaks above, for WorkbookChange and WorksheetChange names that
			// were not excluded.
			return true;
		}

		#region MergeCells

		/// <summary>
		/// The merge runs as a single MergeCells transaction, whatever kind of merge operation is
		/// passed in.
		/// </summary>
		private void MergeCells(SpreadsheetCellMergeOperation operation)
		{
			this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.MergeCells,
									   () => _sheetManager.MergeCells(operation),
			                           null,
			                           false, null, true);
		}
		#endregion //MergeCells	
   
		#region OpenHyperlink

		/// <summary>
		/// Acts only when exactly one range is selected and it is the range holding the active
		/// cell. A cell without a hyperlink does nothing.
		/// </summary>
		private void OpenHyperlink()
		{
			SpreadsheetSelection selection = this.ActiveSelection;

			if (selection != null && selection.CellRanges.Count == 1)
			{
				SpreadsheetCellRange cellRange = selection.CellRanges.First();
				SpreadsheetCell activeCell = selection.ActiveCell;
				SpreadsheetCellRange activeCellRange = selection.GetCellRange(activeCell);

				if (activeCellRange == cellRange)
				{
					Worksheet worksheet = _sheetManager.Worksheet;

					WorksheetRow row = worksheet.Rows.GetIfCreated(activeCell.Row);
					WorksheetHyperlink hyperlink = worksheet.GetCellHyperlink(row, activeCell.Row, activeCell.Column);

					if (hyperlink != null)
						this.VisitHyperlink(hyperlink);
				}
			}
		}

		#endregion //OpenHyperlink	

		#region OnPasswordNeeded

		/// <summary>
		/// Lists the protected ranges to unlock and the worksheets involved, then raises the event.
		/// Returns true unless a handler set Cancel.
		/// </summary>
		private bool OnPasswordNeeded(LockedEditRangeInfoForOperation lockedRangeInfo)
		{
			List<WorksheetProtectedRange> allRanges = lockedRangeInfo.GetRangesToUnlock(true);
			var args = new SpreadsheetEditRangePasswordNeededEventArgs(allRanges, lockedRangeInfo.WorksheetInfos.Select((i) => i.Worksheet).ToArray());

			RaiseEditRangePasswordNeeded(args);

			return !args.Cancel;
		}

		#endregion //OnPasswordNeeded	
   
		#region OnSubObjectPropertyChanged

		/// <summary>
		/// Collection changes are sorted by sender type first. Property changes are then routed by
		/// sender type and property name, mostly into flags for QueueInvalidation rather than
		/// acting immediately.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
			{
				if (sender is IEnumerable<SpreadsheetPane>)
				{
					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
				}
				else if (sender is IEnumerable<SpreadsheetTabInfo> && _tabManager.IsSelectedTabsSource(sender))
				{
					this.QueueInvalidation(InternalFlags.SelectedTabsChanged);
				}
				else if (sender is IEnumerable<SpreadsheetCellRange>)
				{
					// A change in selected ranges can change command availability and the name
					// box, so both flags are queued together.
					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged | InternalFlags.NeedsNameBoxValueVerification);
				}
			}
			else if (sender is ExcelSheetPaneManager)
			{
				switch (property)
				{
					case "ActivePane":
						// ActivePane is copied straight away instead of being queued.
						this.ActivePane = _sheetManager.ActivePane;
						break;

					case "ActiveCellPane":
						this.QueueInvalidation(InternalFlags.UpdateCellEditorHost);
						break;

					case "ZoomLevel":
						this.QueueInvalidation(InternalFlags.NeedsZoomLevelInitialization);
						break;
				}
			}
			else if (sender is SpreadsheetSelection)
			{
				// Changes on selections other than the active one are ignored.
				if (sender == this.ActiveSelection)
				{
					switch (property)
					{
						case "ActiveCell":
							this.SetCurrentValue(ActiveCellProperty, this.ActiveSelection.ActiveCell);
							break;

						case "ActiveCellAsRange":
							this.ActiveCellAsRange = this.ActiveSelection.ActiveCellAsRange;
							break;
					}
				}
			}
			else if (sender is SpreadsheetTabManager)
			{
				switch (property)
				{
					case "ActiveTab":
						this.QueueInvalidation(InternalFlags.ActiveTabChanged);
						break;

					case "IsNextItemOutOfView":
					case "IsPreviousItemOutOfView":
						this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
						break;
				}
			}
			else if (sender is SpreadsheetPane)
			{
				switch (property)
				{
					case "Panel":
						this.QueueInvalidation(InternalFlags.UpdateCellEditorHost);
						break;
				}
			}
		}

		/// <summary>
		/// Static entry point that forwards to the instance handler on ctrl.
		/// </summary>
		private static void OnSubObjectPropertyChanged(XamSpreadsheet ctrl, object sender, string property, object extraInfo)
		{
			ctrl.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion //OnSubObjectPropertyChanged	
   
		#region OnUndoManagerPropertyChanged

		/// <summary>
		/// An empty or null name means all properties changed under the INotifyPropertyChanged
		/// convention, so it is treated like a CanUndo or CanRedo change.
		/// </summary>
		private static void OnUndoManagerPropertyChanged(XamSpreadsheet ctrl, object sender, PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;

			if (string.IsNullOrEmpty(propertyName) ||
				propertyName == "CanUndo" ||
				propertyName == "CanRedo")
			{
				ctrl.QueueInvalidation(InternalFlags.NeedsCanUndoRedoVerification);
			}
		}

		#endregion //OnUndoManagerPropertyChanged

		#endregion //Private Methods
	}
}
