/*
 * Builds the keyboard command tables for a spreadsheet control and passes them to the
 * CommandsHelper base. GetMinimumStates gives each listed command a mask of state bits that rule
 * it out and a mask of bits it requires. Every one of those disallowed masks also carries the
 * InNameBox bit. GetCommandWrappers binds key gestures to commands, each with its own state masks
 * and, through Add, a set of barred modifiers made of every modifier the gesture does not require.
 * Many keys are bound several times, and those state masks are what separate, for example, plain
 * Home or Escape by mode.
 */
using System.Windows.Input;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core {
	/// <summary>
	/// The only member beyond the methods is the InNameBox constant. Both tables come from static
	/// builders, so they can be built without an instance, and a new pair of arrays is built for
	/// every instance.
	/// </summary>
	internal class SpreadsheetCommandsHelper : CommandsHelper<SpreadsheetCommandType> {
		/// <summary>
		/// This state is used to determine whether the mouse is directly over the name box.  This allows for 
		/// shortcut keys to be ignored automatically when you are typing in the name box.
		/// </summary>
		const long InNameBox = (long)1 << 31;

		/// <summary>
		/// Key bindings are passed first and command definitions second. Both arrays are new on
		/// each construction, so no table is shared between helpers.
		/// </summary>
		internal SpreadsheetCommandsHelper()
            : base(GetCommandWrappers(), GetMinimumStates()) { }

		/// <summary>
		/// Returns one CommandDefinition per command name passed to AddDefinitions, in call order.
		/// A disallowed mask of 0 leaves only the InNameBox bit that AddDefinitions adds, and a
		/// required mask of 0 adds no precondition. Several groups come in pairs in which one
		/// command is barred by the very bit the other requires. For example, EnterEndMode is
		/// barred by IsInEndMode while ExitEndMode requires it, and Undo is barred by
		/// IsRenamingWorksheet while CancelRenameWorksheet requires it.
		/// </summary>
		internal static CommandDefinition[] GetMinimumStates() {
			// Grows by one entry per command. Nothing checks for a command named twice, so naming
			// the same command in a second AddDefinitions call would add a second definition for
			// it.
			var definitions = new List<CommandDefinition>();

			// Pane switching is barred while panes are frozen and requires HasMultiplePanes.
			// SnapScrollRegionSplits reuses the same pair of masks below.
			AddDefinitions(definitions, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasMultiplePanes,
				SpreadsheetCommandType.ActivateNextPane,
				SpreadsheetCommandType.ActivatePreviousPane);

			// Snapping the column split is barred by frozen panes and requires a column split. The
			// row version on the next call mirrors it with HasRowScrollRegionSplit.
			AddDefinitions(definitions, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasColumnScrollRegionSplit,
				SpreadsheetCommandType.SnapColumnScrollRegionSplit);

			AddDefinitions(definitions, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasRowScrollRegionSplit,
				SpreadsheetCommandType.SnapRowScrollRegionSplit);

			AddDefinitions(definitions, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasMultiplePanes,
				SpreadsheetCommandType.SnapScrollRegionSplits);

			// Removing a split, unlike snapping it, lists no disallowed state. Frozen panes
			// therefore do not bar it, and only the InNameBox bit does.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasColumnScrollRegionSplit,
				SpreadsheetCommandType.RemoveColumnScrollRegionSplit);

			AddDefinitions(definitions, 0, SpreadsheetStates.HasRowScrollRegionSplit,
				SpreadsheetCommandType.RemoveRowScrollRegionSplit);

			AddDefinitions(definitions, 0, SpreadsheetStates.HasMultiplePanes,
				SpreadsheetCommandType.RemoveScrollRegionSplits);

			// Selection-changing navigation requires only a worksheet. Nothing in this definition
			// bars it during edit mode or renaming. The arrow-driven key bindings for these
			// commands bar ArrowKeysNavigateWithinCell and IsRenamingWorksheet themselves.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.CellInSelectionAbove,
				SpreadsheetCommandType.CellInSelectionBelow,
				SpreadsheetCommandType.CellInSelectionRight,
				SpreadsheetCommandType.CellInSelectionLeft,
				SpreadsheetCommandType.EnterKeyNavigation,
				SpreadsheetCommandType.ShiftEnterKeyNavigation,
				SpreadsheetCommandType.FirstCellInViewWithinSelection,
				SpreadsheetCommandType.LastCellInViewWithinSelection,
				SpreadsheetCommandType.SelectCellRight,
				SpreadsheetCommandType.SelectCellLeft,
				SpreadsheetCommandType.SelectCellAbove,
				SpreadsheetCommandType.SelectCellBelow,
				SpreadsheetCommandType.SelectCellWithDataLeft,
				SpreadsheetCommandType.SelectCellWithDataRight,
				SpreadsheetCommandType.SelectCellWithDataAbove,
				SpreadsheetCommandType.SelectCellWithDataBelow,
				SpreadsheetCommandType.SelectEdgeCellWithDataLeft,
				SpreadsheetCommandType.SelectEdgeCellWithDataRight,
				SpreadsheetCommandType.SelectEdgeCellWithDataAbove,
				SpreadsheetCommandType.SelectEdgeCellWithDataBelow,
				SpreadsheetCommandType.SelectCellPageBelow,
				SpreadsheetCommandType.SelectCellPageAbove,
				SpreadsheetCommandType.SelectCellPageRight,
				SpreadsheetCommandType.SelectCellPageLeft,
				SpreadsheetCommandType.SelectFirstCellInRow,
				SpreadsheetCommandType.SelectFirstCellInView,
				SpreadsheetCommandType.SelectFirstCellInWorksheet,
				SpreadsheetCommandType.SelectLastCellInView,
				SpreadsheetCommandType.SelectLastUsedCell,
				SpreadsheetCommandType.SelectLastUsedCellInRow,
				SpreadsheetCommandType.SelectCurrentRegion,
				SpreadsheetCommandType.SelectAllCells,
				SpreadsheetCommandType.SelectCurrentArray,
				SpreadsheetCommandType.SelectVisibleCellsOnly,
				SpreadsheetCommandType.CellInNextSelectionRange,
				SpreadsheetCommandType.CellInPreviousSelectionRange,
				SpreadsheetCommandType.SelectActiveCellOnly,
				SpreadsheetCommandType.FirstUnlockedCell,
				SpreadsheetCommandType.LastUnlockedCell,
				SpreadsheetCommandType.SelectColumns,
				SpreadsheetCommandType.SelectRows);

			// Auto-fit is governed by the matching format-rows or format-columns protection bit,
			// not by edit mode or renaming.
			AddDefinitions(definitions, SpreadsheetStates.IsFormatRowsProtected, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.AutoFitRowHeight);

			AddDefinitions(definitions, SpreadsheetStates.IsFormatColumnsProtected, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.AutoFitColumnWidth);

            // Clipboard commands are barred only while a worksheet tab is being renamed. Edit mode
            // does not bar them in this definition.
            AddDefinitions(definitions, SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
                SpreadsheetCommandType.Cut,
                SpreadsheetCommandType.Copy,
                SpreadsheetCommandType.Paste);

			// Font toggles and size changes are barred by format-cells protection and by renaming.
			// Unlike the alignment group below, they are not barred by IsInEditMode.
			AddDefinitions(definitions, SpreadsheetStates.IsFormatCellsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.ToggleBold,
				SpreadsheetCommandType.ToggleItalic,
				SpreadsheetCommandType.ToggleStrikeThrough,
				SpreadsheetCommandType.ToggleDoubleUnderline,
				SpreadsheetCommandType.ToggleUnderline,
				SpreadsheetCommandType.ToggleSubscript,
				SpreadsheetCommandType.ToggleSuperscript,
				SpreadsheetCommandType.DecreaseFontSize,
				SpreadsheetCommandType.IncreaseFontSize);

			// InsertCells, DeleteCells and the formula display toggle share the plain block on
			// edit mode or renaming that many later groups also start from.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.InsertCells,
				SpreadsheetCommandType.DeleteCells,
				SpreadsheetCommandType.ToggleShowFormulasInCells);

			// Alignment, wrapping and indentation add IsInEditMode to the font group's block, so
			// they are refused while a cell is being edited.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatCellsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.AlignHorizontalCenter,
				SpreadsheetCommandType.AlignHorizontalJustify,
				SpreadsheetCommandType.AlignHorizontalLeft,
				SpreadsheetCommandType.AlignHorizontalRight,
				SpreadsheetCommandType.AlignVerticalBottom,
				SpreadsheetCommandType.AlignVerticalMiddle,
				SpreadsheetCommandType.ToggleWrapText,
				SpreadsheetCommandType.AlignVerticalTop,
				SpreadsheetCommandType.DecreaseIndentation,
				SpreadsheetCommandType.IncreaseIndentation);

			// The rule is crossed: row insertion is barred when whole columns are selected, and
			// column insertion, on the next call, when whole rows are. Each also has its own
			// protection bit. Example: with HasColumnsSelected set and IsInsertColumnsProtected
			// clear, InsertRows is barred but InsertColumns is not.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsInsertRowsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.InsertRows);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsInsertColumnsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.InsertColumns);

			// Deletion follows the same crossed rule: DeleteRows is barred by a column selection
			// and DeleteColumns by a row selection, each with its own delete-protection bit.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsDeleteRowsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.DeleteRows);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsDeleteColumnsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.DeleteColumns);

			// Shifting cells down or up is barred by a column selection, and shifting right or
			// left by a row selection. Both groups are barred by whole-worksheet protection rather
			// than by a per-operation bit.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.InsertCellsShiftDown,
				SpreadsheetCommandType.DeleteCellsShiftUp);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.InsertCellsShiftRight,
				SpreadsheetCommandType.DeleteCellsShiftLeft);

			// View commands (zoom, split and freeze) and the two hyperlink-clearing commands
			// require only a worksheet outside edit mode and renaming.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.ZoomIn,
				SpreadsheetCommandType.ZoomOut,
				SpreadsheetCommandType.ZoomTo100,
				SpreadsheetCommandType.ZoomToSelection,
				SpreadsheetCommandType.ToggleSplitPanes,
				SpreadsheetCommandType.ToggleFreezePanes,
				SpreadsheetCommandType.FreezeFirstColumn,
				SpreadsheetCommandType.FreezeFirstRow,
				SpreadsheetCommandType.ClearHyperlinks,
				SpreadsheetCommandType.RemoveHyperlinks);

			// Hiding and unhiding columns add format-columns protection to the edit and rename
			// block. The row pair on the next call adds format-rows protection instead.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatColumnsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.HideColumns,
				SpreadsheetCommandType.UnhideColumns);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatRowsProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.HideRows,
				SpreadsheetCommandType.UnhideRows);

			// Merging and unmerging are barred by worksheet protection as well as by edit mode and
			// renaming.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.MergeCellsAndCenter,
				SpreadsheetCommandType.MergeCellsAcross,
				SpreadsheetCommandType.MergeCells,
				SpreadsheetCommandType.UnmergeCells);

			// Plain moves of the active cell require only a worksheet. The scroll group on the
			// next call uses the same masks.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.CellAbove,
				SpreadsheetCommandType.CellBelow,
				SpreadsheetCommandType.CellLeft,
				SpreadsheetCommandType.CellRight,
				SpreadsheetCommandType.CellWithDataAbove,
				SpreadsheetCommandType.CellWithDataBelow,
				SpreadsheetCommandType.CellWithDataLeft,
				SpreadsheetCommandType.CellWithDataRight,
				SpreadsheetCommandType.EdgeCellWithDataAbove,
				SpreadsheetCommandType.EdgeCellWithDataBelow,
				SpreadsheetCommandType.EdgeCellWithDataLeft,
				SpreadsheetCommandType.EdgeCellWithDataRight,
				SpreadsheetCommandType.CellPageLeft,
				SpreadsheetCommandType.CellPageRight,
				SpreadsheetCommandType.CellPageAbove,
				SpreadsheetCommandType.CellPageBelow,
				SpreadsheetCommandType.FirstCellInView,
				SpreadsheetCommandType.LastCellInView,
				SpreadsheetCommandType.FirstCellInRow,
				SpreadsheetCommandType.FirstCellInWorksheet);

			// Scrolling requires only a worksheet here. Whether a key scrolls or moves the active
			// cell is decided by the HasScrollLock bit on the key bindings, not by this
			// definition.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.ScrollUp,
				SpreadsheetCommandType.ScrollDown,
				SpreadsheetCommandType.ScrollLeft,
				SpreadsheetCommandType.ScrollRight,
				SpreadsheetCommandType.ScrollPageLeft,
				SpreadsheetCommandType.ScrollPageRight,
				SpreadsheetCommandType.ScrollPageAbove,
				SpreadsheetCommandType.ScrollPageBelow);

			// EnterEndMode is barred by the bit that ExitEndMode requires. End is bound to both
			// commands, and these two masks are what keep them apart.
			AddDefinitions(definitions, SpreadsheetStates.IsInEndMode, 0, SpreadsheetCommandType.EnterEndMode);
			AddDefinitions(definitions, 0, SpreadsheetStates.IsInEndMode, SpreadsheetCommandType.ExitEndMode);

			// The required mask ORs HasWorkbook with AddWorksheet into one value. Workbook
			// protection and edit mode bar the command.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected, SpreadsheetStates.HasWorkbook | SpreadsheetStates.AddWorksheet,
				SpreadsheetCommandType.AddNewWorksheet);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorkbook | SpreadsheetStates.AddWorksheet,
				SpreadsheetCommandType.InsertNewWorksheets);

			// Deleting sheets uses the DeleteWorksheet bit in place of AddWorksheet, alongside
			// HasWorkbook.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorkbook | SpreadsheetStates.DeleteWorksheet,
				SpreadsheetCommandType.DeleteWorksheets);

			// Renaming requires only HasWorkbook, and it is barred while a rename is already in
			// progress.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorkbook,
				SpreadsheetCommandType.RenameWorksheet);

			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.ActivateNextWorksheet,
				SpreadsheetCommandType.ActivatePreviousWorksheet,
				SpreadsheetCommandType.ActivateAndSelectNextWorksheet,
				SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet,
				SpreadsheetCommandType.SelectAllWorksheets);

			// Unselecting sheets requires more than one selected sheet. The next group (hyperlink
			// opening and validation circles) is barred by exactly that state.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasMultipleSelectedWorksheets,
				SpreadsheetCommandType.UnselectWorksheets);

			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasMultipleSelectedWorksheets | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.OpenHyperlink,
				SpreadsheetCommandType.CircleInvalidData,
				SpreadsheetCommandType.ClearValidationCircles);

			// The required mask holds both HasWorksheet and IsPreviousWorksheetTabOutOfView. The
			// next call mirrors it toward the last sheet with IsNextWorksheetTabOutOfView.
			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsPreviousWorksheetTabOutOfView,
				SpreadsheetCommandType.ScrollPreviousWorksheet,
				SpreadsheetCommandType.ScrollToFirstWorksheet,
				SpreadsheetCommandType.ActivatePreviousOutOfViewWorksheet);

			AddDefinitions(definitions, 0, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsNextWorksheetTabOutOfView,
				SpreadsheetCommandType.ScrollNextWorksheet,
				SpreadsheetCommandType.ScrollToLastWorksheet,
				SpreadsheetCommandType.ActivateNextOutOfViewWorksheet);

			// Entering edit mode is barred by edit mode itself, while the exit commands on the
			// next call require it. F2 is bound to both EnterEditMode and ToggleCellEditMode with
			// no state masks, so these definitions alone separate the two.
			AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.HasWorksheet,
				SpreadsheetCommandType.EnterEditMode,
				SpreadsheetCommandType.EnterEditModeAndClearValue,
				SpreadsheetCommandType.ClearContents);

			// These exit commands list no disallowed state of their own, so apart from InNameBox
			// they depend only on IsInEditMode being set.
			AddDefinitions(definitions, 0, SpreadsheetStates.IsInEditMode,
				SpreadsheetCommandType.ToggleCellEditMode,
				SpreadsheetCommandType.ExitEditModeAndDiscardChanges,
				SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell,
				SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells,
				SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula);

			// Each selection-mode switch is barred by the mode it switches to and requires
			// nothing. It therefore fits from either of the other two modes.
			AddDefinitions(definitions, SpreadsheetStates.IsInNormalSelectionMode, 0, SpreadsheetCommandType.SwitchToNormalSelectionMode);
			AddDefinitions(definitions, SpreadsheetStates.IsInExtendedSelectionMode, 0, SpreadsheetCommandType.SwitchToExtendSelectionMode);
			AddDefinitions(definitions, SpreadsheetStates.IsInAddToSelectionMode, 0, SpreadsheetCommandType.SwitchToAddToSelectionMode);

            // Undo and Redo require CanUndo or CanRedo respectively and are barred while renaming.
            // Their Ctrl+Z and Ctrl+Y bindings carry no state masks.
            AddDefinitions(definitions, SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.CanUndo, SpreadsheetCommandType.Undo);
            AddDefinitions(definitions, SpreadsheetStates.IsRenamingWorksheet, SpreadsheetStates.CanRedo, SpreadsheetCommandType.Redo);
            // The rename commit and cancel require IsRenamingWorksheet. Their Escape, Return and
            // Tab bindings carry no state masks, so this definition is what ties those keys to
            // renaming.
            AddDefinitions(definitions, 0, SpreadsheetStates.IsRenamingWorksheet, SpreadsheetCommandType.CancelRenameWorksheet, SpreadsheetCommandType.CommitRenameWorksheet);

            // ToArray copies the list into the returned array.
            return definitions.ToArray();
		}

		/// <summary>
		/// Gives every command in commands the same pair of masks. The enum values are widened to
		/// long so they can be ORed with InNameBox. (long)1 &lt;&lt; 31 is 2147483648. An int shift
		/// would instead give int.MinValue, which widens to a negative long with all upper bits
		/// set. An empty commands array adds nothing.
		/// </summary>
		static void AddDefinitions(List<CommandDefinition> definitions, SpreadsheetStates disallowed, SpreadsheetStates required, params SpreadsheetCommandType[] commands) {
			long states = (long)disallowed;
			long requiredStates = (long)required;

			// ignore if in name box
			states |= InNameBox;

			// The masks are computed once and reused for each command. Every definition built here
			// has the InNameBox bit in its disallowed mask, whatever the caller passed, including
			// 0.
			foreach (var c in commands) {
				definitions.Add(new CommandDefinition(c, states, requiredStates));
			}
		}

		/// <summary>
		/// Returns the key bindings in the order they were added. The bindings for one key differ
		/// by required modifiers or by state masks. Plain Left, for instance, has four bindings:
		/// CellLeft bars scroll lock, end mode and extended selection; SelectCellLeft requires
		/// extended selection; ScrollLeft requires scroll lock; EdgeCellWithDataLeft requires end
		/// mode. Each arrow binding bars ArrowKeysNavigateWithinCell and IsRenamingWorksheet.
		/// </summary>
		internal static CommandWrapper[] GetCommandWrappers()
		{
			// Each Add call appends one binding, or two when exitEndMode is true.
			var wrappers = new List<CommandWrapper>();

			// toggles
			Add(wrappers, SpreadsheetCommandType.SwitchToAddToSelectionMode, Key.F8, ModifierKeys.Shift, null, SpreadsheetStates.HasWorksheet);
			// Shift+F8 is bound twice. The binding above requires only a worksheet, and its
			// definition bars IsInAddToSelectionMode. This one requires that mode, so a second
			// press returns to normal selection. The next two calls do the same for plain F8 and
			// extended selection.
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.F8, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode);
			Add(wrappers, SpreadsheetCommandType.SwitchToExtendSelectionMode, Key.F8, ModifierKeys.None, null, SpreadsheetStates.HasWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.F8, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode);
			// Escape has three bindings. This one is barred in edit mode and renaming;
			// ExitEditModeAndDiscardChanges has a definition that requires IsInEditMode;
			// CancelRenameWorksheet has a definition that requires IsRenamingWorksheet.
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Escape, ModifierKeys.None, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);
			// In add-to-selection mode, each Shift-extended move is also bound to a return to
			// normal selection. These bindings sit beside other bindings for the same gestures,
			// such as SelectCellAbove on Shift+Up.
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Up, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Down, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Left, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Right, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Prior, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Next, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Home, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.End, ModifierKeys.Shift, null, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// Plain End is bound to both EnterEndMode and ExitEndMode, and their definitions split
			// the two by IsInEndMode. ExitEndMode bars fewer states, so end mode can still be left
			// with End while, for example, IsNavigatingUnlockedCellsOnly is set.
			Add(wrappers, SpreadsheetCommandType.EnterEndMode, Key.End, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsInAddToSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ExitEndMode, Key.End, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsRenamingWorksheet);
			// Shift+End has the same pair of bindings, with identical barred states for entering
			// and leaving end mode.
			Add(wrappers, SpreadsheetCommandType.EnterEndMode, Key.End, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ExitEndMode, Key.End, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// cell selection by exiting edit mode
			Add(wrappers, SpreadsheetCommandType.EnterEditMode, Key.F2);
			// Backspace with no modifier starts editing with the value cleared. Shift+Backspace is
			// a separate binding, to SelectActiveCellOnly, because Add bars Shift here.
			Add(wrappers, SpreadsheetCommandType.EnterEditModeAndClearValue, Key.Back);
			// This binding carries no state masks. It relies on the definition of
			// ExitEditModeAndDiscardChanges requiring IsInEditMode.
			Add(wrappers, SpreadsheetCommandType.ExitEditModeAndDiscardChanges, Key.Escape, ModifierKeys.None);
			// Ctrl+Return and Ctrl+Shift+Return stay distinct because each binding bars every
			// modifier it does not require: Alt, Shift and Windows here, and Alt and Windows on
			// the next call.
			Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells, Key.Return, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula, Key.Return, ModifierKeys.Control | ModifierKeys.Shift);
			// Plain Return is bound here barred by EnterKeyNavigation. It is also bound to the
			// EnterKeyNavigation command further down, which requires that state, and in end mode
			// to LastUsedCellInRow.
			Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell, Key.Return, ModifierKeys.None, null, 0, SpreadsheetStates.EnterKeyNavigation);
			// F2 is also bound to EnterEditMode above. That command's definition bars edit mode,
			// while ToggleCellEditMode's definition requires it.
			Add(wrappers, SpreadsheetCommandType.ToggleCellEditMode, Key.F2);
            // The rename bindings carry no state masks. Return and Tab, each plain, with Shift and
            // with Control, all commit the rename, and every one needs its own call because Add
            // bars unrequired modifiers.
            Add(wrappers, SpreadsheetCommandType.CancelRenameWorksheet, Key.Escape);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Return);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Return, ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Return, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Tab);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Tab, ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet, Key.Tab, ModifierKeys.Control);
			// Plain Delete clears contents, while Shift+Delete is bound to Cut further down. The
			// barred modifiers keep the two from overlapping.
			Add(wrappers, SpreadsheetCommandType.ClearContents, Key.Delete);
			// The plain arrows move the active cell only outside scroll lock, end mode and
			// extended selection. Other bindings for the same keys cover each of those states.
			Add(wrappers, SpreadsheetCommandType.CellLeft, Key.Left, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellRight, Key.Right, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellAbove, Key.Up, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellBelow, Key.Down, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// Shift+arrow extends the selection unless scroll lock or end mode is on. In end mode,
			// Shift+arrow is bound to SelectEdgeCellWithData instead. In add-to-selection mode, it
			// is also bound to SwitchToNormalSelectionMode.
			Add(wrappers, SpreadsheetCommandType.SelectCellLeft, Key.Left, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellRight, Key.Right, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellAbove, Key.Up, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellBelow, Key.Down, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// In extended selection mode the plain arrows select rather than move, which pairs
			// with CellLeft and its siblings barring IsInExtendedSelectionMode.
			Add(wrappers, SpreadsheetCommandType.SelectCellLeft, Key.Left, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellRight, Key.Right, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellAbove, Key.Up, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellBelow, Key.Down, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// Ctrl+arrow jumps to the data edge. In extended mode the later bindings extend the
			// selection to that edge instead, and with scroll lock Ctrl+arrow scrolls a page.
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft, Key.Left, ModifierKeys.Control, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight, Key.Right, ModifierKeys.Control, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove, Key.Up, ModifierKeys.Control, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow, Key.Down, ModifierKeys.Control, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// Ctrl+Shift+arrow bars only in-cell arrow navigation and renaming, so it selects to
			// the data edge even with scroll lock or end mode on.
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// Tab moves within the selection unless navigation is limited to unlocked cells. In
			// that state the Tab bindings to CellRight and CellLeft further down apply instead,
			// and while renaming, Tab commits the name.
			Add(wrappers, SpreadsheetCommandType.CellInSelectionRight, Key.Tab, ModifierKeys.None, null, 0, SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellInSelectionLeft, Key.Tab, ModifierKeys.Shift, null, 0, SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.IsRenamingWorksheet);
			// Ctrl+Alt with Right or Left moves the active cell to the next or previous range of a
			// multi-range selection.
			Add(wrappers, SpreadsheetCommandType.CellInNextSelectionRange, Key.Right, ModifierKeys.Alt | ModifierKeys.Control, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellInPreviousSelectionRange, Key.Left, ModifierKeys.Alt | ModifierKeys.Control, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// exitEndMode is true, so Add also binds Shift+Backspace to ExitEndMode with the same
			// masks.
			Add(wrappers, SpreadsheetCommandType.SelectActiveCellOnly, Key.Back, ModifierKeys.Shift, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectVisibleCellsOnly, Key.Oem1, ModifierKeys.Alt, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCurrentArray, Key.Oem2, ModifierKeys.Control, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);
			// This binding has no state masks. The definition of ToggleShowFormulasInCells bars
			// edit mode and renaming.
			Add(wrappers, SpreadsheetCommandType.ToggleShowFormulasInCells, Key.Oem3, ModifierKeys.Control );
			// Ctrl+Space and Shift+Space select columns and rows. Ctrl+Shift+Space is a separate
			// binding, to SelectCurrentRegion, because each binding bars the modifiers it does not
			// require.
			Add(wrappers, SpreadsheetCommandType.SelectColumns, Key.Space, ModifierKeys.Control, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectRows, Key.Space, ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// formatting
			Add(wrappers, SpreadsheetCommandType.Undo, Key.Z, ModifierKeys.Control);
			// Undo and Redo have no state masks here and rely on their definitions requiring
			// CanUndo or CanRedo.
			Add(wrappers, SpreadsheetCommandType.Redo, Key.Y, ModifierKeys.Control);
			// Bold, italic and underline each have two gestures, Control with a digit key and
			// Control with a letter. Strikethrough has only the digit form.
			Add(wrappers, SpreadsheetCommandType.ToggleBold, Key.D2, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleBold, Key.B, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleItalic, Key.D3, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleItalic, Key.I, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleUnderline, Key.D4, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleUnderline, Key.U, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ToggleStrikeThrough, Key.D5, ModifierKeys.Control);

			// whole clipboard commands only allowed on worksheet
			Add(wrappers, SpreadsheetCommandType.Cut, Key.X, ModifierKeys.Control);
			// Each clipboard command has two gestures: Control with a letter, or Delete and Insert
			// with Shift or Control.
			Add(wrappers, SpreadsheetCommandType.Copy, Key.C, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.Paste, Key.V, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.Cut, Key.Delete, ModifierKeys.Shift);
			Add(wrappers, SpreadsheetCommandType.Copy, Key.Insert, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.Paste, Key.Insert, ModifierKeys.Shift);

			// Key.Next and Key.Prior are PageDown and PageUp. Control with them changes the active
			// sheet, and adding Shift also selects the sheet.
			Add(wrappers, SpreadsheetCommandType.ActivateNextWorksheet, Key.Next, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ActivatePreviousWorksheet, Key.Prior, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.ActivateAndSelectNextWorksheet, Key.Next, ModifierKeys.Control | ModifierKeys.Shift);
			Add(wrappers, SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet, Key.Prior, ModifierKeys.Control | ModifierKeys.Shift);

			// InsertNewWorksheets has two gestures, Shift+F11 and Alt+Shift+F1.
			Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets, Key.F11, ModifierKeys.Shift);
			Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets, Key.F1, ModifierKeys.Alt | ModifierKeys.Shift);
			
			// Ctrl+0 hides columns and Ctrl+Shift+0 unhides them. Ctrl+9 and Ctrl+Shift+9 do the
			// same for rows.
			Add(wrappers, SpreadsheetCommandType.HideColumns, Key.D0, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.UnhideColumns, Key.D0, ModifierKeys.Control | ModifierKeys.Shift);
			Add(wrappers, SpreadsheetCommandType.HideRows, Key.D9, ModifierKeys.Control);
			Add(wrappers, SpreadsheetCommandType.UnhideRows, Key.D9, ModifierKeys.Control | ModifierKeys.Shift);

			// These bindings require the EnterKeyNavigation state and are barred in end mode,
			// where Return goes to LastUsedCellInRow instead.
			Add(wrappers, SpreadsheetCommandType.EnterKeyNavigation, Key.Return, ModifierKeys.None, null, SpreadsheetStates.EnterKeyNavigation, SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ShiftEnterKeyNavigation, Key.Return, ModifierKeys.Shift, null, SpreadsheetStates.EnterKeyNavigation, SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsRenamingWorksheet);
			// With Alt the page keys move right and left instead of down and up. The plain forms
			// move the active cell, Shift or extended selection selects, and scroll lock hands the
			// keys to the ScrollPage bindings further down.
			Add(wrappers, SpreadsheetCommandType.CellPageBelow, Key.Next, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellPageAbove, Key.Prior, ModifierKeys.None, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellPageLeft, Key.Prior, ModifierKeys.Alt, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellPageRight, Key.Next, ModifierKeys.Alt, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow, Key.Next, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove, Key.Prior, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft, Key.Prior, ModifierKeys.Alt | ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageRight, Key.Next, ModifierKeys.Alt | ModifierKeys.Shift, null, 0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow, Key.Next, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove, Key.Prior, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft, Key.Prior, ModifierKeys.Alt, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCellPageRight, Key.Next, ModifierKeys.Alt, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// Ctrl+Home has four bindings split by two bits. With frozen panes and no extended
			// selection, FirstCellInWorksheet is barred by HasFrozenPanes and
			// SelectFirstCellInWorksheet requires IsInExtendedSelectionMode. That leaves
			// FirstScrollableCellInWorksheet, whose only required bit is HasFrozenPanes.
			// SelectFirstScrollableCellInWorksheet asks for both bits.
			Add(wrappers, SpreadsheetCommandType.FirstCellInWorksheet, Key.Home, ModifierKeys.Control, null, 0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// Plain Home also has bindings for unlocked-cell navigation, scroll lock and end mode.
			// FirstCellInRow bars all of those states, as well as frozen panes and extended
			// selection.
			Add(wrappers, SpreadsheetCommandType.FirstCellInRow, Key.Home, ModifierKeys.None, null, 0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control, null, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInRow, Key.Home, ModifierKeys.None, null, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// The Shift and extended-selection forms of Home follow the same frozen-panes split,
			// selecting instead of moving.
			Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet, Key.Home, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow, Key.Home, ModifierKeys.Shift, null, 0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet, Key.Home, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow, Key.Home, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control | ModifierKeys.Shift, null, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow, Key.Home, ModifierKeys.Shift, null, SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control, null, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow, Key.Home, ModifierKeys.None, null, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// When only unlocked cells are navigated, Home and End go to the first and last
			// unlocked cell. FirstCellInRow is barred in that state.
			Add(wrappers, SpreadsheetCommandType.FirstUnlockedCell, Key.Home, ModifierKeys.None, null, SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.LastUnlockedCell, Key.End, ModifierKeys.None, null, SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			// Tab and Shift+Tab fall back to plain cell moves when only unlocked cells are
			// navigated. CellInSelectionRight and CellInSelectionLeft are barred in that state.
			Add(wrappers, SpreadsheetCommandType.CellRight, Key.Tab, ModifierKeys.None, null, SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.CellLeft, Key.Tab, ModifierKeys.Shift, null, SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.IsRenamingWorksheet);
			// Ctrl+End goes to the last used cell. Ctrl+Shift+End, or Ctrl+End in extended mode,
			// selects up to it, and plain End in extended mode selects to the last used cell in
			// the row.
			Add(wrappers, SpreadsheetCommandType.LastUsedCell, Key.End, ModifierKeys.Control, null, 0, SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.End, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.End, ModifierKeys.Control, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow, Key.End, ModifierKeys.None, null, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// Ctrl+A and Ctrl+Shift+Space both select the current region, and both are barred in
			// edit mode and renaming.
			Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion, Key.A, ModifierKeys.Control, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion, Key.Space, ModifierKeys.Control | ModifierKeys.Shift, null, 0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

			// With scroll lock, the plain arrows scroll instead of moving the cell, except in end
			// mode.
			Add(wrappers, SpreadsheetCommandType.ScrollLeft, Key.Left, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollRight, Key.Right, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollUp, Key.Up, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollDown, Key.Down, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// With scroll lock, Ctrl+arrow scrolls by a page. These bindings do not bar end mode.
			Add(wrappers, SpreadsheetCommandType.ScrollPageLeft, Key.Left, ModifierKeys.Control, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageRight, Key.Right, ModifierKeys.Control, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageAbove, Key.Up, ModifierKeys.Control, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageBelow, Key.Down, ModifierKeys.Control, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// With scroll lock, the page keys scroll by a page, right and left with Alt.
			Add(wrappers, SpreadsheetCommandType.ScrollPageBelow, Key.Next, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageAbove, Key.Prior, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageLeft, Key.Prior, ModifierKeys.Alt, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.ScrollPageRight, Key.Next, ModifierKeys.Alt, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// With scroll lock, Home and End go to the first and last cell in view. Only the Home
			// forms bar end mode, since in end mode Home goes to the last used cell.
			Add(wrappers, SpreadsheetCommandType.FirstCellInView, Key.Home, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.LastCellInView, Key.End, ModifierKeys.None, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectFirstCellInView, Key.Home, ModifierKeys.Shift, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);
			Add(wrappers, SpreadsheetCommandType.SelectLastCellInView, Key.End, ModifierKeys.Shift, null, SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

			// In end mode, an arrow jumps to the data edge, and exitEndMode adds an ExitEndMode
			// binding for the same gesture and masks. Example: End then Left matches both
			// EdgeCellWithDataLeft and ExitEndMode, each requiring IsInEndMode.
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft, Key.Left, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight, Key.Right, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove, Key.Up, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow, Key.Down, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			// In end mode, Home goes to the last used cell and Return to the last used cell in the
			// row. Each also gets a matching ExitEndMode binding.
			Add(wrappers, SpreadsheetCommandType.LastUsedCell, Key.Home, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.LastUsedCellInRow, Key.Return, ModifierKeys.None, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			// The Shift forms in end mode select rather than move. Unlike the plain end-mode
			// arrows, they bar scroll lock.
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.Home, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);
			Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow, Key.Return, ModifierKeys.Shift, null, SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, true);

			// ToArray copies the list, so later changes to the list would not reach the returned
			// array.
			return wrappers.ToArray();
		}

		/// <summary>
		/// Builds one CommandWrapper. Note the parameter order: required states come before
		/// disallowed states here, the reverse of AddDefinitions, and the wrapper constructor
		/// receives the disallowed mask first. With exitEndMode true, a second binding for
		/// ExitEndMode is appended on the same key, modifiers and states, passing false so the
		/// recursion stops after one extra entry.
		/// </summary>
		static void Add(List<CommandWrapper> wrappers, SpreadsheetCommandType cmd, Key key, ModifierKeys requiredModifier = ModifierKeys.None, ModifierKeys? disallowedModifiers = null, SpreadsheetStates requiredStates = 0, SpreadsheetStates disallowedStates = 0, bool exitEndMode = false) {
			// When disallowedModifiers is null, every one of Alt, Control, Shift and Windows that
			// is not required gets barred. Example: Control | Shift as requiredModifier gives Alt
			// | Windows, and ModifierKeys.None gives all four. Every call in this file leaves it
			// null, so each binding bars every modifier it does not require.
			var modifiers = disallowedModifiers ?? ((ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Windows) & ~requiredModifier);

			// The KeyGesture carries only the required modifiers, and the barred set is passed
			// alongside it. Both state masks are widened to long, and unlike AddDefinitions, no
			// InNameBox bit is added to these bindings.
			wrappers.Add(new CommandWrapper(cmd, (long)disallowedStates, (long)requiredStates, new KeyGesture(key, requiredModifier), modifiers));

			// add exit end-mode command
			if (exitEndMode)
				Add(wrappers, SpreadsheetCommandType.ExitEndMode, key, requiredModifier, disallowedModifiers, requiredStates, disallowedStates, false);
		}
	}
}
