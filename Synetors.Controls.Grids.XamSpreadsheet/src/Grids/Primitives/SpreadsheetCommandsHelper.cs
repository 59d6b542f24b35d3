/*
 * Builds the spreadsheet's two command tables and hands both to the CommandsHelper base in the
 * constructor. GetMinimumStates yields one CommandDefinition per command, each with a disallowed
 * and a required SpreadsheetStates mask. GetCommandWrappers yields one CommandWrapper per key
 * binding, each with its own two state masks, a KeyGesture and a disallowed-modifier mask.
 * AddDefinitions and Add do all the building and cast the state flags to long, and Add can append
 * an ExitEndMode twin for the same gesture. One key often has several wrappers split only by state
 * masks, and some overlap until the definition entries are read alongside them, so a change to one
 * table needs a check of the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Holds no fields of its own: every instance rebuilds both arrays from scratch in its
    /// constructor, and the generic argument ties the base to SpreadsheetCommandType values.
    /// </summary>
    internal class SpreadsheetCommandsHelper : CommandsHelper<SpreadsheetCommandType>
    {
        #region Constructor
        /// <summary>
        /// C# evaluates base-constructor arguments left to right, so the wrapper array is built
        /// before the definition array. Neither builder reads the other's output, so this order
        /// carries no dependency.
        /// </summary>
        internal SpreadsheetCommandsHelper()
            : base(GetCommandWrappers(), GetMinimumStates())
        {
        }

        #endregion //Constructor

        #region Methods

        #region Private Methods

        /// <summary>
        /// Each AddDefinitions call below gives every listed command the same pair of masks. The
        /// first SpreadsheetStates argument is the disallowed mask and the second is the required
        /// one, and several flags are OR'ed together where more than one applies. For example, the
        /// ActivateNextPane group lists IsInEditMode as disallowed and HasWorksheet as required,
        /// while the Undo entry lists no disallowed state and CanUndo as required.
        /// </summary>
        private static CommandDefinition[] GetMinimumStates()
        {
            // Entries are appended in call order, and nothing here checks whether a command was
            // already added, so a command listed in two groups would get two definitions.
            List<CommandDefinition> definitions = new List<CommandDefinition>();

            // Commmon state
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.ActivateNextPane 
                , SpreadsheetCommandType.ActivatePreviousPane
            );

            // Split Panes
            AddDefinitions(definitions, 
                SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasColumnScrollRegionSplit, SpreadsheetCommandType.SnapColumnScrollRegionSplit);
            // The Snap entries put HasFrozenPanes in the disallowed slot and a split flag in the
            // required slot. This row version needs HasRowScrollRegionSplit rather than the column
            // flag used just above.
            AddDefinitions(definitions,
                SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasRowScrollRegionSplit, SpreadsheetCommandType.SnapRowScrollRegionSplit);
            // Unlike the two single-direction entries, SnapScrollRegionSplits requires
            // HasMultiplePanes rather than a split flag, and it keeps the same HasFrozenPanes
            // exclusion.
            AddDefinitions(definitions,
                SpreadsheetStates.HasFrozenPanes, SpreadsheetStates.HasMultiplePanes, SpreadsheetCommandType.SnapScrollRegionSplits);

            // The Remove entries mirror the Snap ones on the required side but pass None as the
            // disallowed mask, so frozen panes are not among their listed exclusions.
            AddDefinitions(definitions, 
                SpreadsheetStates.None, SpreadsheetStates.HasColumnScrollRegionSplit, SpreadsheetCommandType.RemoveColumnScrollRegionSplit);
            AddDefinitions(definitions, 
                SpreadsheetStates.None, SpreadsheetStates.HasRowScrollRegionSplit, SpreadsheetCommandType.RemoveRowScrollRegionSplit);
            // RemoveScrollRegionSplits pairs with SnapScrollRegionSplits on HasMultiplePanes and
            // differs from it only in the disallowed mask.
            AddDefinitions(definitions, 
                SpreadsheetStates.None, SpreadsheetStates.HasMultiplePanes, SpreadsheetCommandType.RemoveScrollRegionSplits);

            

            // HasWorksheet
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.CellInSelectionAbove
                , SpreadsheetCommandType.CellInSelectionBelow
                , SpreadsheetCommandType.CellInSelectionRight
                , SpreadsheetCommandType.CellInSelectionLeft
                , SpreadsheetCommandType.EnterKeyNavigation
                , SpreadsheetCommandType.ShiftEnterKeyNavigation

                , SpreadsheetCommandType.FirstCellInViewWithinSelection
                , SpreadsheetCommandType.LastCellInViewWithinSelection

                , SpreadsheetCommandType.SelectCellRight
                , SpreadsheetCommandType.SelectCellLeft
                , SpreadsheetCommandType.SelectCellAbove
                , SpreadsheetCommandType.SelectCellBelow

                , SpreadsheetCommandType.SelectCellWithDataLeft
                , SpreadsheetCommandType.SelectCellWithDataRight
                , SpreadsheetCommandType.SelectCellWithDataAbove
                , SpreadsheetCommandType.SelectCellWithDataBelow

                , SpreadsheetCommandType.SelectEdgeCellWithDataLeft
                , SpreadsheetCommandType.SelectEdgeCellWithDataRight
                , SpreadsheetCommandType.SelectEdgeCellWithDataAbove
                , SpreadsheetCommandType.SelectEdgeCellWithDataBelow

                , SpreadsheetCommandType.SelectCellPageBelow
                , SpreadsheetCommandType.SelectCellPageAbove
                , SpreadsheetCommandType.SelectCellPageRight
                , SpreadsheetCommandType.SelectCellPageLeft

                , SpreadsheetCommandType.SelectFirstCellInRow
                , SpreadsheetCommandType.SelectFirstCellInView
                , SpreadsheetCommandType.SelectFirstCellInWorksheet

                , SpreadsheetCommandType.SelectLastCellInView
                , SpreadsheetCommandType.SelectLastUsedCell
                , SpreadsheetCommandType.SelectLastUsedCellInRow

                , SpreadsheetCommandType.SelectCurrentRegion
                , SpreadsheetCommandType.SelectAllCells
                , SpreadsheetCommandType.SelectCurrentArray
                , SpreadsheetCommandType.SelectVisibleCellsOnly
                
                , SpreadsheetCommandType.CellInNextSelectionRange
                , SpreadsheetCommandType.CellInPreviousSelectionRange

                , SpreadsheetCommandType.SelectActiveCellOnly
                , SpreadsheetCommandType.FirstUnlockedCell
                , SpreadsheetCommandType.LastUnlockedCell
                
                , SpreadsheetCommandType.SelectColumns
                , SpreadsheetCommandType.SelectRows
                );

            // IsFormatRowsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsFormatRowsProtected, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.AutoFitRowHeight
                );

            // IsFormatColumnsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsFormatColumnsProtected, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.AutoFitColumnWidth
                );

            // IsFormatCellsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.Cut
                , SpreadsheetCommandType.Copy
                , SpreadsheetCommandType.Paste
                );
            // The formatting toggles list IsFormatCellsProtected as disallowed, unlike Cut, Copy
            // and Paste just above, which list no disallowed state. The groups that follow OR
            // several flags into the disallowed mask. InsertRows, for example, lists IsInEditMode,
            // HasColumnsSelected and IsInsertRowsProtected together while still requiring
            // HasWorksheet, and InsertColumns swaps in HasRowsSelected and
            // IsInsertColumnsProtected. The worksheet-management group requires HasWorkbook
            // instead of HasWorksheet, and each tab-scrolling group requires two flags:
            // HasWorksheet plus one out-of-view tab flag.
            AddDefinitions(definitions, SpreadsheetStates.IsFormatCellsProtected, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.ToggleBold
                , SpreadsheetCommandType.ToggleItalic
                , SpreadsheetCommandType.ToggleStrikeThrough
                , SpreadsheetCommandType.ToggleDoubleUnderline
                , SpreadsheetCommandType.ToggleUnderline

                , SpreadsheetCommandType.ToggleSubscript
                , SpreadsheetCommandType.ToggleSuperscript

                , SpreadsheetCommandType.DecreaseFontSize
                , SpreadsheetCommandType.IncreaseFontSize
                );

            // IsInEditMode + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.InsertCells
                , SpreadsheetCommandType.DeleteCells
                
                , SpreadsheetCommandType.ToggleShowFormulasInCells
                );


            // IsInEdit + IsFormatCellsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatCellsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.AlignHorizontalCenter
                , SpreadsheetCommandType.AlignHorizontalJustify
                , SpreadsheetCommandType.AlignHorizontalLeft
                , SpreadsheetCommandType.AlignHorizontalRight
                
                , SpreadsheetCommandType.AlignVerticalBottom
                , SpreadsheetCommandType.AlignVerticalMiddle
                , SpreadsheetCommandType.ToggleWrapText
                , SpreadsheetCommandType.AlignVerticalTop
                
                , SpreadsheetCommandType.DecreaseIndentation
                , SpreadsheetCommandType.IncreaseIndentation
                );

            // IsInEdit + HasColumnsSelected + IsInsertRowsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsInsertRowsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.InsertRows
                );

            // IsInEdit + HasRowsSelected + IsInsertColumnsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsInsertColumnsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.InsertColumns
                );

            // IsInEdit + HasColumnsSelected + IsDeleteRowsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsDeleteRowsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.DeleteRows
                );

            // IsInEdit + HasRowsSelected + IsDeleteColumnsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsDeleteColumnsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.DeleteColumns
                );

            // IsInEdit + HasColumnsSelected + IsWorksheetProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsWorksheetProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.InsertCellsShiftDown
                , SpreadsheetCommandType.DeleteCellsShiftUp
                
                );

            // IsInEdit + HasRowsSelected + IsWorksheetProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsWorksheetProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.InsertCellsShiftRight
                , SpreadsheetCommandType.DeleteCellsShiftLeft
                );

            // IsInEdit + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.ZoomIn
                , SpreadsheetCommandType.ZoomOut
                , SpreadsheetCommandType.ZoomTo100
                , SpreadsheetCommandType.ZoomToSelection

                , SpreadsheetCommandType.ToggleSplitPanes
                , SpreadsheetCommandType.ToggleFreezePanes
                , SpreadsheetCommandType.FreezeFirstColumn
                , SpreadsheetCommandType.FreezeFirstRow

                , SpreadsheetCommandType.ClearHyperlinks
                , SpreadsheetCommandType.RemoveHyperlinks
                );


            // IsInEditMode + IsFormatColumnsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatColumnsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.HideColumns
                , SpreadsheetCommandType.UnhideColumns
                );

            // IsInEditMode + IsFormatRowsProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatRowsProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.HideRows
                , SpreadsheetCommandType.UnhideRows
                );

            // IsInEditMode + IsWorksheetProtected + HasWorksheet
            // -----------------------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode  | SpreadsheetStates.IsWorksheetProtected
                , SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.MergeCellsAndCenter
                , SpreadsheetCommandType.MergeCellsAcross
                , SpreadsheetCommandType.MergeCells
                , SpreadsheetCommandType.UnmergeCells
                );

            

            // None + HasWorksheet
            // ---------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.CellAbove
                , SpreadsheetCommandType.CellBelow
                , SpreadsheetCommandType.CellLeft
                , SpreadsheetCommandType.CellRight
                
                , SpreadsheetCommandType.CellWithDataAbove
                , SpreadsheetCommandType.CellWithDataBelow
                , SpreadsheetCommandType.CellWithDataLeft
                , SpreadsheetCommandType.CellWithDataRight
                
                , SpreadsheetCommandType.EdgeCellWithDataAbove
                , SpreadsheetCommandType.EdgeCellWithDataBelow
                , SpreadsheetCommandType.EdgeCellWithDataLeft
                , SpreadsheetCommandType.EdgeCellWithDataRight

                , SpreadsheetCommandType.CellPageLeft
                , SpreadsheetCommandType.CellPageRight
                , SpreadsheetCommandType.CellPageAbove
                , SpreadsheetCommandType.CellPageBelow
                
                , SpreadsheetCommandType.FirstCellInView
                , SpreadsheetCommandType.LastCellInView
                
                , SpreadsheetCommandType.FirstCellInRow
                , SpreadsheetCommandType.FirstCellInWorksheet
                );

            // None + HasWorksheet
            // ---------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.ScrollUp
                , SpreadsheetCommandType.ScrollDown
                , SpreadsheetCommandType.ScrollLeft
                , SpreadsheetCommandType.ScrollRight

                , SpreadsheetCommandType.ScrollPageLeft
                , SpreadsheetCommandType.ScrollPageRight
                , SpreadsheetCommandType.ScrollPageAbove
                , SpreadsheetCommandType.ScrollPageBelow                
                );

            // IsInEndMode + None
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEndMode, SpreadsheetStates.None
                , SpreadsheetCommandType.EnterEndMode
                );

            // None + IsInEndMode
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.IsInEndMode
                , SpreadsheetCommandType.ExitEndMode
                );

            // IsInEdit + IsWorkbookProtected + HasWorkbook
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected
                , SpreadsheetStates.HasWorkbook
                , SpreadsheetCommandType.AddNewWorksheet
                , SpreadsheetCommandType.InsertNewWorksheets
                , SpreadsheetCommandType.DeleteWorksheets
                , SpreadsheetCommandType.RenameWorksheet
                );
            

            // None + HasWorksheet
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.ActivateNextWorksheet
                , SpreadsheetCommandType.ActivatePreviousWorksheet
                , SpreadsheetCommandType.ActivateAndSelectNextWorksheet
                , SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet
                , SpreadsheetCommandType.SelectAllWorksheets
                );
            // None + HasMultipleSelectedWorksheets
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasMultipleSelectedWorksheets
                , SpreadsheetCommandType.UnselectWorksheets
                );

            // IsInEdit + HasMultipleSelectedWorksheets + HasWorksheet
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasMultipleSelectedWorksheets, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.OpenHyperlink
                );


            // None + HasWorksheet + IsPreviousWorksheetTabOutOfView
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsPreviousWorksheetTabOutOfView
                , SpreadsheetCommandType.ScrollPreviousWorksheet
                , SpreadsheetCommandType.ScrollToFirstWorksheet
                , SpreadsheetCommandType.ActivatePreviousOutOfViewWorksheet
                );

            // None + HasWorksheet + IsNextWorksheetTabOutOfView
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsNextWorksheetTabOutOfView
                , SpreadsheetCommandType.ScrollNextWorksheet
                , SpreadsheetCommandType.ScrollToLastWorksheet
                , SpreadsheetCommandType.ActivateNextOutOfViewWorksheet
                );

            // IsInEditMode + HasWorksheet
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInEditMode, SpreadsheetStates.HasWorksheet
                , SpreadsheetCommandType.EnterEditMode
                , SpreadsheetCommandType.EnterEditModeAndClearValue
                , SpreadsheetCommandType.ClearContents
                );

            // None + IsInEditMode
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.IsInEditMode
                , SpreadsheetCommandType.ToggleCellEditMode
                , SpreadsheetCommandType.ExitEditModeAndDiscardChanges
                , SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell
                , SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells
                , SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula
                );

            // IsInNormalSelectionMode
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInNormalSelectionMode, SpreadsheetStates.None
                , SpreadsheetCommandType.SwitchToNormalSelectionMode
                );

            // IsInExtendedSelectionMode
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInExtendedSelectionMode, SpreadsheetStates.None
                , SpreadsheetCommandType.SwitchToExtendSelectionMode
                );

            // IsInAddToSelectionMode
            // -------------
            AddDefinitions(definitions, SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.None
                , SpreadsheetCommandType.SwitchToAddToSelectionMode
                );

            // CanUndo
            // ------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.CanUndo
                , SpreadsheetCommandType.Undo
                );

            // CanRedo
            // ------------
            AddDefinitions(definitions, SpreadsheetStates.None, SpreadsheetStates.CanRedo
                , SpreadsheetCommandType.Redo
                );

            // In the finished table, EnterEndMode and ExitEndMode are mirror images on
            // IsInEndMode: one lists it as disallowed and the other as required. EnterEditMode and
            // the edit-exit commands mirror each other the same way on IsInEditMode, and each
            // SwitchTo...SelectionMode entry lists its own target mode as disallowed. Both F2
            // wrappers carry no state masks, so only these entries differ between EnterEditMode
            // and ToggleCellEditMode. ToArray copies the list into a new array in the same order.
            return definitions.ToArray();
        }

        /// <summary>
        /// Casts both masks to long once and adds one CommandDefinition per command, all sharing
        /// those masks. The params array lets each group list its commands inline, and an empty
        /// list adds nothing. The disallowed mask is passed before the required one, the same order
        /// Add uses for CommandWrapper.
        /// </summary>
        private static void AddDefinitions(List<CommandDefinition> definitions, 
            SpreadsheetStates disallowed, SpreadsheetStates required, params SpreadsheetCommandType[] commands)
        {
            long disallowedL = (long)disallowed;
            long requiredL = (long)required;
            foreach (SpreadsheetCommandType c in commands)
                definitions.Add(new CommandDefinition(c, disallowedL, requiredL));
        }

        /// <summary>
        /// Adds one CommandWrapper per key binding, so a command with two shortcuts gets two
        /// wrappers and one gesture can carry several wrappers that differ only in their state
        /// masks. Unless a call passes disallowedModifiers, Add lists every modifier not in the
        /// gesture as disallowed, which keeps Shift+F8 and plain F8 in separate wrappers. Each call
        /// with exitEndMode set to true adds two wrappers.
        /// </summary>
        private static CommandWrapper[] GetCommandWrappers()
        {
            // Shift+F8 has two wrappers: SwitchToAddToSelectionMode requiring HasWorksheet, and
            // SwitchToNormalSelectionMode requiring IsInAddToSelectionMode. The first does not
            // exclude add-to mode itself, but its definition entry lists IsInAddToSelectionMode as
            // disallowed. Plain F8 follows the same pattern with extended selection mode.
            List<CommandWrapper> wrappers = new List<CommandWrapper>();

            // HasWorksheet + !IsInAddToSelect+!IsInExtendedSelect
            Add(wrappers, SpreadsheetCommandType.SwitchToAddToSelectionMode, Key.F8, ModifierKeys.Shift
                , requiredStates: SpreadsheetStates.HasWorksheet);

            // IsInAddToSelect
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.F8, ModifierKeys.Shift
                , requiredStates: SpreadsheetStates.IsInAddToSelectionMode);

            // None + !IsInExtendedSelect
            Add(wrappers, SpreadsheetCommandType.SwitchToExtendSelectionMode, Key.F8
                , requiredStates: SpreadsheetStates.HasWorksheet);
            
            // IsInExtendedSelect 
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.F8
                , requiredStates: SpreadsheetStates.IsInExtendedSelectionMode);

            // Exit implied selection modes

                // Escape Key
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Escape);

                // Selection Changed by arrow key, PgUp, PgDn, Home, End
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Up, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            // Shift with Down, and with each key on the surrounding lines, maps to
            // SwitchToNormalSelectionMode while in add-to-selection mode. These gestures also have
            // selection wrappers further down. Shift+Down, for instance, maps to SelectCellBelow,
            // which excludes only HasScrollLock and IsInEndMode, so in add-to mode without scroll
            // lock or end mode both wrappers list matching states.
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Down, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Left, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Right, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            // WPF's Key.Prior and Key.Next are the Page Up and Page Down keys.
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Prior, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Next, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.Home, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);
            // In add-to mode, Shift+End also matches the Shift+End wrappers for EnterEndMode and
            // ExitEndMode below. Their only disallowed state is HasScrollLock, and their
            // definition entries split them on IsInEndMode.
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode, Key.End, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInAddToSelectionMode);


            // None + HasWorksheet + !IsInEndMode + !IsInExtendedSelect + !IsInAddToSelect 
            // + !HasScrollLock + !IsNavigatingUnlockedOnly
            Add(wrappers, SpreadsheetCommandType.EnterEndMode, Key.End,
                requiredStates: SpreadsheetStates.None,
                disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode
                    | SpreadsheetStates.IsInAddToSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly);

            // IsInEndMode + !HasScrollLock + !IsInExtendedSelect
            Add(wrappers, SpreadsheetCommandType.ExitEndMode, Key.End,
                requiredStates: SpreadsheetStates.None,
                disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);

            // None + !HasScrollLock + !IsInEndMode
            Add(wrappers, SpreadsheetCommandType.EnterEndMode, Key.End, ModifierKeys.Shift,
                requiredStates: SpreadsheetStates.None, disallowedStates: SpreadsheetStates.HasScrollLock);
            // IsInEndMode + !HasScrollLock
            Add(wrappers, SpreadsheetCommandType.ExitEndMode, Key.End, ModifierKeys.Shift,
                requiredStates: SpreadsheetStates.None, disallowedStates: SpreadsheetStates.HasScrollLock);

            // None
            Add(wrappers, SpreadsheetCommandType.EnterEditMode, Key.F2);
            // Because Add lists every modifier except the required ones as disallowed, this plain
            // Backspace wrapper rules out Shift, leaving Shift+Backspace to SelectActiveCellOnly
            // below. Its definition entry lists IsInEditMode as disallowed, like EnterEditMode on
            // F2.
            Add(wrappers, SpreadsheetCommandType.EnterEditModeAndClearValue, Key.Back);

            // Escape has two wrappers with no state masks: this one and the
            // SwitchToNormalSelectionMode one above. Their definition entries differ:
            // ExitEditModeAndDiscardChanges requires IsInEditMode, while
            // SwitchToNormalSelectionMode lists only IsInNormalSelectionMode as disallowed. So
            // while editing in extended or add-to mode, both entries list matching states.
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndDiscardChanges, Key.Escape);
            // Ctrl+Return and Ctrl+Shift+Return don't overlap: the default mask for this
            // Control-only wrapper lists Shift as disallowed, and the next wrapper requires Shift.
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells, Key.Return, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula, Key.Return, ModifierKeys.Control | ModifierKeys.Shift);
            // Plain Return commits the active cell while EnterKeyNavigation is off. While it is on,
            // the CellInSelectionBelow binding for Return commits the edit and then moves.
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell, Key.Return, disallowedStates: SpreadsheetStates.EnterKeyNavigation);

            // F2 is also bound to EnterEditMode above, with the same gesture and no state masks.
            // EnterEditMode's definition lists IsInEditMode as disallowed and ToggleCellEditMode's
            // lists it as required.
            Add(wrappers, SpreadsheetCommandType.ToggleCellEditMode, Key.F2);
            // Only plain Delete is bound, since the default mask lists Alt, Control, Shift and
            // Windows as disallowed. The ClearContents definition excludes IsInEditMode.
            Add(wrappers, SpreadsheetCommandType.ClearContents, Key.Delete);

            // Keyboard keys associated with navigation
            Add(wrappers, SpreadsheetCommandType.CellLeft, Key.Left, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode
                 | SpreadsheetStates.IsInExtendedSelectionMode);
            // Each plain arrow key is split by state; tracing Right shows how. With no scroll
            // lock, end mode or extended selection, it reaches CellRight. With
            // IsInExtendedSelectionMode alone, it reaches SelectCellRight below, and with
            // HasScrollLock alone, ScrollRight. With IsInEndMode set, it reaches
            // EdgeCellWithDataRight and its ExitEndMode twin, which require end mode and disallow
            // nothing. Scroll lock plus extended selection reaches only ScrollRight, because
            // SelectCellRight excludes scroll lock.
            Add(wrappers, SpreadsheetCommandType.CellRight, Key.Right, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode
                 | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.CellAbove, Key.Up, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode
                 | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.CellBelow, Key.Down, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode 
                | SpreadsheetStates.IsInExtendedSelectionMode);

            // Shift+arrow maps to the SelectCell commands only without scroll lock or end mode. In
            // end mode, Shift+Left goes to SelectEdgeCellWithDataLeft further down. With scroll
            // lock on, no selection wrapper for Shift+Left has matching masks, and only the
            // add-to-mode SwitchToNormalSelectionMode wrapper can apply.
            Add(wrappers, SpreadsheetCommandType.SelectCellLeft, Key.Left, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellRight, Key.Right, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellAbove, Key.Up, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellBelow, Key.Down, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            // In extended selection mode the unmodified arrows map to the same SelectCell commands
            // as Shift+arrow. The plain CellLeft family above lists IsInExtendedSelectionMode as
            // disallowed, so the two sets don't both match.
            Add(wrappers, SpreadsheetCommandType.SelectCellLeft, Key.Left, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellRight, Key.Right, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellAbove, Key.Up, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectCellBelow, Key.Down, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);

            // Ctrl+arrow splits three ways on two flags. Without scroll lock or extended selection
            // it gives EdgeCellWithData, and with extended selection alone it gives
            // SelectEdgeCellWithData below. With HasScrollLock it gives ScrollPage, whether or not
            // extended selection is on. End mode is not excluded by any of these.
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft, Key.Left, ModifierKeys.Control, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight, Key.Right, ModifierKeys.Control, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove, Key.Up, ModifierKeys.Control, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow, Key.Down, ModifierKeys.Control, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);

            // The Ctrl+Shift+arrow wrappers carry no state masks, so scroll lock, end mode and
            // selection mode make no difference to them here, and their definition entries require
            // only HasWorksheet.
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Control | ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Control | ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Control | ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Control | ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);

            // None + None + IsNavigatingUnlockCellsOnly
            Add(wrappers, SpreadsheetCommandType.CellInSelectionRight, Key.Tab, disallowedStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly);
            // Tab and Shift+Tab split on IsNavigatingUnlockedCellsOnly: these two disallow it,
            // while the CellRight and CellLeft wrappers further down require it.
            Add(wrappers, SpreadsheetCommandType.CellInSelectionLeft, Key.Tab, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly);
            // help says: these accelerators are no longer available
            Add(wrappers, SpreadsheetCommandType.CellInNextSelectionRange, Key.Right, ModifierKeys.Alt | ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.CellInPreviousSelectionRange, Key.Left, ModifierKeys.Alt | ModifierKeys.Control);
            // none + shift
            Add(wrappers, SpreadsheetCommandType.SelectActiveCellOnly, Key.Back, ModifierKeys.Shift, exitEndMode: true);

            // alt
            Add(wrappers, SpreadsheetCommandType.SelectVisibleCellsOnly, Key.Oem1, ModifierKeys.Alt);

            // control
            Add(wrappers, SpreadsheetCommandType.SelectCurrentArray, Key.Oem2, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ToggleShowFormulasInCells, Key.Oem3, ModifierKeys.Control);
            
            // Space is split by modifiers alone: Ctrl gives SelectColumns, Shift gives SelectRows,
            // and Ctrl+Shift gives SelectCurrentRegion below. Each default mask lists the other
            // modifiers as disallowed, so Ctrl+Shift+Space fits neither of these two wrappers.
            Add(wrappers, SpreadsheetCommandType.SelectColumns, Key.Space, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.SelectRows, Key.Space, ModifierKeys.Shift);
       
            // Undo/Redo
            Add(wrappers, SpreadsheetCommandType.Undo, Key.Z, ModifierKeys.Control, disallowedStates: SpreadsheetStates.IsInEditMode);
            // The Undo and Redo wrappers exclude IsInEditMode themselves. Their definition entries
            // require CanUndo and CanRedo respectively and exclude nothing.
            Add(wrappers, SpreadsheetCommandType.Redo, Key.Y, ModifierKeys.Control, disallowedStates: SpreadsheetStates.IsInEditMode);

            // Font Formatting
            Add(wrappers, SpreadsheetCommandType.ToggleBold, Key.D2, ModifierKeys.Control);
            // Bold, italic and underline each have a digit shortcut and a letter shortcut, giving
            // two wrappers per command. Every letter and digit binding in this table carries
            // Control, because WPF's KeyGesture constructor throws NotSupportedException for a
            // letter or digit key without Control, Alt or Windows.
            Add(wrappers, SpreadsheetCommandType.ToggleBold, Key.B, ModifierKeys.Control);

            Add(wrappers, SpreadsheetCommandType.ToggleItalic, Key.D3, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ToggleItalic, Key.I, ModifierKeys.Control);

            Add(wrappers, SpreadsheetCommandType.ToggleUnderline, Key.D4, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ToggleUnderline, Key.U, ModifierKeys.Control);

            // Among the remaining toggles only strike-through gets a shortcut.
            // ToggleDoubleUnderline, ToggleSubscript, ToggleSuperscript and the font-size commands
            // have definition entries but no wrapper in this table.
            Add(wrappers, SpreadsheetCommandType.ToggleStrikeThrough, Key.D5, ModifierKeys.Control);

            // Cut/Paste
            Add(wrappers, SpreadsheetCommandType.Cut, Key.X, ModifierKeys.Control);
            // The Cut, Copy and Paste definitions require only HasWorksheet, and they list no
            // protection or edit-mode state as disallowed.
            Add(wrappers, SpreadsheetCommandType.Copy, Key.C, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.Paste, Key.V, ModifierKeys.Control);

            // worksheet activation/selection
            Add(wrappers, SpreadsheetCommandType.ActivateNextWorksheet, Key.Next, ModifierKeys.Control);
            // Ctrl+Page Down and Ctrl+Page Up map to the worksheet activation commands, and adding
            // Shift gives the activate-and-select versions. The Shift+Page and Alt+Page cell
            // bindings below differ in modifiers, and each default mask lists every other modifier
            // as disallowed.
            Add(wrappers, SpreadsheetCommandType.ActivatePreviousWorksheet, Key.Prior, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ActivateAndSelectNextWorksheet, Key.Next, ModifierKeys.Shift | ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet, Key.Prior, ModifierKeys.Shift | ModifierKeys.Control);

            // insert new worksheets
            Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets, Key.F11, ModifierKeys.Shift);
            // Two gestures map to one command. The definition entry requires HasWorkbook rather
            // than HasWorksheet, and it lists IsInEditMode and IsWorkbookProtected as disallowed.
            Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets, Key.F1, ModifierKeys.Alt | ModifierKeys.Shift);

            // show/hide columns/rows
            Add(wrappers, SpreadsheetCommandType.HideColumns, Key.D0, ModifierKeys.Control);
            // Ctrl+0 and Ctrl+Shift+0 stay distinct through the default modifier masks. Both
            // definition entries disallow IsInEditMode and IsFormatColumnsProtected, and the row
            // pair below uses 9 with IsFormatRowsProtected.
            Add(wrappers, SpreadsheetCommandType.UnhideColumns, Key.D0, ModifierKeys.Control | ModifierKeys.Shift);

            Add(wrappers, SpreadsheetCommandType.HideRows, Key.D9, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.UnhideRows, Key.D9, ModifierKeys.Control | ModifierKeys.Shift);

            // EnterKeyNavigation + !IsInEndMode
            Add(wrappers, SpreadsheetCommandType.CellInSelectionBelow, Key.Return,
                requiredStates: SpreadsheetStates.EnterKeyNavigation, disallowedStates: SpreadsheetStates.IsInEndMode);
            // Return and Shift+Return split on end mode. These EnterKeyNavigation wrappers exclude
            // IsInEndMode, and the end-mode wrappers at the bottom map the same keys to
            // LastUsedCellInRow and SelectLastUsedCellInRow. With EnterKeyNavigation off and end
            // mode on, plain Return matches both ExitEditModeAndUpdateActiveCell and
            // LastUsedCellInRow, and of the two only the first has a definition requiring
            // IsInEditMode.
            Add(wrappers, SpreadsheetCommandType.CellInSelectionAbove, Key.Return, ModifierKeys.Shift,
                requiredStates: SpreadsheetStates.EnterKeyNavigation, disallowedStates: SpreadsheetStates.IsInEndMode);

            // Page Down splits like the arrows. It gives CellPageBelow without scroll lock or
            // extended selection, SelectCellPageBelow with extended selection alone, and
            // ScrollPageBelow whenever HasScrollLock is set. Alt+Page Up and Alt+Page Down give
            // the left and right versions with the same three-way split, and end mode is excluded
            // by none of them.
            Add(wrappers, SpreadsheetCommandType.CellPageBelow, Key.Next, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.CellPageAbove, Key.Prior, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.CellPageLeft, Key.Prior, ModifierKeys.Alt, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.CellPageRight, Key.Next, ModifierKeys.Alt, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode);

            // The Shift+Page wrappers disallow only scroll lock. With HasScrollLock set,
            // Shift+Page Down maps to no page command, and in add-to mode it maps to
            // SwitchToNormalSelectionMode.
            Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow, Key.Next, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove, Key.Prior, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft, Key.Prior, ModifierKeys.Alt | ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageRight, Key.Next, ModifierKeys.Alt | ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasScrollLock);

            // Extended selection mode gives the plain and Alt page keys the same Select commands
            // as Shift and Alt+Shift, and like those they exclude scroll lock.
            Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow, Key.Next, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove, Key.Prior, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft, Key.Prior, ModifierKeys.Alt, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.SelectCellPageRight, Key.Next, ModifierKeys.Alt, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);

            // Ctrl+Home splits four ways on HasFrozenPanes and IsInExtendedSelectionMode. With
            // neither set it gives FirstCellInWorksheet, and with frozen panes alone
            // FirstScrollableCellInWorksheet. Extended selection alone gives
            // SelectFirstCellInWorksheet, and both together give
            // SelectFirstScrollableCellInWorksheet. None of the four excludes scroll lock or end
            // mode.
            Add(wrappers, SpreadsheetCommandType.FirstCellInWorksheet, Key.Home, ModifierKeys.Control, disallowedStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode);
            // Plain Home has the most alternatives. With no state set it gives FirstCellInRow, and
            // with HasFrozenPanes alone FirstScrollableCellInRow. Extended selection alone gives
            // SelectFirstCellInRow, or SelectFirstScrollableCellInRow with frozen panes.
            // HasScrollLock without end mode gives FirstCellInView, and unlocked-only navigation
            // gives FirstUnlockedCell. IsInEndMode gives LastUsedCell with its ExitEndMode twin.
            Add(wrappers, SpreadsheetCommandType.FirstCellInRow, Key.Home, disallowedStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock
                 | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly);
            // GetMinimumStates has no entry for FirstScrollableCellInWorksheet,
            // FirstScrollableCellInRow or their Select versions, so the masks given here are the
            // only states listed for them.
            Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasFrozenPanes, disallowedStates: SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInRow, Key.Home, requiredStates: SpreadsheetStates.HasFrozenPanes, disallowedStates: SpreadsheetStates.HasScrollLock
                | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly);

            // Ctrl+Shift+Home splits only on HasFrozenPanes, and
            // SelectFirstScrollableCellInWorksheet below takes the frozen case. Shift+Home also
            // excludes scroll lock and end mode, which leave it to SelectFirstCellInView and
            // SelectLastUsedCell further down.
            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet, Key.Home, ModifierKeys.Control | ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasFrozenPanes);
            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow, Key.Home, ModifierKeys.Shift, disallowedStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet, Key.Home, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasFrozenPanes);
            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow, Key.Home, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);

            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control | ModifierKeys.Shift, requiredStates: SpreadsheetStates.HasFrozenPanes);
            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow, Key.Home, ModifierKeys.Shift, requiredStates: SpreadsheetStates.HasFrozenPanes, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet, Key.Home, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode);
            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow, Key.Home, requiredStates: SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode);

            // None + None + IsNavigatingUnlockedOnly
            Add(wrappers, SpreadsheetCommandType.FirstUnlockedCell, Key.Home, requiredStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly, disallowedStates: SpreadsheetStates.HasScrollLock
                | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode);

            // Tracing plain End: with unlocked-only navigation and no end mode this wrapper
            // matches, and EnterEndMode above lists that flag as disallowed. With HasScrollLock
            // set, only LastCellInView below has matching masks, since the end-mode wrappers and
            // this one exclude scroll lock. Extended selection alone gives
            // SelectLastUsedCellInRow. With none of these flags set, the EnterEndMode and
            // ExitEndMode wrappers both match, and they differ only in their definition entries on
            // IsInEndMode.
            Add(wrappers, SpreadsheetCommandType.LastUnlockedCell, Key.End, requiredStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly, disallowedStates: SpreadsheetStates.HasScrollLock
                | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode);

            // These map Tab and Shift+Tab to CellRight and CellLeft when only unlocked cells are
            // navigated. Unlike the arrow wrappers for the same commands, they exclude no state.
            Add(wrappers, SpreadsheetCommandType.CellRight, Key.Tab, requiredStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly);
            Add(wrappers, SpreadsheetCommandType.CellLeft, Key.Tab, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsNavigatingUnlockedCellsOnly);

            // None + HasWorksheet + !IsInEndMode
            Add(wrappers, SpreadsheetCommandType.LastUsedCell, Key.End, ModifierKeys.Control, disallowedStates: SpreadsheetStates.IsInExtendedSelectionMode);

            // Ctrl+Shift+End has no state masks. Ctrl+End maps to SelectLastUsedCell in extended
            // selection mode and to LastUsedCell otherwise, because the LastUsedCell wrapper above
            // excludes extended selection.
            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.End, ModifierKeys.Control | ModifierKeys.Shift);
            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.End, ModifierKeys.Control, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode);

            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow, Key.End, requiredStates: SpreadsheetStates.IsInExtendedSelectionMode, disallowedStates: SpreadsheetStates.HasScrollLock);
            
            Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion, Key.A, ModifierKeys.Control);
            Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion, Key.Space, ModifierKeys.Control | ModifierKeys.Shift);

            // None + !HasScrollLock + !IsInEndMode
            Add(wrappers, SpreadsheetCommandType.ScrollLeft, Key.Left, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);
            // With scroll lock on, the plain arrows map to the Scroll commands, except in end
            // mode, where the EdgeCellWithData wrappers at the bottom apply instead.
            Add(wrappers, SpreadsheetCommandType.ScrollRight, Key.Right, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.ScrollUp, Key.Up, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);
            Add(wrappers, SpreadsheetCommandType.ScrollDown, Key.Down, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);

            // Ctrl+arrow with scroll lock maps to page scrolling, and end mode is not excluded, so
            // these masks still match in end mode.
            Add(wrappers, SpreadsheetCommandType.ScrollPageLeft, Key.Left, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageRight, Key.Right, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageAbove, Key.Up, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageBelow, Key.Down, ModifierKeys.Control, requiredStates: SpreadsheetStates.HasScrollLock);

            // The page keys map to page scrolling under scroll lock, and the Alt versions give the
            // left and right directions. Extended selection is not excluded.
            Add(wrappers, SpreadsheetCommandType.ScrollPageBelow, Key.Next, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageAbove, Key.Prior, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageLeft, Key.Prior, ModifierKeys.Alt, requiredStates: SpreadsheetStates.HasScrollLock);
            Add(wrappers, SpreadsheetCommandType.ScrollPageRight, Key.Next, ModifierKeys.Alt, requiredStates: SpreadsheetStates.HasScrollLock);

            // None + HasScrollLock + !IsInEndMode

            Add(wrappers, SpreadsheetCommandType.FirstCellInView, Key.Home, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);
            // Unlike FirstCellInView just above, LastCellInView excludes no state, so with scroll
            // lock on it is the only plain End wrapper whose masks match, in end mode or not.
            Add(wrappers, SpreadsheetCommandType.LastCellInView, Key.End, requiredStates: SpreadsheetStates.HasScrollLock);

            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInView, Key.Home, ModifierKeys.Shift, requiredStates: SpreadsheetStates.HasScrollLock, disallowedStates: SpreadsheetStates.IsInEndMode);
            // With scroll lock on, the Shift+End end-mode wrappers are excluded, so this is the
            // only Shift+End wrapper with matching masks besides the add-to-mode
            // SwitchToNormalSelectionMode one.
            Add(wrappers, SpreadsheetCommandType.SelectLastCellInView, Key.End, ModifierKeys.Shift, requiredStates: SpreadsheetStates.HasScrollLock);

            // IsInEndMode
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft, Key.Left, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            // In end mode each arrow maps to an EdgeCellWithData command, and exitEndMode makes
            // Add append an ExitEndMode wrapper with the same gesture and masks, so one key press
            // lists both commands.
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight, Key.Right, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove, Key.Up, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow, Key.Down, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);

            // Home and Return in end mode map to LastUsedCell and LastUsedCellInRow. Neither
            // command has an entry in GetMinimumStates, so these masks are the only states listed
            // for them.
            Add(wrappers, SpreadsheetCommandType.LastUsedCell, Key.Home, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.LastUsedCellInRow, Key.Return, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            // Shift+arrow in end mode excludes scroll lock, and the ExitEndMode twin copies that
            // mask, so with scroll lock on neither wrapper matches.
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft, Key.Left, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, disallowedStates: SpreadsheetStates.HasScrollLock, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight, Key.Right, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, disallowedStates: SpreadsheetStates.HasScrollLock, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove, Key.Up, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, disallowedStates: SpreadsheetStates.HasScrollLock, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow, Key.Down, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, disallowedStates: SpreadsheetStates.HasScrollLock, exitEndMode: true);

            // Shift+Home and Shift+Return in end mode exclude nothing, so scroll lock doesn't
            // block them, unlike the Shift+arrow entries just above.
            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell, Key.Home, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);
            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow, Key.Return, ModifierKeys.Shift, requiredStates: SpreadsheetStates.IsInEndMode, exitEndMode: true);

            // Returns the bindings in call order, and each exitEndMode twin sits directly after
            // the wrapper it was added with.
            return wrappers.ToArray();
        }

        /// <summary>
        /// Builds one CommandWrapper from a key, a required modifier set and two state masks. Both
        /// masks default to None, and the disallowed modifiers default to every modifier not
        /// required. For example, Add(wrappers, Copy, Key.C, Control) gives a Ctrl+C gesture with
        /// Alt, Shift and Windows disallowed. With exitEndMode set it calls itself once more for
        /// ExitEndMode, and because that call leaves exitEndMode false, recursion stops after one
        /// level.
        /// </summary>
        private static void Add(List<CommandWrapper> wrappers, SpreadsheetCommandType cmd, Key key, 
            ModifierKeys requiredModifier = ModifierKeys.None, ModifierKeys? disallowedModifiers = null, 
            SpreadsheetStates requiredStates = SpreadsheetStates.None, SpreadsheetStates disallowedStates = SpreadsheetStates.None,
            bool exitEndMode = false)
        {
            ModifierKeys disallowed;
            // An explicit disallowedModifiers value is used as given. Otherwise the four modifiers
            // are masked with the complement of the required set: Control|Shift yields
            // Alt|Windows, and None yields all four.
            if (disallowedModifiers != null)
                disallowed = (ModifierKeys)disallowedModifiers;
            else
                disallowed = (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Windows) & ~requiredModifier;

            // The disallowed state mask is passed before the required one, the same order as
            // CommandDefinition. WPF's KeyGesture constructor throws NotSupportedException for
            // combinations it rejects, so a rejected key here fails while the helper is being
            // constructed. The ExitEndMode twin below receives the caller's original
            // disallowedModifiers rather than the computed mask, so a null recomputes the same
            // default from the same required modifier.
            wrappers.Add(new CommandWrapper(
                cmd,
                (long)disallowedStates, (long)requiredStates
                , new KeyGesture(key, requiredModifier)
                , disallowed)
            );

            // repeat the inEndMode command to exit EndMode
            if (exitEndMode)
                Add(wrappers, SpreadsheetCommandType.ExitEndMode, key,
                    requiredModifier: requiredModifier, disallowedModifiers: disallowedModifiers, requiredStates: requiredStates, disallowedStates: disallowedStates);
        }
        #endregion //Private Methods

        #endregion //Methods
    }
}
