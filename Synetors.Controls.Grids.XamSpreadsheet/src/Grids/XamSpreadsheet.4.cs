/*
 * Routes a spreadsheet command to the code that carries it out, as one private member of the
 * control's partial class. A command must first pass CanExecuteCommand and then a cancellable
 * executing event. While synchronization is suspended, the edit helper gets the first chance to
 * handle it; only if the helper declines is edit mode left and the command matched in a large
 * switch. Most cases forward to the sheet manager, the edit helper, the undo manager or other
 * control members, and document-changing cases such as inserts, deletes, paste and format clearing
 * run inside ExecuteActionWithUndo. Synchronization is resumed in a finally block before the
 * executed event is raised, and the returned flag reports whether the command was recognised.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Synetors.Windows.Licensing;

using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using System.Windows.Automation;
using Synetors.Undo;
using System.Security.AccessControl;
namespace Synetors.Controls.Grids
{
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
        #region Private Methods

        #region ExecuteCommand

        /// <summary>
        /// Returns false when the command is not allowed, when leaving edit mode fails, or when the
        /// switch has no case for it. Returns true when the command ran, when the edit helper
        /// handled it, or when a listener cancelled it in the executing event. currentState only
        /// reaches CanExecuteCommand. commandParameter goes to that check and to both event
        /// argument objects, and sourceElement only to the event arguments.
        /// </summary>
        private bool ExecuteCommand( SpreadsheetCommandType command, object commandParameter, FrameworkElement sourceElement, long currentState )
        {
            ModifierKeys modifiers1 = System.Windows.Input.Keyboard.Modifiers;
            ModifierKeys modifiers2 = System.Windows.Input.Keyboard.Modifiers;

            // A command rejected here returns false before VerifyState, before either event and
            // before synchronization is suspended, so listeners never hear of it.
            if ( !this.CanExecuteCommand( command, commandParameter, currentState, true) )
                return false;

            // Runs only for commands that passed the check, and before the executing event, so
            // listeners are notified only after it returns.
            this.VerifyState();

            // The arguments carry the command, its parameter and the source element, so a handler
            // can inspect this particular invocation and cancel it.
            SpreadsheetCommandExecutingEventArgs e = new SpreadsheetCommandExecutingEventArgs(command, commandParameter, sourceElement);
            this.OnCommandExecuting(e);
            // A cancelled command is reported as handled (true) even though nothing ran. This path
            // skips the executed event and never suspends synchronization, so it needs no finally
            // block.
            if(e.Cancel)
                return true;
		
			// Starts as true so that a command consumed by the edit helper, which skips the
			// switch, still reports success; only the default case clears it.
			bool result = true;
			try
			{
				// Paired with ResumeSynchronization(true) in the finally block. That block runs on
				// every exit from this try, including the early false return below and any
				// exception thrown by a case.
				this.SuspendSynchronization();

				// The edit helper sees every command first, and when it returns true the whole
				// switch is skipped.
				if (!_editHelper.ExecuteCommand(command, false))
				{
					// cancel edit mode and re-execute the command
					if (!TryExitEditModeBeforeCommand(command))
						return false;

					// Commands reach this switch only after the edit helper declined them and edit
					// mode was left, and that includes the EnterEditMode and ExitEditMode cases
					// below. A failed exit returns false without raising the executed event,
					// though the finally block still resumes synchronization.
					switch (command)
					{
						// Only the two pane-activation cases call EnsureIsInView afterwards,
						// passing the existing active cell once a different pane has been
						// activated.
						case SpreadsheetCommandType.ActivateNextPane:
							_sheetManager.ActivateNextPane();
							this.EnsureIsInView(this.ActiveCell);
							break;
						case SpreadsheetCommandType.ActivatePreviousPane:
							_sheetManager.ActivatePreviousPane();
							this.EnsureIsInView(this.ActiveCell);
							break;
						// The third argument is false for the plain movement commands and true for
						// their Select counterparts further down. For example, CellBelow passes
						// (Down, VisibleCells, false), while SelectCellBelow passes (Down,
						// VisibleCells, true).
						case SpreadsheetCommandType.CellBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.VisibleCells, false);
							break;
						case SpreadsheetCommandType.CellAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.VisibleCells, false);
							break;
						case SpreadsheetCommandType.CellLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.VisibleCells, false);
							break;
						case SpreadsheetCommandType.CellRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCells, false);
							break;
						// The WithData cases differ from the plain moves only in using
						// VisibleCellsWithData as the navigation type; the direction mapping is
						// the same.
						case SpreadsheetCommandType.CellWithDataBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.VisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.CellWithDataAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.VisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.CellWithDataLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.VisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.CellWithDataRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCellsWithData, false);
							break;
						// The Edge cases use EdgeVisibleCellsWithData, and each direction maps
						// exactly as in the groups above.
						case SpreadsheetCommandType.EdgeCellWithDataBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.EdgeCellWithDataAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.EdgeCellWithDataLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, false);
							break;
						case SpreadsheetCommandType.EdgeCellWithDataRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, false);
							break;
						// Page moves take a direction and the same select flag: false here, and
						// true in the SelectCellPage cases.
						case SpreadsheetCommandType.CellPageAbove:
							_sheetManager.MoveToAdjacentPage(Direction.Up, false);
							break;
						case SpreadsheetCommandType.CellPageBelow:
							_sheetManager.MoveToAdjacentPage(Direction.Down, false);
							break;
						case SpreadsheetCommandType.CellPageLeft:
							_sheetManager.MoveToAdjacentPage(Direction.Left, false);
							break;
						case SpreadsheetCommandType.CellPageRight:
							_sheetManager.MoveToAdjacentPage(Direction.Right, false);
							break;
						// Moves within the current selection pass null as the second argument in
						// all four directions.
						case SpreadsheetCommandType.CellInSelectionLeft:
							_sheetManager.NextCellWithinSelection(Direction.Left, null);
							break;
						case SpreadsheetCommandType.CellInSelectionRight:
							_sheetManager.NextCellWithinSelection(Direction.Right, null);
							break;
						case SpreadsheetCommandType.CellInSelectionAbove:
							_sheetManager.NextCellWithinSelection(Direction.Up, null);
							break;
						case SpreadsheetCommandType.CellInSelectionBelow:
							_sheetManager.NextCellWithinSelection(Direction.Down, null);
							break;
						// The ScrollPage and Scroll commands call different sheet-manager methods
						// with the same direction values, and neither takes a select flag.
						case SpreadsheetCommandType.ScrollPageBelow:
							_sheetManager.ScrollPage(Direction.Down);
							break;
						case SpreadsheetCommandType.ScrollPageAbove:
							_sheetManager.ScrollPage(Direction.Up);
							break;
						case SpreadsheetCommandType.ScrollPageLeft:
							_sheetManager.ScrollPage(Direction.Left);
							break;
						case SpreadsheetCommandType.ScrollPageRight:
							_sheetManager.ScrollPage(Direction.Right);
							break;
						case SpreadsheetCommandType.ScrollDown:
							_sheetManager.ScrollItem(Direction.Down);
							break;
						case SpreadsheetCommandType.ScrollUp:
							_sheetManager.ScrollItem(Direction.Up);
							break;
						case SpreadsheetCommandType.ScrollLeft:
							_sheetManager.ScrollItem(Direction.Left);
							break;
						case SpreadsheetCommandType.ScrollRight:
							_sheetManager.ScrollItem(Direction.Right);
							break;
						// The first argument is true only for the Select variants and the second
						// only for the Scrollable variants. So FirstCellInRow is (false, false),
						// FirstScrollableCellInRow is (false, true) and
						// SelectFirstScrollableCellInRow is (true, true).
						case SpreadsheetCommandType.FirstCellInRow:
							_sheetManager.MoveToFirstCellInRow(false, false);
							break;
						case SpreadsheetCommandType.FirstScrollableCellInRow:
							_sheetManager.MoveToFirstCellInRow(false, true);
							break;
						// MoveToCellInView lays out its flags differently. The first is true for
						// First and false for Last, and the second is true only for the Select
						// variants, so LastCellInView is (false, false) and SelectLastCellInView
						// is (false, true).
						case SpreadsheetCommandType.FirstCellInView:
							_sheetManager.MoveToCellInView(true, false);
							break;
						case SpreadsheetCommandType.LastCellInView:
							_sheetManager.MoveToCellInView(false, false);
							break;
						// Same flag layout as MoveToFirstCellInRow: the first is true only for
						// Select variants and the second only for Scrollable ones.
						case SpreadsheetCommandType.FirstCellInWorksheet:
							_sheetManager.MoveToFirstCellInWorksheet(false, false);
							break;
						case SpreadsheetCommandType.FirstScrollableCellInWorksheet:
							_sheetManager.MoveToFirstCellInWorksheet(false, true);
							break;
						// End mode and selection mode are stored in the control's own dependency
						// properties rather than passed to the sheet manager. Both end-mode cases
						// write boxed booleans taken from KnownBoxes.
						case SpreadsheetCommandType.EnterEndMode:
							DependencyPropertyUtilities.SetCurrentValue(this, IsInEndModeProperty, KnownBoxes.TrueBox);
							break;
						case SpreadsheetCommandType.ExitEndMode:
							DependencyPropertyUtilities.SetCurrentValue(this, IsInEndModeProperty, KnownBoxes.FalseBox);
							break;
						// Each selection-mode command writes exactly one
						// SpreadsheetCellSelectionMode value, whatever the current mode is.
						case SpreadsheetCommandType.SwitchToNormalSelectionMode:
							DependencyPropertyUtilities.SetCurrentValue(this, SelectionModeProperty, SpreadsheetCellSelectionMode.Normal);
							break;
						case SpreadsheetCommandType.SwitchToExtendSelectionMode:
							DependencyPropertyUtilities.SetCurrentValue(this, SelectionModeProperty, SpreadsheetCellSelectionMode.ExtendSelection);
							break;
						case SpreadsheetCommandType.SwitchToAddToSelectionMode:
							DependencyPropertyUtilities.SetCurrentValue(this, SelectionModeProperty, SpreadsheetCellSelectionMode.AddToSelection);
							break;
						// The single flag is false here and true in SelectLastUsedCellInRow and
						// SelectLastUsedCell.
						case SpreadsheetCommandType.LastUsedCellInRow:
							_sheetManager.MoveToLastUsedCellInRow(false);
							break;
						case SpreadsheetCommandType.LastUsedCell:
							_sheetManager.MoveToLastUsedCell(false);
							break;
						case SpreadsheetCommandType.SelectCurrentRegion:
							_sheetManager.SelectCurrentRegion();
							break;
						// Select navigation mirrors the plain movement cases above and differs
						// only in passing true as the last argument.
						case SpreadsheetCommandType.SelectCellBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.VisibleCells, true);
							break;
						case SpreadsheetCommandType.SelectCellAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.VisibleCells, true);
							break;
						case SpreadsheetCommandType.SelectCellLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.VisibleCells, true);
							break;
						case SpreadsheetCommandType.SelectCellRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCells, true);
							break;
						case SpreadsheetCommandType.SelectCellWithDataBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.VisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectCellWithDataAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.VisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectCellWithDataLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.VisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectCellWithDataRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectEdgeCellWithDataBelow:
							_sheetManager.MoveToAdjacentCell(Direction.Down, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectEdgeCellWithDataAbove:
							_sheetManager.MoveToAdjacentCell(Direction.Up, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectEdgeCellWithDataLeft:
							_sheetManager.MoveToAdjacentCell(Direction.Left, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectEdgeCellWithDataRight:
							_sheetManager.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.EdgeVisibleCellsWithData, true);
							break;
						case SpreadsheetCommandType.SelectCellPageAbove:
							_sheetManager.MoveToAdjacentPage(Direction.Up, true);
							break;
						case SpreadsheetCommandType.SelectCellPageBelow:
							_sheetManager.MoveToAdjacentPage(Direction.Down, true);
							break;
						case SpreadsheetCommandType.SelectCellPageLeft:
							_sheetManager.MoveToAdjacentPage(Direction.Left, true);
							break;
						case SpreadsheetCommandType.SelectCellPageRight:
							_sheetManager.MoveToAdjacentPage(Direction.Right, true);
							break;
						case SpreadsheetCommandType.SelectFirstCellInView:
							_sheetManager.MoveToCellInView(true, true);
							break;
						case SpreadsheetCommandType.SelectLastCellInView:
							_sheetManager.MoveToCellInView(false, true);
							break;
						case SpreadsheetCommandType.SelectFirstCellInRow:
							_sheetManager.MoveToFirstCellInRow(true, false);
							break;
						case SpreadsheetCommandType.SelectFirstScrollableCellInRow:
							_sheetManager.MoveToFirstCellInRow(true, true);
							break;
						case SpreadsheetCommandType.SelectFirstCellInWorksheet:
							_sheetManager.MoveToFirstCellInWorksheet(true, false);
							break;
						case SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet:
							_sheetManager.MoveToFirstCellInWorksheet(true, true);
							break;
						case SpreadsheetCommandType.SelectLastUsedCell:
							_sheetManager.MoveToLastUsedCell(true);
							break;
						case SpreadsheetCommandType.SelectLastUsedCellInRow:
							_sheetManager.MoveToLastUsedCellInRow(true);
							break;
						// One method serves both commands: true for rows, false for columns.
						case SpreadsheetCommandType.SelectColumns:
							_sheetManager.SelectRowsOrColumns(false);
							break;
						case SpreadsheetCommandType.SelectRows:
							_sheetManager.SelectRowsOrColumns(true);
							break;
						case SpreadsheetCommandType.SelectAllCells:
							_sheetManager.SelectAllCells();
							break;
						// True picks the first visible cell within the selection and false the
						// last.
						case SpreadsheetCommandType.FirstCellInViewWithinSelection:
							_sheetManager.MoveToFirstLastVisibleCellInSelection(true);
							break;
						case SpreadsheetCommandType.LastCellInViewWithinSelection:
							_sheetManager.MoveToFirstLastVisibleCellInSelection(false);
							break;
						// EnterEditMode passes false, while EnterEditModeAndClearValue passes true
						// together with string.Empty as a third argument.
						case SpreadsheetCommandType.EnterEditMode:
							_editHelper.BeginEdit(this.ActiveCell, false);
							break;
						// Flips between the two edit modes. ArrowKeysNavigateBetweenCells becomes
						// ArrowKeysAffectEditText, and any other current value becomes
						// ArrowKeysNavigateBetweenCells. This case assigns the property directly,
						// unlike the SetCurrentValue calls used for the other property changes in
						// this switch.
						case SpreadsheetCommandType.ToggleCellEditMode:
							this.CellEditMode = this.CellEditMode == SpreadsheetCellEditMode.ArrowKeysNavigateBetweenCells ?
								SpreadsheetCellEditMode.ArrowKeysAffectEditText : SpreadsheetCellEditMode.ArrowKeysNavigateBetweenCells;
							break;
						case SpreadsheetCommandType.EnterEditModeAndClearValue:
							_editHelper.BeginEdit(this.ActiveCell, true, string.Empty);
							break;
						// The four exit actions share one EndEdit call shape, each passing false
						// as the second argument.
						case SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell:
							_editHelper.EndEdit(SpreadsheetCellExitModeAction.UpdateActiveCell, false);
							break;
						case SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells:
							_editHelper.EndEdit(SpreadsheetCellExitModeAction.UpdateSelectedCells, false);
							break;
						case SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula:
							_editHelper.EndEdit(SpreadsheetCellExitModeAction.CreateArrayFormula, false);
							break;
						case SpreadsheetCommandType.ExitEditModeAndDiscardChanges:
							_editHelper.EndEdit(SpreadsheetCellExitModeAction.DiscardChanges, false);
							break;
						// ClearContents goes through ClearCellContents. ClearFormats instead wraps
						// the sheet-manager call in an exclusive undo transaction and passes null
						// as the third argument.
						case SpreadsheetCommandType.ClearContents:
							this.ClearCellContents();
							break;
						case SpreadsheetCommandType.ClearFormats:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.ClearFormatting, () =>
                            {
                                _sheetManager.ClearFormats(true, true, true);
                            }, null, IsExclusiveTransaction: true);
							break;
						case SpreadsheetCommandType.SelectCurrentArray:
							_sheetManager.SelectCurrentArray();
							break;						
						case SpreadsheetCommandType.SelectVisibleCellsOnly:
							_sheetManager.SelectVisibleCellsOnly();
							break;
						// True moves forward through the selection ranges and false moves
						// backward.
						case SpreadsheetCommandType.CellInNextSelectionRange:
							_sheetManager.CellInNextSelectionRange(true);
							break;
						case SpreadsheetCommandType.CellInPreviousSelectionRange:
							_sheetManager.CellInNextSelectionRange(false);
							break;
						case SpreadsheetCommandType.SelectActiveCellOnly:
							_sheetManager.SelectActiveCellOnly();
							break;
						// Undo and Redo each pass a count of 1 to the undo manager.
						case SpreadsheetCommandType.Undo:
							UndoManager.Undo(1);
							break;
						case SpreadsheetCommandType.Redo:
							UndoManager.Redo(1);
							break;

                        // Both Enter variants share one call, and the flag is true only for
                        // ShiftEnterKeyNavigation.
                        case SpreadsheetCommandType.EnterKeyNavigation:
                        case SpreadsheetCommandType.ShiftEnterKeyNavigation:
                            PerformEnterKeyNavigation(command == SpreadsheetCommandType.ShiftEnterKeyNavigation);
                            break;

                        // The first argument is true only for the Hide command of each pair. The
                        // second is true for the row pair and false for the column pair, so
                        // HideRows gives (true, true) and UnhideColumns gives (false, false).
                        case SpreadsheetCommandType.HideRows:
                        case SpreadsheetCommandType.UnhideRows:
                            this.HideRowsOrColumns(command == SpreadsheetCommandType.HideRows, true);
                            break;
                        case SpreadsheetCommandType.HideColumns:
                        case SpreadsheetCommandType.UnhideColumns:
                            this.HideRowsOrColumns(command == SpreadsheetCommandType.HideColumns, false);
                            break;
                        // True for AutoFitRowHeight and false for AutoFitColumnWidth.
                        case SpreadsheetCommandType.AutoFitRowHeight:
                        case SpreadsheetCommandType.AutoFitColumnWidth:
                            this.AutoFitRowsOrColumns(command == SpreadsheetCommandType.AutoFitRowHeight);
                            break;

                        // All four merge commands, Unmerge included, map to
                        // SpreadsheetCellMergeOperation values passed to MergeCells.
                        case SpreadsheetCommandType.MergeCells:
                            this.MergeCells(SpreadsheetCellMergeOperation.Merge);
                            break;
                        case SpreadsheetCommandType.MergeCellsAcross:
                            this.MergeCells(SpreadsheetCellMergeOperation.MergeAcross);
                            break;
                        case SpreadsheetCommandType.MergeCellsAndCenter:
                            this.MergeCells(SpreadsheetCellMergeOperation.MergeAndCenter);
                            break;
                        case SpreadsheetCommandType.UnmergeCells:
                            this.MergeCells(SpreadsheetCellMergeOperation.Unmerge);
                            break;
                        // Each worksheet tab command maps one-to-one to a SheetTabAction for
                        // ExecuteTabAction. RenameWorksheet is the only worksheet command here
                        // that calls its own method.
                        case SpreadsheetCommandType.AddNewWorksheet:
                            this.ExecuteTabAction(SheetTabAction.AddNewSheet);
                            break;
                        case SpreadsheetCommandType.InsertNewWorksheets:
                            this.ExecuteTabAction(SheetTabAction.InsertNewSheets);
                            break;
                        case SpreadsheetCommandType.ActivateNextWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivateNext);
                            break;
                        case SpreadsheetCommandType.ActivatePreviousWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivatePrevious);
                            break;
                        case SpreadsheetCommandType.ActivateAndSelectNextWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivateAndSelectNext);
                            break;
                        case SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivateAndSelectPrevious);
                            break;
                        case SpreadsheetCommandType.ScrollNextWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ScrollNext);
                            break;
                        case SpreadsheetCommandType.ScrollPreviousWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ScrollPrevious);
                            break;
                        case SpreadsheetCommandType.ScrollToFirstWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ScrollFirst);
                            break;
                        case SpreadsheetCommandType.ScrollToLastWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ScrollLast);
                            break;
                        case SpreadsheetCommandType.ActivatePreviousOutOfViewWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivatePreviousOutOfView);
                            break;
                        case SpreadsheetCommandType.ActivateNextOutOfViewWorksheet:
                            this.ExecuteTabAction(SheetTabAction.ActivateNextOutOfView);
                            break;
                        case SpreadsheetCommandType.SelectAllWorksheets:
                            this.ExecuteTabAction(SheetTabAction.SelectAllSheets);
                            break;
                        case SpreadsheetCommandType.UnselectWorksheets:
                            this.ExecuteTabAction(SheetTabAction.UnselectSheets);
                            break;
                        case SpreadsheetCommandType.DeleteWorksheets:
                            this.ExecuteTabAction(SheetTabAction.DeleteWorksheets);
                            break;
                        case SpreadsheetCommandType.RenameWorksheet:
                            this.RenameWorksheet();
                            break;
                        // Zoom commands map one-to-one onto SpreadsheetZoomOperation values.
                        case SpreadsheetCommandType.ZoomIn:
                            this.Zoom(SpreadsheetZoomOperation.ZoomIn);
                            break;
                        case SpreadsheetCommandType.ZoomOut:
                            this.Zoom(SpreadsheetZoomOperation.ZoomOut);
                            break;
                        case SpreadsheetCommandType.ZoomToSelection:
                            this.Zoom(SpreadsheetZoomOperation.ZoomToSelection);
                            break;
                        case SpreadsheetCommandType.ZoomTo100:
                            this.Zoom(SpreadsheetZoomOperation.ZoomTo100);
                            break;
                        // The new value is computed from the active cell's resolved format alone.
                        // It is handed to SetCellFormatting along with a setter delegate, a
                        // transaction operation and the CellFormatValue being changed. For
                        // ToggleBold, Toggle receives the current FontBoldResolved value.
                        case SpreadsheetCommandType.ToggleBold:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().FontBoldResolved),
                                SpreadsheetUtilities.SetBold,
                                SpreadsheetTransactionOperation.Bold,
                                CellFormatValue.FontBold);
                            break;
                        case SpreadsheetCommandType.ToggleItalic:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().FontItalicResolved),
                                SpreadsheetUtilities.SetItalic,
                                SpreadsheetTransactionOperation.Italic,
                                CellFormatValue.FontItalic);
                            break;
                        case SpreadsheetCommandType.ToggleStrikeThrough:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().FontStrikeoutResolved),
                                SpreadsheetUtilities.SetStrikeThrough,
                                SpreadsheetTransactionOperation.Strikethrough,
                                CellFormatValue.FontStrikeout);
                            break;
                        // Single and double underline both read FontUnderlineStyleResolved and
                        // ShouldUseAccountUnderlineForActiveCell, and they share the SetUnderline
                        // setter and the Underline transaction operation. They differ only in
                        // calling ToggleSingle rather than ToggleDouble.
                        case SpreadsheetCommandType.ToggleUnderline:
                            this.SetCellFormatting(SpreadsheetUtilities.ToggleSingle(this.GetResolvedActiveCellFormat().FontUnderlineStyleResolved, this.ShouldUseAccountUnderlineForActiveCell()),
                                SpreadsheetUtilities.SetUnderline,
                                SpreadsheetTransactionOperation.Underline,
                                CellFormatValue.FontUnderlineStyle);
                            break;
                        case SpreadsheetCommandType.ToggleDoubleUnderline:
                            this.SetCellFormatting(SpreadsheetUtilities.ToggleDouble(this.GetResolvedActiveCellFormat().FontUnderlineStyleResolved, this.ShouldUseAccountUnderlineForActiveCell()),
                                SpreadsheetUtilities.SetUnderline,
                                SpreadsheetTransactionOperation.Underline,
                                CellFormatValue.FontUnderlineStyle);
                            break;
                        // Reads ComputedWrapText and writes the opposite as an explicit
                        // ExcelDefaultableBoolean: a wrapping cell gets False, and any other cell
                        // gets True.
                        case SpreadsheetCommandType.ToggleWrapText:
                           this.SetCellFormatting(this.GetResolvedActiveCellFormat().ComputedWrapText ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True,
                                SpreadsheetUtilities.SetWrapText, SpreadsheetTransactionOperation.WrapText, CellFormatValue.WrapText);
                            break;
                        // Superscript becomes None, and any other style, Subscript included,
                        // becomes Superscript, so on a subscript cell this command switches
                        // straight to superscript. Both script commands record the Font
                        // transaction operation.
                        case SpreadsheetCommandType.ToggleSuperscript:
                            this.SetCellFormatting(this.GetResolvedActiveCellFormat().FontSuperscriptSubscriptStyleResolved == FontSuperscriptSubscriptStyle.Superscript ? FontSuperscriptSubscriptStyle.None : FontSuperscriptSubscriptStyle.Superscript,
                                SpreadsheetUtilities.SetSuperscriptSubscriptStyle,
                                SpreadsheetTransactionOperation.Font,
                                CellFormatValue.FontSuperscriptSubscriptStyle);
                            break;
                        // Mirror of the superscript case: Subscript becomes None, and anything
                        // else, Superscript included, becomes Subscript.
                        case SpreadsheetCommandType.ToggleSubscript:
                            this.SetCellFormatting(this.GetResolvedActiveCellFormat().FontSuperscriptSubscriptStyleResolved == FontSuperscriptSubscriptStyle.Subscript ? FontSuperscriptSubscriptStyle.None : FontSuperscriptSubscriptStyle.Subscript,
                                SpreadsheetUtilities.SetSuperscriptSubscriptStyle,
                                SpreadsheetTransactionOperation.Font,
                                CellFormatValue.FontSuperscriptSubscriptStyle);
                            break;
                        // True increases the indentation and false decreases it.
                        case SpreadsheetCommandType.IncreaseIndentation:
                            this.Indent(true);
                            break;
                        case SpreadsheetCommandType.DecreaseIndentation:
                            this.Indent(false);
                            break;
                        // ChangeFontSize receives the active cell's FontHeightResolved plus true
                        // to grow or false to shrink. Both directions record the FontSize
                        // operation.
                        case SpreadsheetCommandType.IncreaseFontSize:
                            this.SetCellFormatting(SpreadsheetUtilities.ChangeFontSize(this.GetResolvedActiveCellFormat().FontHeightResolved, true),
                                SpreadsheetUtilities.SetFontSize,
                                SpreadsheetTransactionOperation.FontSize,
                                CellFormatValue.FontHeight);
                            break;
                        case SpreadsheetCommandType.DecreaseFontSize:
                            this.SetCellFormatting(SpreadsheetUtilities.ChangeFontSize(this.GetResolvedActiveCellFormat().FontHeightResolved, false),
                                SpreadsheetUtilities.SetFontSize,
                                SpreadsheetTransactionOperation.FontSize,
                                CellFormatValue.FontHeight);
                            break;
                        // Horizontal alignments pass both the current resolved alignment and the
                        // requested one to Toggle, and each alignment has its own transaction
                        // operation.
                        case SpreadsheetCommandType.AlignHorizontalCenter:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().AlignmentResolved, HorizontalCellAlignment.Center),
                                SpreadsheetUtilities.SetAlignment,
                                SpreadsheetTransactionOperation.CenterAlignment,
                                CellFormatValue.Alignment);
                            break;
                        case SpreadsheetCommandType.AlignHorizontalLeft:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().AlignmentResolved, HorizontalCellAlignment.Left),
                                SpreadsheetUtilities.SetAlignment,
                                SpreadsheetTransactionOperation.LeftAlignment,
                                CellFormatValue.Alignment);
                            break;
                        case SpreadsheetCommandType.AlignHorizontalRight:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().AlignmentResolved, HorizontalCellAlignment.Right),
                                SpreadsheetUtilities.SetAlignment,
                                SpreadsheetTransactionOperation.RightAlignment,
                                CellFormatValue.Alignment);
                            break;
                        case SpreadsheetCommandType.AlignHorizontalJustify:
                            this.SetCellFormatting(SpreadsheetUtilities.Toggle(this.GetResolvedActiveCellFormat().AlignmentResolved, HorizontalCellAlignment.Justify),
                                SpreadsheetUtilities.SetAlignment,
                                SpreadsheetTransactionOperation.JustifyAlignment,
                                CellFormatValue.Alignment);
                            break;
                        // Vertical alignments do not read the current format; the same requested
                        // value is passed on every call.
                        case SpreadsheetCommandType.AlignVerticalTop:
                            this.SetCellFormatting(VerticalCellAlignment.Top,
                                SpreadsheetUtilities.SetVerticalAlignment,
                                SpreadsheetTransactionOperation.TopAlignment,
                                CellFormatValue.VerticalAlignment);
                            break;
                        case SpreadsheetCommandType.AlignVerticalBottom:
                            this.SetCellFormatting(VerticalCellAlignment.Bottom,
                                SpreadsheetUtilities.SetVerticalAlignment,
                                SpreadsheetTransactionOperation.BottomAlignment,
                                CellFormatValue.VerticalAlignment);
                            break;
                        case SpreadsheetCommandType.AlignVerticalMiddle:
                            this.SetCellFormatting(VerticalCellAlignment.Center,
                                SpreadsheetUtilities.SetVerticalAlignment,
                                SpreadsheetTransactionOperation.MiddleAlignment,
                                CellFormatValue.VerticalAlignment);
                            break;
                        // ToggleSplit takes false for a plain split and true for frozen panes.
                        case SpreadsheetCommandType.ToggleSplitPanes:
                            _sheetManager.ToggleSplit(false);
                            break;
                        case SpreadsheetCommandType.ToggleFreezePanes:
                            _sheetManager.ToggleSplit(true);
                            break;
                        // FreezeFirstColumn passes (0, 1) and FreezeFirstRow passes (1, 0), so the
                        // first argument pairs with rows and the second with columns.
                        case SpreadsheetCommandType.FreezeFirstColumn:
                            _sheetManager.Freeze(0, 1);
                            break;
                        case SpreadsheetCommandType.FreezeFirstRow:
                            _sheetManager.Freeze(1, 0);
                            break;
                        // The flags come from the command itself. RemoveColumnScrollRegionSplit
                        // gives (false, true), RemoveRowScrollRegionSplit gives (true, false) and
                        // RemoveScrollRegionSplits gives (true, true).
                        case SpreadsheetCommandType.RemoveColumnScrollRegionSplit:
                        case SpreadsheetCommandType.RemoveRowScrollRegionSplit:
                        case SpreadsheetCommandType.RemoveScrollRegionSplits:
                            _sheetManager.RemoveSplit(command != SpreadsheetCommandType.RemoveColumnScrollRegionSplit, command != SpreadsheetCommandType.RemoveRowScrollRegionSplit);
                            break;
                        // Same derivation as the remove cases: SnapColumnScrollRegionSplit gives
                        // (false, true), SnapRowScrollRegionSplit gives (true, false) and
                        // SnapScrollRegionSplits gives (true, true).
                        case SpreadsheetCommandType.SnapColumnScrollRegionSplit:
                        case SpreadsheetCommandType.SnapRowScrollRegionSplit:
                        case SpreadsheetCommandType.SnapScrollRegionSplits:
                            _sheetManager.SnapSplit(command != SpreadsheetCommandType.SnapColumnScrollRegionSplit, command != SpreadsheetCommandType.SnapRowScrollRegionSplit);
                            break;

                        // Row and column inserts and deletes pass sheet-manager methods directly
                        // as the action, each in an exclusive undo transaction. Row and column
                        // deletes share the Delete operation, while cell deletes use DeleteCells.
                        case SpreadsheetCommandType.InsertRows:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.InsertRows, _sheetManager.InsertRows, IsExclusiveTransaction: true);
                            break;

                        case SpreadsheetCommandType.DeleteRows:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.Delete, _sheetManager.DeleteRows, IsExclusiveTransaction: true); 
                            break;

                        case SpreadsheetCommandType.InsertColumns:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.InsertColumns, _sheetManager.InsertColumns, IsExclusiveTransaction: true);
                            break;

                        case SpreadsheetCommandType.DeleteColumns:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.Delete, _sheetManager.DeleteColumns, IsExclusiveTransaction: true); 
                            break;

                        // InsertCells and DeleteCells take a nullable flag. It is null for the
                        // plain commands, false for InsertCellsShiftDown and DeleteCellsShiftUp,
                        // and true for InsertCellsShiftRight and DeleteCellsShiftLeft.
                        case SpreadsheetCommandType.InsertCells:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.InsertCells, () =>
                            {
                                _sheetManager.InsertCells(null);
                            }, IsExclusiveTransaction: true);
                            break;

                        case SpreadsheetCommandType.DeleteCells:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.DeleteCells, () =>
                            {
                                _sheetManager.DeleteCells(null); 
                            }, IsExclusiveTransaction: true); 
                            break;

                        case SpreadsheetCommandType.InsertCellsShiftDown:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.InsertCells, () => 
                            { 
                                _sheetManager.InsertCells(false); 
                            }, IsExclusiveTransaction: true); 
                            break;

                        case SpreadsheetCommandType.DeleteCellsShiftLeft:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.DeleteCells, () => 
                            {
                                _sheetManager.DeleteCells(true); 
                            }, IsExclusiveTransaction: true);
                            break;

                        case SpreadsheetCommandType.InsertCellsShiftRight:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.InsertCells, () =>
                            {
                                _sheetManager.InsertCells(true); 
                            }, IsExclusiveTransaction: true); 
                            break;

                        case SpreadsheetCommandType.DeleteCellsShiftUp:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.DeleteCells, () =>
                            {
                                _sheetManager.DeleteCells(false); 
                            }, IsExclusiveTransaction: true); 
                            break;
                        // Paste is wrapped in an exclusive undo transaction, while Copy and Cut
                        // are not. Cut differs from Copy only by passing true to CopyToClipboard.
                        case SpreadsheetCommandType.Paste:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.Paste, this.Paste, IsExclusiveTransaction: true); 
                            break;
                        case SpreadsheetCommandType.Copy:
                            this.CopyToClipboard(false);
                            break;
                        case SpreadsheetCommandType.Cut:
                            this.CopyToClipboard(true);
                            break;
                        // Toggling formula display calls the sheet manager directly, outside any
                        // undo transaction.
                        case SpreadsheetCommandType.ToggleShowFormulasInCells:
                           _sheetManager.ToggleShowFormulaInCells();
                            break;
                        case SpreadsheetCommandType.OpenHyperlink:
                            this.OpenHyperlink();
                            break;

                        // RemoveHyperlinks passes (true, true) and ClearHyperlinks passes (false,
                        // true), each under its own transaction operation.
                        case SpreadsheetCommandType.RemoveHyperlinks:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.RemoveHyperlinks, () =>
                            {
                                _sheetManager.RemoveHyperlinks(true, true);
                            }, IsExclusiveTransaction: true);
                            break;

                        case SpreadsheetCommandType.ClearHyperlinks:
                            this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.ClearHyperlinks, () =>
                            {
                                _sheetManager.RemoveHyperlinks(false, true);
                            }, IsExclusiveTransaction: true);
                            break;

                        // True for FirstUnlockedCell and false for LastUnlockedCell.
                        case SpreadsheetCommandType.FirstUnlockedCell:
                        case SpreadsheetCommandType.LastUnlockedCell:
                            _sheetManager.MoveToFirstLastUnlockedCell(command == SpreadsheetCommandType.FirstUnlockedCell);
                            break;
                        // Writes back the default value that GetDefaultValue returns for
                        // NameBoxWidthProperty on this control.
                        case SpreadsheetCommandType.ResetNameBoxWidth:
                            DependencyPropertyUtilities.SetCurrentValue(this, XamSpreadsheet.NameBoxWidthProperty, DependencyPropertyUtilities.GetDefaultValue(this, NameBoxWidthProperty));
                            break;
						// Reached by commands that passed CanExecuteCommand and the executing
						// event but have no case here. The method then returns false, yet still
						// raises the executed event.
						default:
							result = false;
							break;
					}
				}
			}
			finally
			{
				// Runs on every path out of the try, including the early false return and
				// exceptions, and it runs before the executed event is raised.
				this.ResumeSynchronization(true);
			}

            // Skipped when the executing event was cancelled, when leaving edit mode failed, or
            // when a case threw. It is raised both for handled commands and for those that fell
            // through to the default case.
            this.OnCommandExecuted(new SpreadsheetCommandExecutedEventArgs(command, commandParameter, sourceElement));

			return result;
        }
		#endregion ExecuteCommand

        #endregion Private Methods
    }
}
