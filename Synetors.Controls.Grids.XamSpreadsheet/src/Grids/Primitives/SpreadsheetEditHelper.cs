/*
 * Turns the text typed into a spreadsheet cell editor into a cell value and writes it to the
 * target cells of every selected worksheet. GetNewValue tries the input in a fixed order: formula,
 * boolean, error literal, fraction, date, elapsed time, percent, scientific, currency and plain
 * number. Most of the numeric and date parses also pick a preferred built-in format index, and
 * text that nothing accepts comes back as the editor value itself, which means "store as text".
 * UpdateCells chooses the target ranges from the exit action and checks protection, tables and
 * blocking regions. It then runs the write through the undo callback given to the constructor,
 * writing the anchor cell first so that the other cells can copy its format and font, and it
 * reports problems through the prompt callback.
 */
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Documents.Excel.FormulaUtilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Holds one edit session: the pane manager, the pane whose active selection supplies the
    /// target ranges, the anchor cell, the fixed-decimal settings and the two callbacks. It
    /// implements ISpreadsheetEditInfo so that the static GetNewValue can read the workbook and the
    /// fixed-decimal options through that interface.
    /// </summary>
    internal class SpreadsheetEditHelper : ISpreadsheetEditInfo
    {
        #region Constants

        /// <summary>
        /// Indexes into Workbook.Formats that the parse helpers return as the preferred format for
        /// a parsed value. UpdateCellValue and the per-cell loop in UpdateCells look them up with
        /// ws.Workbook.Formats[index]. A value of -1 means no parser chose a format.
        /// </summary>
        private const int CurrencyNoDecimalFormatIndex = 6;
        private const int CurrencyTwoDecimalFormatIndex = 8;
        private const int PercentNoDecimalFormatIndex = 9;
        private const int PercentTwoDecimalFormatIndex = 10;
        private const int ScientificFormatIndex = 11;
        private const int FractionOneDigitFormatIndex = 12;
        private const int FractionTwoDigitFormatIndex = 13;
        private const int ShortDateFormatIndex = 14;
        private const int TimeAmPmFormatIndex = 18;
        private const int TimeWithSecondsAmPmFormatIndex = 19;
        private const int TimeFormatIndex = 20;
        private const int TimeWithSecondsFormatIndex = 21;
        private const int DateTimeFormatIndex = 22;
        private const int ElapsedTimeFormatIndex = 46;

        #endregion

        #region Static Fields

        /// <summary>
        /// Shared boxed booleans, so every parse of "true" or "false" returns the same object
        /// instead of boxing a new one.
        /// </summary>
        internal static readonly object TrueBox = true;
        internal static readonly object FalseBox = false;

        /// <summary>
        /// Fraction pattern used by TryParseFraction. A ThreadStatic field starts out null on each
        /// thread, so the Regex is built on first use there rather than with an initializer, and
        /// each thread keeps its own instance.
        /// </summary>
        [ThreadStatic]
        private static Regex _fractionRegex;

        #endregion

        #region Private Fields

        /// <summary>
        /// Fixed-decimal settings exposed through ISpreadsheetEditInfo. When the option is enabled,
        /// TryParseNumber scales whole-number input down by this many decimal places.
        /// </summary>
        private bool _isFixedDecimalEnabled;
        private int _fixedDecimalPlaceCount;
        private ExcelSheetPaneManager _sheetManager;
        private SpreadsheetPane _editPane;
        private Workbook _workbook;
        private Worksheet[] _editWorksheets;
        private SpreadsheetCell _editCell;
        /// <summary>
        /// Receives the details of errors and warnings. Where a caller uses its bool answer, that
        /// answer decides between the Cancelled and Error results. Some call sites ignore the
        /// answer.
        /// </summary>
        private Func<SpreadsheetUserPromptInfo, bool> _promptCallback;
        /// <summary>
        /// Runs an action as one undoable transaction. It takes the operation kind, the action, a
        /// description and the ranges recorded for undo. Every cell write in UpdateCells goes
        /// through it, either directly or through UpdateCellsImpl.
        /// </summary>
        private Func<SpreadsheetTransactionOperation, Func<SpreadsheetOperationResult>, string, SpreadsheetCellRange[], SpreadsheetOperationResult> _executeInUndo;

        #endregion

        #region Constructor

        /// <summary>
        /// The manager, the pane and both callbacks must not be null. editCell is stored as given
        /// and becomes the anchor for every write that UpdateCells makes.
        /// </summary>
        internal SpreadsheetEditHelper(
            ExcelSheetPaneManager sheetManager,
            SpreadsheetPane editPane,
            SpreadsheetCell editCell,
            bool isFixedDecimalPlaceEnabled,
            int fixedDecimalPlaceCount,
            Func<SpreadsheetUserPromptInfo, bool> promptCallback,
            Func<SpreadsheetTransactionOperation, Func<SpreadsheetOperationResult>, string, SpreadsheetCellRange[], SpreadsheetOperationResult> executeInUndo)
        {
            CoreUtilities.ValidateNotNull(sheetManager, "sheetManager");
            CoreUtilities.ValidateNotNull(editPane, "editPane");
            CoreUtilities.ValidateNotNull(promptCallback, "promptCallback");
            CoreUtilities.ValidateNotNull(executeInUndo, "executeInUndo");

            _sheetManager = sheetManager;
            _editPane = editPane;
            _editWorksheets = _sheetManager.TabManager.SelectedTabs.Select(t => t.Worksheet).ToArray();
            _editCell = editCell;
            // The workbook comes from the manager's current worksheet. It supplies the culture,
            // the format table and the styles used for parsing and writing.
            _workbook = sheetManager.Worksheet.Workbook;
            _promptCallback = promptCallback;
            _isFixedDecimalEnabled = isFixedDecimalPlaceEnabled;
            _fixedDecimalPlaceCount = fixedDecimalPlaceCount;
            _executeInUndo = executeInUndo;
        }

        #endregion

        #region ISpreadsheetEditInfo Members

        /// <summary>
        /// GetNewValue reads these three members from its info argument. Because the method is
        /// static, any other ISpreadsheetEditInfo implementation can drive the same parsing.
        /// </summary>
        Workbook ISpreadsheetEditInfo.Workbook
        {
            get { return _workbook; }
        }

        bool ISpreadsheetEditInfo.IsFixedDecimalEnabled
        {
            get { return _isFixedDecimalEnabled; }
        }

        int ISpreadsheetEditInfo.FixedDecimalPlaceCount
        {
            get { return _fixedDecimalPlaceCount; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts the editor's unformatted text into a cell value. It returns one of the
        /// following: null for empty text; a Formula or ArrayFormula; a boxed bool; an ErrorValue;
        /// a double; or a SpreadsheetUserPromptInfo for a formula that fails to parse when
        /// useTextForInvalidFormulas is false. Otherwise it returns the editor value object itself,
        /// which callers take to mean "store as text". preferredFormatIndex stays -1 unless a parse
        /// chose a built-in format.
        /// </summary>
        internal static object GetNewValue(
            ISpreadsheetEditInfo info,
            ISpreadsheetEditorValue value,
            bool createArrayFormula,
            bool useTextForInvalidFormulas,
            out int preferredFormatIndex)
        {
            // Set before any return, so every exit that no parser handles reports no preferred
            // format.
            preferredFormatIndex = -1;

            string inputText = value.UnformattedText;
            Workbook workbook = info.Workbook;
            CultureInfo cultureInfo = workbook.CultureResolved;

            #region Parse Linked CF Value Format

            // The resolved format of the edited cell decides below whether any parse is attempted
            // at all.
            string curCfFormat = value.EditCellFormat.FormatStringResolved;

            #region CF Value Parsing Attempt

            // Create a cell value format parser using the format, and check to see if the format is valid.
            ValueFormatter cellValueFormatter = new ValueFormatter(curCfFormat, cultureInfo);
            // Becomes true when any of the four sections is something other than General or Date.
            // Only then is a non-general format allowed to drive parsing.
            bool cellValueFormatterHasUsefulFormat = false;

            if (cellValueFormatter.IsValid)
            {
                // Loop through all of section types of the value formatter.  If any of them do not have
                // a section type of General or Date, then we can use the value formatter.
                for (int i = 0; i < 4; i++)
                {
                    ValueFormatter.SectionType sectionType = cellValueFormatter.GetSectionType(i);

                    if (sectionType != ValueFormatter.SectionType.General && sectionType != ValueFormatter.SectionType.Date)
                    {
                        cellValueFormatterHasUsefulFormat = true;
                        break;
                    }
                }
            }

            // A general-format cell is always parsed. It also tightens the fraction rule, so that
            // a bare a/b is passed on to the date parser instead.
            bool isCellGeneralFormat = WorksheetCellBlock.IsGeneralFormat(curCfFormat);

            #endregion CF Value Parsing Attempt
            #endregion //Parse Linked CF Value Format

            // Empty input produces null, and UpdateCells turns null into a clear-contents
            // operation instead of a value write.
            if (string.IsNullOrEmpty(inputText))
                return null;

            // Whitespace-only input skips every parse and reaches the final return of value, so it
            // is stored as text.
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                // When the format is not general and has no section other than General or Date, no
                // parse is tried and the text is kept as typed.
                if (cellValueFormatterHasUsefulFormat || isCellGeneralFormat)
                {
                    // A lone "=" is not a formula; at least one more character is needed.
                    bool isFormulaInput = inputText.Length > 1 && inputText.StartsWith("=");

                    if (isFormulaInput)
                    {
                        #region Formula

                        // GetFormula returns either the parsed formula or prompt info. When
                        // useTextForInvalidFormulas is true, a failed parse drops to the final
                        // return and the text is kept.
                        object formulaRetVal = SpreadsheetEditHelper.GetFormula(info, createArrayFormula, inputText, cultureInfo);

                        if (formulaRetVal is Formula || !useTextForInvalidFormulas)
                            return formulaRetVal;

                        #endregion
                    }
                    else if (!inputText.Contains('\r') && !inputText.Contains('\n'))
                    {
                        #region Bool

                        // Case-insensitive comparison, so TRUE, True and true all produce the
                        // shared boxed true.
                        if (string.Compare("true", inputText, true) == 0)
                            return SpreadsheetEditHelper.TrueBox;

                        if (string.Compare("false", inputText, true) == 0)
                            return SpreadsheetEditHelper.FalseBox;

                        #endregion
                        #region Error

                        // Only text starting with # can be an error literal. When ParseError finds
                        // none it returns null and the remaining parses continue.
                        if (inputText.StartsWith("#"))
                        {
                            ErrorValue errorVal = FormulaParser.ParseError(inputText, cultureInfo);
                            if (errorVal != null)
                            {
                                // The circularity error is never stored as a value; in that case
                                // the typed text is kept instead.
                                if (ErrorValue.Circularity != errorVal)
                                    return errorVal;

                                return value;
                            }
                        }

                        #endregion

                        double valueDouble;
                        object valueObject;
                        // Set by TryParseFraction or TryParseCurrency when the text nearly matches
                        // but must not be read as a number. Once it is true, every later parse is
                        // skipped, including the signed-formula retry, and the text is kept.
                        bool hasLargePostIntegerSpace = false;

                        // Currently, the parser gets the fraction before the date.  With 
                        // some dates (like 3/5/2010), this causes a problem.  We should
                        // have re-used the .NET date parser for fractions, but did not because
                        // it does not allow for fractions with denominator's other than 2
                        // and some dates consist of fraction-like strings (3/5)
                        if (isCellGeneralFormat)
                        {
                            #region Fraction and Date (General Format)

                            // In a general-format cell a fraction needs a sign or a whole part.
                            // For example, "1 1/2" gives 1.5 and "-3/5" gives -0.6, but "3/5"
                            // fails here and is handed to TryParseDate.
                            if (!hasLargePostIntegerSpace && SpreadsheetEditHelper.TryParseFraction(
                                inputText, true, cultureInfo, out valueDouble, out preferredFormatIndex, out hasLargePostIntegerSpace))
                            {
                                return valueDouble;
                            }

                            // TryParseDate returns the Excel date value already converted and
                            // boxed in valueObject, together with a date or time format index.
                            if (!hasLargePostIntegerSpace && SpreadsheetEditHelper.TryParseDate(inputText, workbook, cultureInfo, out valueObject, out preferredFormatIndex))
                            {
                                return valueObject;
                            }

                            #endregion
                        }
                        else
                        {
                            #region Fraction and Date

                            // Outside general format any matching a/b is a fraction, so "3/5"
                            // becomes 0.6 before the date parser sees it.
                            if (!hasLargePostIntegerSpace && SpreadsheetEditHelper.TryParseFraction(
                                inputText, false, cultureInfo, out valueDouble, out preferredFormatIndex, out hasLargePostIntegerSpace))
                            {
                                return valueDouble;
                            }

                            if (!hasLargePostIntegerSpace && SpreadsheetEditHelper.TryParseDate(inputText, workbook, cultureInfo, out valueObject, out preferredFormatIndex))
                            {
                                return valueObject;
                            }

                            #endregion
                        }

                        System.TimeSpan timeSpan;
                        // This is reached only after TryParseDate has refused the text. Hour
                        // counts that a DateTime cannot hold therefore land here: "25:30" becomes
                        // a TimeSpan of 25.5 hours, which is then converted by
                        // TimeOfDayToExcelDate.
                        if (!hasLargePostIntegerSpace)
                            if (SpreadsheetEditHelper.TryParseTimeSpan(inputText, cultureInfo, out timeSpan, out preferredFormatIndex))
                            {
                                return ExcelCalcValue.TimeOfDayToExcelDate(timeSpan, true);
                            }

                        if (!hasLargePostIntegerSpace)
                        {
                            #region Percent

                            // Percent text is tried before scientific and currency. For example,
                            // "50%" yields 0.5.
                            if (SpreadsheetEditHelper.TryParsePercent(inputText, cultureInfo, out valueDouble, out preferredFormatIndex))
                                return valueDouble;

                            #endregion

                            #region Exponent

                            // Only text that contains an E reaches the scientific parse. For
                            // example, "1.5E3" yields 1500.
                            if (SpreadsheetEditHelper.TryParseExponent(inputText, cultureInfo, out valueDouble, out preferredFormatIndex))
                                return valueDouble;

                            #endregion
                            #region Currency

                            // The skip flag of TryParseCurrency is written into
                            // hasLargePostIntegerSpace. A currency symbol on the wrong side of the
                            // number therefore also blocks the number parse below, and the text is
                            // kept.
                            if (SpreadsheetEditHelper.TryParseCurrency(inputText, cultureInfo, out valueDouble, out preferredFormatIndex, out hasLargePostIntegerSpace))
                                return valueDouble;

                            #endregion

                            #region  Number

                            // Finally check for a number, we want to check for a number
                            // after currency because the presence of one of those symbols 
                            // can make the difference between a valid and invalid number (like the 
                            // presence of a decimal between thousand separators)
                            //
                            int decimalPlaceCount = info.IsFixedDecimalEnabled ? info.FixedDecimalPlaceCount : 0;
                            // With fixed decimals enabled, the place count is passed so that whole
                            // numbers are scaled. With zero, input is parsed as written.
                            if (!hasLargePostIntegerSpace && SpreadsheetEditHelper.TryParseNumber(inputText, cultureInfo, decimalPlaceCount, out valueDouble, out preferredFormatIndex))
                                return valueDouble;

                            #endregion
                        }

                        // Nothing matched, so a leading + or - is retried as a formula by
                        // prefixing "=". For example, "-A1" becomes =-A1. A plain signed number
                        // such as "-5" never reaches this point, because TryParseNumber already
                        // accepted it.
                        if (inputText.Length > 1)
                        {
                            bool isNegative = inputText.StartsWith("-");
                            bool isPlus = inputText.StartsWith("+");

                            if (isNegative || isPlus)
                            {
                                object formulaRetVal = SpreadsheetEditHelper.GetFormula(info, createArrayFormula, @"=" + inputText, cultureInfo);
                                if (formulaRetVal is Formula || !useTextForInvalidFormulas)
                                    return formulaRetVal;
                            }
                        }
                    }
                }
            }

            // Returning the editor value object itself is the text signal. UpdateCells tests for
            // it by reference and then builds the text value.
            return value;
        }

        /// <summary>
        /// Updates the worksheet's cell(s) depending on the exit action.
        /// </summary>
        /// <param name="exitAction">Determines how the current cell is updated and which cells will be included in the exit.</param>
        /// <param name="editValue">The value in the editor to use to update the cell.</param>
        /// <param name="canStayInEditMode">True if the operation can occur while in edit mode.  If false, the edit mode must be exited before the operation.</param>
        /// <param name="unformattedText">Some string containing the new value.  This is generally <see cref="ISpreadsheetEditorValue.UnformattedText"/>.</param>
        /// <param name="wasVisitedHyperlinkCell">
        /// Indicates whether the old hyperlink was visited.  This is used to determine whether the formatted string's hyperlink formatting
        /// should also be a followed hyperlink.
        /// </param>
        /// <returns>A <see cref="SpreadsheetOperationResult"/> that indicates the result of the operation.</returns>
        internal SpreadsheetOperationResult UpdateCells(
            SpreadsheetCellExitModeAction exitAction,
            ISpreadsheetEditorValue editValue,
            bool canStayInEditMode,
            string unformattedText,
            bool wasVisitedHyperlinkCell)
        {
            // Cancel writes nothing and reports Error.
            if (exitAction == SpreadsheetCellExitModeAction.Cancel)
                return SpreadsheetOperationResult.Error;

            int newFormatIndex;
            // Only this exit action makes GetNewValue try an array formula instead of a normal
            // one.
            bool createArrayFormula = exitAction == SpreadsheetCellExitModeAction.CreateArrayFormula;

            // useTextForInvalidFormulas is false here, so a formula that fails to parse comes back
            // as prompt info and ends the edit a few steps below.
            object newValue = GetNewValue(this, editValue, createArrayFormula, false, out newFormatIndex);

            // A reference match with the editor value means no parse accepted the text, so it is
            // converted into a text change.
            if (newValue == editValue)
                newValue = GetTextValue(editValue, _workbook, wasVisitedHyperlinkCell);

            WorksheetCellFormatData editCellFormat = editValue.EditCellFormat;
            SpreadsheetCell cell = _editCell;

            // Prompt info comes from a failed formula parse. The user is shown it and nothing is
            // written; the result is Cancelled whatever the callback answers.
            if (newValue is SpreadsheetUserPromptInfo)
            {
                SpreadsheetUserPromptInfo info = newValue as SpreadsheetUserPromptInfo;

                _promptCallback(info);
                return SpreadsheetOperationResult.Cancelled;
            }

            SpreadsheetSelection selection = _editPane.ActiveSelection;
            ExcelSheetPaneManager sheetManager = _sheetManager;
            // Undo always records the whole selection, even when only the active cell is written.
            SpreadsheetCellRange[] allRanges = selection.CellRanges.ToArray();
            SpreadsheetCellRange[] targetRangesForUndoInfo = allRanges;

            // When AreSelectedTabsProtected returns null, the tabs are treated as protected, which
            // turns lock tracking on.
            bool hasSelectedTabsProtected = sheetManager.AreSelectedTabsProtected() ?? true;
            // Lock information is collected only when protection applies. A null value here
            // switches off every lock check further down.
            LockedEditRangeInfoForOperation lockedOperationInfo = hasSelectedTabsProtected ? new LockedEditRangeInfoForOperation() : null;

            // VerifyBlockedRegionInExitEditMode fills this set with the values that block the
            // target regions. They are removed from the sheet only after every other check has
            // passed.
            HashSet<IRegionBlockingValue> blockingValuesToClear = new HashSet<IRegionBlockingValue>();

            // Array formula path: the formula covers the active cell range on every selected tab.
            if (newValue is ArrayFormula)
            {
                SpreadsheetCellRange arrayRange = selection.GetActiveCellRange();
                ArrayFormula formula = newValue as ArrayFormula;
                List<WorksheetRegion> regionList = new List<WorksheetRegion>();

                // When the active range cannot hold an array formula, the edit is cancelled
                // without a prompt from this method.
                if (!sheetManager.CanCreateArrayFormula(arrayRange))
                    return SpreadsheetOperationResult.Cancelled;

                if (lockedOperationInfo != null)
                {
                    SpreadsheetOperationResult earlyTerminationResult;
                    // Selected tabs other than the active one are checked against protection
                    // first. When editing them is not allowed, the result supplied through the out
                    // parameter is returned as is.
                    if (!sheetManager.VerifyCanEditInactiveSelectedTabs(lockedOperationInfo, new SpreadsheetCellRange[] { arrayRange }, canStayInEditMode, out earlyTerminationResult))
                        return earlyTerminationResult;
                }

                // One region is made for each selected tab, all spanning the same rows and
                // columns.
                foreach (SpreadsheetTabInfo tabInfo in sheetManager.TabManager.SelectedTabs)
                {
                    regionList.Add(tabInfo.Worksheet.GetCachedRegion(
                        arrayRange.FirstRow, arrayRange.FirstColumn,
                        arrayRange.LastRow, arrayRange.LastColumn));
                }

                var verifyRegionBlockResult = this.VerifyBlockedRegionInExitEditMode(regionList.ToArray(), canStayInEditMode, blockingValuesToClear);
                if (verifyRegionBlockResult != SpreadsheetOperationResult.Success)
                    return verifyRegionBlockResult;

                var verifyTargetResult = this.VerifyTargetRangesInExitEditMode(new SpreadsheetCellRange[] { arrayRange });
                if (verifyTargetResult != SpreadsheetOperationResult.Success)
                    return verifyTargetResult;

                bool ignoredHasTriedToModifyLockedCell = false;
                // Blocking values are removed only now, after every check has passed, so an early
                // return above leaves the sheets untouched.
                RemoveBlockingRegionsInExitEditMode(lockedOperationInfo, blockingValuesToClear, ref ignoredHasTriedToModifyLockedCell);
                return UpdateCellsImpl(
                    targetRangesForUndoInfo,
                    unformattedText,
                    () =>
                        {
                            // The parsed formula goes to the first tab and a clone goes to each
                            // further tab, so no Formula instance is applied to more than one
                            // region.
                            for (int i = 0; i < regionList.Count; i++)
                            {
                                Formula curFormula = (i == 0 ? (Formula)formula : formula.Clone());

                                curFormula.ApplyTo(regionList[i]);
                            }

                            return SpreadsheetOperationResult.Success;
                        });
            }

            // Targets for every value that is not an array formula. CreateArrayFormula (reached
            // here by a value that did not parse as an array formula) writes the active cell
            // range, UpdateActiveCell writes only the anchor cell, and UpdateSelectedCells or any
            // other action writes the whole selection.
            SpreadsheetCellRange[] targetRanges;
            switch (exitAction)
            {
                case SpreadsheetCellExitModeAction.CreateArrayFormula:
                    targetRanges = new SpreadsheetCellRange[] { selection.GetActiveCellRange() };
                    break;

                case SpreadsheetCellExitModeAction.UpdateActiveCell:
                    targetRanges = new SpreadsheetCellRange[] { new SpreadsheetCellRange(cell.Row, cell.Column) };
                    break;

                case SpreadsheetCellExitModeAction.UpdateSelectedCells:
                default:
                    targetRanges = allRanges;
                    break;
            }

            // This is the same protection check on inactive tabs as in the array path, now run
            // against the chosen target ranges.
            if (lockedOperationInfo != null)
            {
                SpreadsheetOperationResult earlyTerminationResult;
                if (!sheetManager.VerifyCanEditInactiveSelectedTabs(lockedOperationInfo, targetRanges, canStayInEditMode, out earlyTerminationResult))
                    return earlyTerminationResult;
            }

            // When several tabs are selected, target ranges that touch a table are refused here.
            SpreadsheetOperationResult targetRangesResult = this.VerifyTargetRangesInExitEditMode(targetRanges);
            if (targetRangesResult != SpreadsheetOperationResult.Success)
                return targetRangesResult;

            // Null means the input was empty. Contents are cleared through ClearCellContents,
            // which receives the lock information and the EditError trigger, inside an EditCell
            // transaction with an empty description.
            if (newValue == null)
            {
                Func<SpreadsheetOperationResult> clearCellContentsAction = () => sheetManager.ClearCellContents(SpreadsheetUserPromptTrigger.EditError, canStayInEditMode, targetRanges, lockedOperationInfo);
                return _executeInUndo(SpreadsheetTransactionOperation.EditCell, clearCellContentsAction, string.Empty, targetRangesForUndoInfo);
            }

            // regions feeds one blocking check covering all tabs at once. regionsByWorksheet keeps
            // each tab's regions for the formula loop that follows.
            List<WorksheetRegion> regions = new List<WorksheetRegion>();
            Dictionary<Worksheet, WorksheetRegion[]> regionsByWorksheet = new Dictionary<Worksheet, WorksheetRegion[]>();
            foreach (SpreadsheetTabInfo info in sheetManager.TabManager.SelectedTabs)
                regions.AddRange(regionsByWorksheet[info.Worksheet] = SpreadsheetUtilities.GetWorksheetRegions(info.Worksheet, targetRanges));

            WorksheetRegion[] regionsToVerify = regions.ToArray();
            SpreadsheetOperationResult verifyRegionBlockResult = this.VerifyBlockedRegionInExitEditMode(regionsToVerify, canStayInEditMode, blockingValuesToClear);
            if (verifyRegionBlockResult != SpreadsheetOperationResult.Success)
                return verifyRegionBlockResult;

            bool hasTriedToModifyLockedCell = false;
            // Formula path: the formula is applied relative to the anchor cell on every selected
            // tab.
            if (newValue is Formula)
            {
                RemoveBlockingRegionsInExitEditMode(lockedOperationInfo, blockingValuesToClear, ref hasTriedToModifyLockedCell);
                Formula formula = newValue as Formula;
                // The anchor column. Together with cell.Row on each worksheet, it is passed as the
                // anchor to every ApplyFormula call.
                short columnIndex = (short)cell.Column;
                SpreadsheetOperationResult result = UpdateCellsImpl(
                    targetRangesForUndoInfo,
                    unformattedText, () =>
                    {
                        foreach (KeyValuePair<Worksheet, WorksheetRegion[]> kvp in regionsByWorksheet)
                        {
                            Worksheet ws = kvp.Key;
                            WorksheetRow anchorRow = ws.Rows[cell.Row];
                            // Only UpdateSelectedCells spreads the formula over the regions. For
                            // any other action the regions argument is null, and ApplyFormula
                            // writes only the anchor cell.
                            bool targetingAllSelectedCells = exitAction == SpreadsheetCellExitModeAction.UpdateSelectedCells;

                            // Cell-level lock checks run only for the protected worksheet that the
                            // manager shows. The other selected tabs were passed to
                            // VerifyCanEditInactiveSelectedTabs beforehand.
                            if (lockedOperationInfo != null && ws.IsProtected && ws == sheetManager.Worksheet)
                            {
                                foreach (WorksheetRegion region in kvp.Value)
                                {
                                    LockedEditRangeInfoForWorksheet lockedRangeInfoForWs = lockedOperationInfo.GetWorksheetInfo(ws);
                                    WorksheetRegionAddress address = region.Address;
                                    // A region with no locked cells is written in a single
                                    // ApplyFormula call.
                                    if (ExcelSheetPaneManager.IsUnlocked(ws, address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex, lockedRangeInfoForWs))
                                    {
                                        ApplyFormula(formula, targetingAllSelectedCells ? (new WorksheetRegion[] { region }) : null, anchorRow, columnIndex);
                                    }
                                    else
                                    {
                                        // Part of the region is locked. The flag makes a warning
                                        // appear after the transaction, and the formula is then
                                        // written cell by cell, only to cells that are unlocked
                                        // either by their format or by an unlocked edit range.
                                        hasTriedToModifyLockedCell = true;
                                        LockedEditRangeInfoForCellRange lockedRangeInfoForRange = LockedEditRangeInfoForCellRange.Create(lockedRangeInfoForWs, address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex);
                                        foreach (SpreadsheetCell unlockedCell in ExcelSheetPaneManager.GetAllCells(kvp.Key, new[] { SpreadsheetUtilities.ToSheetCellRange(address) }, null))
                                        {
                                            WorksheetRow targetRow = ws.Rows[unlockedCell.Row];
                                            WorksheetCellFormatData unlockedCellFormat = ws.GetCellFormatElementReadOnly(targetRow, (short)unlockedCell.Column);
                                            if (unlockedCellFormat.LockedResolved == ExcelDefaultableBoolean.False || lockedRangeInfoForRange.IsUnlocked(unlockedCell.Row, unlockedCell.Column))
                                                ApplyFormula(formula, targetRow, (short)unlockedCell.Column, anchorRow, columnIndex);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ApplyFormula(formula, targetingAllSelectedCells ? kvp.Value : null, anchorRow, columnIndex);
                            }
                        }

                        return SpreadsheetOperationResult.Success;
                    }
                    );
                // The locked-cell warning is shown only after the transaction succeeds, and
                // outside the undo action.
                if (result == SpreadsheetOperationResult.Success)
                {
                    if (hasTriedToModifyLockedCell)
                        this._promptCallback(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                }
                return result;
            }
            else
            {
                #region verify value

                // Values are checked before any blocking value is removed, so a rejected value
                // leaves the sheet unchanged.
                try
                {
                    WorksheetCellBlock.VerifyDirectSetValue(newValue);
                    WorksheetCellBlock.VerifyStringLength(newValue);
                }
                catch (Exception ex)
                {
                    // canStayInEditMode is passed along with the exception. A false answer from
                    // the callback gives Cancelled; a true answer gives Error.
                    SpreadsheetUserPromptInfo info = new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.EditError, null, ex, null, canStayInEditMode);

                    if (!_promptCallback(info))
                    {
                        return SpreadsheetOperationResult.Cancelled;
                    }

                    return SpreadsheetOperationResult.Error;
                }

                #endregion 

                RemoveBlockingRegionsInExitEditMode(lockedOperationInfo, blockingValuesToClear, ref hasTriedToModifyLockedCell);
                Worksheet worksheetForHyperlink = null;
                // Typed text is turned into a hyperlink only when exactly one tab is selected and
                // that sheet is unprotected or allows inserting hyperlinks.
                if (sheetManager.TabManager.SelectedTabs.Count == 1)
                {
                    Worksheet cur = sheetManager.TabManager.SelectedTabs[0].Worksheet;
                    if (!cur.IsProtected || cur.Protection.AllowInsertingHyperlinks)
                        worksheetForHyperlink = cur;
                }

                SpreadsheetOperationResult result = UpdateCellsImpl(
                    targetRangesForUndoInfo,
                    unformattedText, () =>
                    {
                        foreach (SpreadsheetTabInfo info in sheetManager.TabManager.SelectedTabs)
                        {
                            Worksheet ws = info.Worksheet;

                            // UpdateActiveCell writes only the anchor cell on each tab; ranges,
                            // locks and font copying are not involved.
                            if (exitAction == SpreadsheetCellExitModeAction.UpdateActiveCell)
                            {
                                UpdateActiveCellImpl(cell, ws, editCellFormat, newValue, newFormatIndex);
                            }
                            else
                            {
                                // Lock ranges are resolved only for the protected worksheet the
                                // manager shows. A null value disables the per-cell lock test for
                                // this tab.
                                LockedEditRangeInfoForWorksheet lockedRangeInfoForWs = lockedOperationInfo != null && ws.IsProtected && ws == sheetManager.Worksheet
                                    ? lockedOperationInfo.GetWorksheetInfo(ws)
                                    : null;

                                #region process values

                                // curRow and cachedRow remember the last row fetched, so
                                // consecutive cells in the same row reuse it instead of indexing
                                // Rows again.
                                int curRow = -1;
                                WorksheetRow cachedRow = null;
                                LockedEditRangeInfoForCellRange lockedRangeInfoForRange = null;

                                // GetAllCells receives this callback, which rebuilds
                                // lockedRangeInfoForRange from each range handed to it. Without
                                // lock information, no callback is passed.
                                Action<SpreadsheetCellRange> onRange = lockedRangeInfoForWs != null
                                    ? (rr => lockedRangeInfoForRange = LockedEditRangeInfoForCellRange.Create(lockedRangeInfoForWs, rr.FirstRow, rr.FirstColumn, rr.LastRow, rr.LastColumn))
                                    : (Action<SpreadsheetCellRange>)null;

                                IEnumerable<SpreadsheetCell> cells = ExcelSheetPaneManager.GetAllCells(
                                    ws,
                                    targetRanges,
                                    onRange);

                                // These locals describe the anchor cell after it has been written.
                                // They are filled only for text changes, and they let every other
                                // target copy its font and rich text.
                                WorksheetCellFormatData cellFormat = null;
                                TextChangeWithOptions textChange = newValue as TextChangeWithOptions;
                                WorkbookFontData editCellFormatForFont = null;
                                WorksheetCellFormatData textCellFormat = null;
                                FormattedString textCellFormattedString = null;
                                bool preserveTextFormatting = false;
                                WorkbookStyle textCellStyle = null;
                                ResolvedWorksheetCellFormatDataFont textCellResolvedFont = null;

                                // Update formatting for the anchor cell.  This is the reference for changing formatting on other cells.
                                // Certain flags are also set to speed up the main processing loop such as the compare of the edit cell format
                                // and all of the cells.
                                UpdateActiveCellImpl(cell, ws, editCellFormat, newValue, newFormatIndex);
                                if (textChange != null)
                                {
                                    cachedRow = ws.Rows[cell.Row];
                                    IWorksheetCellFormat worksheetCellFormat = cachedRow.GetResolvedCellFormat(cell.Column);
                                    textCellFormat = ws.GetCellFormatElementReadOnly(cachedRow, (short)cell.Column);
                                    // True when the anchor cell carries its own font formatting
                                    // rather than relying on its style's font.
                                    preserveTextFormatting = (((int)textCellFormat.FormatOptions & (int)WorksheetCellFormatOptions.ApplyFontFormatting) != 0);
                                    textCellStyle = worksheetCellFormat.Style;
                                    textCellResolvedFont = new ResolvedWorksheetCellFormatDataFont(textCellFormat);
                                    editCellFormatForFont = new WorkbookFontData(ws.Workbook);
                                    editCellFormatForFont.SetFontFormatting(worksheetCellFormat.Font);

                                    // Non-null only when the anchor cell now holds rich text. In
                                    // that case every target receives a clone of it.
                                    textCellFormattedString = cachedRow.GetCellValue(cell.Column) as FormattedString;
                                }

                                // The category and the format string of the chosen format are
                                // resolved once here, not per cell. With index -1 there is no
                                // format string.
                                ExcelCellFormatCategory newFormatCategory = SpreadsheetUtilities.GetBuiltInCellFormatCategory(newFormatIndex);
                                string newFormatString = newFormatIndex != -1 ? ws.Workbook.Formats[newFormatIndex] : null;
                                // For Number, Text, Custom or unknown new categories no target
                                // format changes. Cell formats are then read only when locks or
                                // fonts need them.
                                bool updateTargetCellFormat = ShouldUpdateTargetCellFormat(newFormatCategory);

                                foreach (SpreadsheetCell sheetCell in cells)
                                {
                                    // If we are editing a cell in a different row than the one we had cached, get the new row.  This should only occur
                                    // when covering a large region that includes many rows.
                                    if (sheetCell.Row != curRow)
                                    {
                                        curRow = sheetCell.Row;
                                        cachedRow = ws.Rows[curRow];
                                    }

                                    // The cell format is fetched when formats may change or when
                                    // locks have to be tested.
                                    if (updateTargetCellFormat || lockedRangeInfoForRange != null)
                                    {
                                        cellFormat = ws.GetCellFormatElementReadOnly(cachedRow, (short)sheetCell.Column);

                                        if (lockedRangeInfoForRange != null)
                                        {
                                            // Skip locked cells of a protected worksheet; setting their values would throw.
                                            if (cellFormat.LockedResolved == ExcelDefaultableBoolean.True && !lockedRangeInfoForRange.IsUnlocked(curRow, sheetCell.Column))
                                            {
                                                hasTriedToModifyLockedCell = true;
                                                continue;
                                            }
                                        }

                                        // A target whose category differs receives the new format
                                        // string, unless its own category is Number, Custom or
                                        // unknown. For example, a General cell that receives "50%"
                                        // becomes a percent cell, while a Number cell keeps its
                                        // format.
                                        ExcelCellFormatCategory curFormatCategory = SpreadsheetUtilities.GetBuiltInCellFormatCategory(cellFormat.FormatStringIndexResolved);
                                        if (curFormatCategory != newFormatCategory)
                                            if (!ShouldKeepTargetCellFormat(curFormatCategory))
                                                cachedRow.GetCellFormat(sheetCell.Column).FormatString = newFormatString;
                                    }

                                    if (editCellFormatForFont != null) // means this is a text change
                                    {
                                        // cellFormat was not fetched above when formats are left
                                        // alone, so it is read here for the font comparison.
                                        if (!updateTargetCellFormat)
                                            cellFormat = ws.GetCellFormatElementReadOnly(cachedRow, (short)sheetCell.Column);

                                        // A target that shares the anchor's format element already
                                        // has its font, so it is skipped.
                                        if (!object.ReferenceEquals(cellFormat, textCellFormat))
                                        {
                                            bool resolvedFontsDiffer;
                                            if (preserveTextFormatting == false && ((((int)cellFormat.FormatOptions & (int)WorksheetCellFormatOptions.ApplyFontFormatting) == 0)))
                                            {
                                                // Neither cell has its own font formatting, so the fonts of their styles can be compared.
                                                resolvedFontsDiffer = textCellStyle != cellFormat.Style && !object.ReferenceEquals(textCellStyle.StyleFormatInternal.FontInternal.Element, cellFormat.Style.StyleFormatInternal.FontInternal.Element);
                                            }
                                            else if (!preserveTextFormatting &&
                                                (textCellStyle == cellFormat.Style || object.ReferenceEquals(textCellStyle.StyleFormatInternal.FontInternal.Element, cellFormat.Style.StyleFormatInternal.FontInternal.Element)))
                                            {
                                                // The fonts of the styles are the same, so the target cell can simply use its style's font.
                                                WorksheetCellFormatInternal internalFormat = cachedRow.GetCellFormatInternal((short)sheetCell.Column);
                                                internalFormat.FormatOptions = (internalFormat.FormatOptions & ~WorksheetCellFormatOptions.ApplyFontFormatting);

                                                // No other work is needed
                                                resolvedFontsDiffer = false;
                                            }
                                            else
                                            {
                                                // In the remaining cases the resolved fonts are
                                                // compared property by property, reusing one
                                                // resolver object for every cell.
                                                textCellResolvedFont.Initialize(cellFormat);

                                                CellFormatValue propertyDiffs = WorkbookFontProxy.GetDifferences(editCellFormatForFont, textCellResolvedFont);
                                                resolvedFontsDiffer = (propertyDiffs != CellFormatValue.None);
                                            }

                                            // Only set the value if the properties have diverged.  Otherwise, leave it alone to save processing time if we can.
                                            if (resolvedFontsDiffer)
                                                cachedRow.GetCellFormatInternal((short)sheetCell.Column).Font.SetFontFormatting(editCellFormatForFont);
                                        }
                                    }

                                    // Anchor cell was set above on the row object.  We are processing the target cells here.
                                    object cellValue;
                                    // Non-text values are written as they are. Plain text is
                                    // written as the unformatted string, and rich text is cloned
                                    // for each cell so that every cell gets its own
                                    // FormattedString.
                                    if (textChange == null)
                                        cellValue = newValue;
                                    else if (textCellFormattedString == null)
                                        cellValue = textChange.UnformattedText;
                                    else
                                        cellValue = textCellFormattedString.Clone();

                                    cachedRow.SetCellValue(sheetCell.Column, cellValue);
                                }

                                #endregion    
                            }
                        }

                        return SpreadsheetOperationResult.Success;
                    }
                );
                if (result == SpreadsheetOperationResult.Success)
                {
                    if (hasTriedToModifyLockedCell)
                    {
                        this._promptCallback(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                    }
                    else if (worksheetForHyperlink != null)
                    {
                        // The hyperlink check reads the anchor cell's stored value after the edit
                        // transaction has finished.
                        WorksheetRow cachedRow = worksheetForHyperlink.Rows[cell.Row];
                        object cellValueRaw = cachedRow.GetCellValueRaw((short)cell.Column);

                        // Only string values can become hyperlinks; numbers, formulas and other
                        // values are left alone.
                        if (cellValueRaw is StringElement || cellValueRaw is FormattedString)
                        {
                            string newText = cellValueRaw is FormattedString ? ((FormattedString)cellValueRaw).UnformattedString : ((StringElement)cellValueRaw).UnformattedString;
                            WorksheetHyperlink newHyperlink = null;
                            WorksheetHyperlink hyperlinkToEdit = null;

                            if (SpreadsheetUtilities.IsHyperlinkText(newText))
                            {
                                WorksheetHyperlink existingHyperlink = SpreadsheetEditHelper.GetCellSpecificHyperlink(cachedRow, (short)cell.Column);
                                // When there is no cell-specific hyperlink, or only a sealed one,
                                // a new hyperlink is made, covering the whole merged region when
                                // the anchor cell is merged. Otherwise the existing hyperlink just
                                // gets a new target address.
                                if (existingHyperlink == null || existingHyperlink.IsSealed)
                                {
                                    WorksheetMergedCellsRegion mergedCellRegion = cachedRow.GetCellAssociatedMergedCellsRegion(cell.Column);
                                    if (mergedCellRegion != null)
                                        newHyperlink = new WorksheetHyperlink(worksheetForHyperlink.GetCachedRegion(mergedCellRegion.Address), newText, null, null);
                                    else
                                        newHyperlink = new WorksheetHyperlink(cachedRow.Cells[cell.Column], newText, null, null);
                                }
                                else
                                {
                                    hyperlinkToEdit = existingHyperlink;
                                }

                                // This is recorded as a separate EditHyperlink transaction after
                                // the edit transaction, with no description and no undo ranges.
                                // Its result is not used.
                                _executeInUndo(
                                    SpreadsheetTransactionOperation.EditHyperlink,
                                    () =>
                                    {
                                        if (newHyperlink != null)
                                        {
                                            worksheetForHyperlink.Hyperlinks.Add(newHyperlink);
                                        }
                                        else if (hyperlinkToEdit != null)
                                        {
                                            hyperlinkToEdit.TargetAddress = newText;
                                        }

                                        // A formatted value is replaced by the plain string, so
                                        // the cell shows the hyperlink style instead of the typed
                                        // runs.
                                        if (cellValueRaw is FormattedStringElement || cellValueRaw is FormattedString)
                                        {
                                            cachedRow.SetCellValue(cell.Column, newText);
                                        }

                                        return SpreadsheetOperationResult.Success;
                                    },
                                    null,
                                    null);
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Handles updating a cell's value based on the edit cell and new value.
        /// </summary>
        /// <param name="row">The row containing the column where the formatting is to be updated.</param>
        /// <param name="columnIndex">The index of the column where the formatting is to be updated.</param>
        /// <param name="editCellFormat">The format of the cell being edited.</param>
        /// <param name="newValue">The new value of the cell.</param>
        /// <param name="newFormatIndex">The index of the new format of the cell(s).</param>
        internal static void UpdateCellValue(
            WorksheetRow row,
            int columnIndex,
            WorksheetCellFormatData editCellFormat,
            object newValue,
            int newFormatIndex)
        {
            // Font settings from the edit are applied to the cell's format before the value is
            // written.
            TextChangeWithOptions textChange = newValue as TextChangeWithOptions;
            if (textChange != null)
                textChange.UpdateCellFormat(row, columnIndex);

            // The format is considered only when a parser chose one.
            if (newFormatIndex != -1)
            {
                // A general-format edit cell always takes the new format. Otherwise both category
                // tables decide. For example, typing "$5" into a Number cell keeps Number, because
                // Currency may update but Number is a kept category.
                bool updateFormatString = WorksheetCellBlock.IsGeneralFormat(editCellFormat.FormatStringResolved);
                string newFormatString = row.Worksheet.Workbook.Formats[newFormatIndex];
                if (!updateFormatString)
                {
                    ExcelCellFormatCategory newFormatCategory = SpreadsheetUtilities.GetBuiltInCellFormatCategory(newFormatIndex);
                    ExcelCellFormatCategory curFormatCategory = SpreadsheetUtilities.GetBuiltInCellFormatCategory(editCellFormat.FormatStringIndexResolved);

                    if (ShouldUpdateTargetCellFormat(newFormatCategory))
                        if (!ShouldKeepTargetCellFormat(curFormatCategory) && newFormatCategory != curFormatCategory)
                            updateFormatString = true;
                }

                if (updateFormatString)
                {
                    // To set the format string we need to get the actual cell format
                    IWorksheetCellFormat cellFormat = row.GetCellFormat(columnIndex);
                    cellFormat.FormatString = newFormatString;
                }
            }

            // Text is stored as a plain string, or as a new FormattedString when the edit carries
            // a rich-text document.
            if (textChange != null)
            {
                if (textChange.FormattedTextDocument == null)
                    newValue = textChange.UnformattedText;
                else
                {
                    newValue = new FormattedString(textChange.UnformattedText);
                }
            }

            row.SetCellValue(columnIndex, newValue);

            // Run fonts are applied only after SetCellValue, because UpdateFormattedString returns
            // at once for a FormattedString that has no Owner.
            if (textChange != null && textChange.FormattedTextDocument != null)
            {
                textChange.UpdateFormattedString(newValue as FormattedString);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A formula that has already been applied (its OwningCellRow is set) is cloned, so the
        /// caller's instance can be reused across worksheets and cells. With regions, the formula
        /// is spread over them relative to the anchor; with null, only the anchor cell receives it.
        /// </summary>
        private static void ApplyFormula(Formula formula, WorksheetRegion[] regions, WorksheetRow anchorRow, short anchorColumnIndex)
        {
            Formula curFormula = formula.OwningCellRow == null ? formula : formula.Clone();

            if (regions != null)
            {
                curFormula.ApplyTo(regions, anchorRow, anchorColumnIndex);
            }
            else
            {
                curFormula.ApplyTo(anchorRow, anchorColumnIndex);
            }
        }

        /// <summary>
        /// Per-cell variant used for partly locked regions: each unlocked target cell gets the
        /// formula as seen from the anchor cell.
        /// </summary>
        private static void ApplyFormula(Formula formula, WorksheetRow targetRow, short targetColumnIndex, WorksheetRow anchorRow, short anchorColumnIndex)
        {
            Formula curFormula = formula.OwningCellRow == null ? formula : formula.Clone();
            curFormula.ApplyTo(anchorRow, anchorColumnIndex, targetRow, targetColumnIndex);
        }

        /// <summary>
        /// Checks that the currency symbol sits on the side of the first digit that
        /// CurrencyPositivePattern asks for; patterns 0 and 2 place the symbol before the number.
        /// With pattern 0, a symbol at index 0 and the first digit at index 1 match, while a symbol
        /// after the digit does not.
        /// </summary>
        private static bool DoesCurrencySymbolPlacementMatch(string inputText, string currencySymbol, int currencyPattern)
        {
            bool shouldPrefixWithSymbol = (currencyPattern == 0 || currencyPattern == 2);

            int indexOfCurrency = inputText.IndexOf(currencySymbol);
            int indexOfDigit = inputText.IndexOfAny(new Char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });

            // If there is a digit and a currency, check the placement.  If there is no digit, or no currency, it is legacy behavior that it does not matter if 
            // the placement is correct - 5 or $5 or 5 $ are all valid values, but in the wrong format sometimes.
            if (indexOfDigit >= 0 && indexOfCurrency >= 0)
            {
                if (shouldPrefixWithSymbol && indexOfCurrency > indexOfDigit)
                    return false;

                if (!shouldPrefixWithSymbol && indexOfCurrency < indexOfDigit)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the hyperlink that belongs to this cell. The row's formula hyperlink comes
        /// first; otherwise the first sheet hyperlink whose source address equals the cell is used.
        /// When the cell is merged, a hyperlink whose source lies inside the merged region also
        /// qualifies.
        /// </summary>
        private static WorksheetHyperlink GetCellSpecificHyperlink(WorksheetRow row, short colIndex)
        {
            WorksheetHyperlink hyperlink = row.GetCellFormulaHyperlink(colIndex);
            if (hyperlink == null)
            {
                Worksheet ws = row.Worksheet;
                WorksheetMergedCellsRegion containedInRegion = ws.GetCellAssociatedMergedCellsRegion(row.Index, colIndex);
                bool targetIsRange = containedInRegion != null;
                WorksheetRegionAddress targetOrEnclosingRegion = containedInRegion != null ? containedInRegion.Address : new WorksheetRegionAddress(row.Index, row.Index, colIndex, colIndex);
                foreach (WorksheetHyperlink curHyperlink in ws.Hyperlinks)
                {
                    WorksheetRegionAddress curAddress = curHyperlink.SourceRegion.Address;
                    if (targetOrEnclosingRegion == curAddress || targetIsRange && targetOrEnclosingRegion.Contains(curAddress))
                    {
                        hyperlink = curHyperlink;
                        break;
                    }
                }
            }
            return hyperlink;
        }

        /// <summary>
        /// Parses text as an array formula or as a normal formula using the workbook's reference
        /// mode and format. On failure it returns prompt info that carries the parse exception
        /// instead of throwing.
        /// </summary>
        private static object GetFormula(ISpreadsheetEditInfo info, bool createArrayFormula, string text, CultureInfo culture)
        {
            Workbook workbook = info.Workbook;

            #region Formula

            bool isArray = createArrayFormula;
            FormulaParseException parseException;

            // see if it's an arrayFormula
            if (isArray)
            {
                ArrayFormula arrayFormula;
                if (ArrayFormula.TryParse(text, workbook.CellReferenceMode, workbook.CurrentFormat, culture, out arrayFormula, out parseException))
                    return arrayFormula;
            }
            else
            {
                Formula formula;
                if (Formula.TryParse(text, workbook.CellReferenceMode, workbook.CurrentFormat, culture, out formula, out parseException))
                    return formula;
            }

            return new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.FormulaParseError, null, parseException, null, false);

            #endregion
        }

        /// <summary>
        /// Builds the TextChangeWithOptions that stores typed text, carrying across any font
        /// settings the editor applied uniformly to the text.
        /// </summary>
        private static object GetTextValue(ISpreadsheetEditorValue value, Workbook workbook, bool wasVisitedHyperlinkCell)
        {
            bool hasExplicitTextFormatting;
            IGFormattedTextDocument document = value.CreateDocument(out hasExplicitTextFormatting);

            if (document != null)
            {
                if (hasExplicitTextFormatting)
                {
                    // A previously visited hyperlink cell shows the followed-hyperlink color. Runs
                    // in that color are switched back to the plain hyperlink color, which is
                    // looked up once and only when needed.
                    if (wasVisitedHyperlinkCell)
                    {
                        Color followedHyperlinkColor = workbook.Styles.GetBuiltInStyle(BuiltInStyleType.FollowedHyperlink).StyleFormatInternal.FontColorInfoResolved.GetResolvedColor(workbook);
                        WorkbookColorInfo hyperlinkColorInfo = null;
                        document.ForEachSettings((IGFormattedTextSettings settings) =>
                            {
                                WorkbookColorInfo color = settings.Foreground;
                                if (color != null)
                                {
                                    Color resolved = color.GetResolvedColor(workbook);

                                    if (resolved == followedHyperlinkColor)
                                    {
                                        if (hyperlinkColorInfo == null)
                                            hyperlinkColorInfo = workbook.Styles.GetBuiltInStyle(BuiltInStyleType.Hyperlink).StyleFormatInternal.FontColorInfoResolved;

                                        settings.Foreground = hyperlinkColorInfo;
                                    }
                                }
                            }
                        );
                    }

                    IGFormattedTextSettings topLevelSettings = document.TextSettings;
                    IGFormattedTextSettings runSettings = document.GetUniformTextRunSettings();
                    
                    // If there is a run and it is different than the top-level settings, we can continue
                    if (runSettings != null && !runSettings.Equals(topLevelSettings))
                    {
                        IGFormattedTextSettingsFlags topProperties = topLevelSettings.PropertiesWithValues;
                        IGFormattedTextSettingsFlags textProperties = runSettings.PropertiesWithValues;

                        // Values that match the top-level settings are cleared, so only real
                        // differences reach the cell format.
                        runSettings.ClearMatchingNonNullValues(topLevelSettings);

                        // Trailing CR/LF is dropped before the text is taken, so the stored string
                        // ends at the last typed character.
                        document.RemoveTrailingCrLf();
                        string text = document.Text.ToString();

                        // When the run and the top-level settings set different properties, the
                        // document is kept for rich text. Otherwise the run settings alone go to
                        // the cell's font.
                        if (topProperties != textProperties)
                            return new TextChangeWithOptions(text, runSettings, document);
                        else
                            return new TextChangeWithOptions(text, runSettings, null);
                    }
                }
            }

            // Fallback for unformatted input: the unformatted text with a fresh settings object
            // and no document.
            return new TextChangeWithOptions(value.UnformattedText, new IGFormattedTextSettings(), null);
        }

        /// <summary>
        /// Removes every collected blocking value from its region. When lock information exists, a
        /// value on a protected sheet whose region is not fully unlocked is left in place and the
        /// locked-cell flag is raised instead.
        /// </summary>
        private void RemoveBlockingRegionsInExitEditMode(LockedEditRangeInfoForOperation lockedOperationInfo, HashSet<IRegionBlockingValue> blockingValuesToClear, ref bool hasTriedToModifyLockedCell)
        {
            foreach (IRegionBlockingValue blocking in blockingValuesToClear)
            {
                if (lockedOperationInfo != null)
                {
                    Worksheet ws = blocking.BlockedRegion.Worksheet;
                    if (ws.IsProtected)
                    {
                        LockedEditRangeInfoForWorksheet lockedRangeInfoForWs = lockedOperationInfo.GetWorksheetInfo(ws);
                        WorksheetRegionAddress address = blocking.BlockedRegion.Address;
                        if (!ExcelSheetPaneManager.IsUnlocked(ws, address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex, lockedRangeInfoForWs))
                        {
                            hasTriedToModifyLockedCell = true;
                            continue;
                        }
                    }
                }

                blocking.RemoveFromRegion();
            }
        }

        /// <summary>
        /// Returns true when the target cell's current category should survive a new format. Number
        /// and Custom are kept, and so are categories this switch does not list; for example, a
        /// Custom cell that receives a date keeps its format.
        /// </summary>
        private static bool ShouldKeepTargetCellFormat(ExcelCellFormatCategory currentTargetCellFormatCategory)
        {
            switch (currentTargetCellFormatCategory)
            {
                #region Overwrite

                case ExcelCellFormatCategory.General:
                case ExcelCellFormatCategory.Currency:
                case ExcelCellFormatCategory.Accounting:
                case ExcelCellFormatCategory.Date:
                case ExcelCellFormatCategory.Time:
                case ExcelCellFormatCategory.Percentage:
                case ExcelCellFormatCategory.Fraction:
                case ExcelCellFormatCategory.Scientific:
                case ExcelCellFormatCategory.Text:
                    return false;

                #endregion
                #region Keep

                case ExcelCellFormatCategory.Number:
                case ExcelCellFormatCategory.Custom:
                    return true;
                #endregion

                // By default, we want to keep the current target cell format if this
                // is a cell type which we don't know about.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns true when a parsed value's format category may be pushed onto target cells. Text
        /// is absent from this list even though it may be overwritten above, so a new Text category
        /// never changes other cells.
        /// </summary>
        private static bool ShouldUpdateTargetCellFormat(ExcelCellFormatCategory newFormatCategory)
        {
            switch (newFormatCategory)
            {
                #region Update

                case ExcelCellFormatCategory.General:
                case ExcelCellFormatCategory.Currency:
                case ExcelCellFormatCategory.Accounting:
                case ExcelCellFormatCategory.Date:
                case ExcelCellFormatCategory.Time:
                case ExcelCellFormatCategory.Percentage:
                case ExcelCellFormatCategory.Fraction:
                case ExcelCellFormatCategory.Scientific:
                    return true;
                #endregion
                #region Don't Update

                case ExcelCellFormatCategory.Number:
                case ExcelCellFormatCategory.Text:
                case ExcelCellFormatCategory.Custom:
                    return false;
                #endregion

                // By default, we don't want to update the target cell format if this
                // is a cell type which we don't know about.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Accepts input that contains the culture's currency symbol. Whole amounts with correct
        /// symbol placement get the no-decimal currency format; amounts that need a decimal point
        /// get the two-decimal format. Input with a misplaced symbol sets
        /// skipRemainingParseAttempts, so that it ends up stored as text.
        /// </summary>
        private static bool TryParseCurrency(string text, IFormatProvider formatProvider, out double value, out int preferredFormatIndex, out bool skipRemainingParseAttempts)
        {
            if (formatProvider == null)
                formatProvider = CultureInfo.CurrentCulture;

            skipRemainingParseAttempts = false;
            // numberInfo is dereferenced directly, so the provider must supply a NumberFormatInfo.
            NumberFormatInfo numberInfo = formatProvider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo;
            string currencySymbol = numberInfo.CurrencySymbol;
            if (text.Contains(currencySymbol))
            {
                bool placementMatches = DoesCurrencySymbolPlacementMatch(text, currencySymbol, numberInfo.CurrencyPositivePattern);

                // The first attempt leaves out AllowDecimalPoint, so only whole amounts pass here
                // and get the no-decimal format.
                if (double.TryParse(text,
                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol,
                    formatProvider,
                    out value))
                {
                    if (placementMatches)
                    {
                        preferredFormatIndex = CurrencyNoDecimalFormatIndex;
                        return true;
                    }
                    // The number is valid but the symbol is on the wrong side, so no later parse
                    // may take it.
                    skipRemainingParseAttempts = true;
                }
                else if (placementMatches)
                {
                    // The second attempt allows a decimal point, and only when the placement
                    // already matches.
                    if (double.TryParse(text,
                        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol,
                        formatProvider,
                        out value))
                    {
                        preferredFormatIndex = CurrencyTwoDecimalFormatIndex;
                        return true;
                    }
                }
                else
                {
                    skipRemainingParseAttempts = true;
                }
            }

            value = double.NaN;
            preferredFormatIndex = -1;
            return false;
        }

        /// <summary>
        /// Parses date or time text into an Excel date value. It picks short date, date-time, or
        /// one of four time formats depending on whether the text had a date part, AM/PM
        /// designators and a seconds field.
        /// </summary>
        private static bool TryParseDate(string text, Workbook workbook, IFormatProvider formatProvider, out object dateOrTimeSpan, out int preferredFormatIndex)
        {
            preferredFormatIndex = -1;

            if (text != null)
            {
                // NoCurrentDateDefault makes time-only text parse to 1/1/0001 instead of today's
                // date, and the MinValue tests below rely on that.
                DateTimeStyles styles = DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal;

                if (formatProvider == null)
                    formatProvider = CultureInfo.CurrentCulture;

                DateTime date;
                // Leading whitespace is refused even though trailing and inner whitespace are
                // allowed by the styles.
                if (!char.IsWhiteSpace(text[0]) && DateTime.TryParse(text, formatProvider, styles, out date))
                {
                    DateTimeFormatInfo info = formatProvider.GetFormat(typeof(DateTimeFormatInfo)) as DateTimeFormatInfo;

                    bool isValid = true;
                    if (date.Date == DateTime.MinValue)
                    {
                        // This was originally a .NET DateTime of 1/1/0001, so it is a time
                        dateOrTimeSpan = ExcelCalcValue.TimeOfDayToExcelDate(date.TimeOfDay, false);
                    }
                    else
                    {
                        // A null result from DateTimeToExcelDate marks the value as invalid
                        // further down.
                        dateOrTimeSpan = ExcelCalcValue.DateTimeToExcelDate(workbook, date);
                    }

                    if (dateOrTimeSpan == null)
                    {
                        isValid = false;
                    }
                    else if (info != null)
                    {
                        string dateSeperator = info.DateSeparator;
                        string timeSeparator = info.TimeSeparator;

                        // A separator that is empty or only whitespace counts as present.
                        bool hasDateSeparator = string.IsNullOrWhiteSpace(dateSeperator) || text.Contains(dateSeperator);
                        bool hasTimeSeparator = string.IsNullOrWhiteSpace(timeSeparator) || text.Contains(timeSeparator);

                        bool isMinValue = (date.Date == DateTime.MinValue);
                        if (hasTimeSeparator || hasDateSeparator)
                        {
                            string amDesignator = info.AMDesignator;
                            string pmDesignator = info.PMDesignator;

                            bool hasAorP = (!string.IsNullOrWhiteSpace(amDesignator) && text.Contains(amDesignator)) || (!string.IsNullOrWhiteSpace(pmDesignator) && text.Contains(pmDesignator));

                            // Counts the time separators; more than one means the text included
                            // seconds.
                            int timeSeperatorCount = 0;
                            int startIndex = text.IndexOf(timeSeparator, 0);
                            while (startIndex >= 0)
                            {
                                timeSeperatorCount++;
                                startIndex = startIndex >= text.Length ? -1 : text.IndexOf(timeSeparator, startIndex + 1);
                            }

                            // For example, "10:30 PM" is time only with a designator and one
                            // separator, so it gets the AM/PM time format; "10:30:15" gets the
                            // time-with-seconds format.
                            if (isMinValue)
                            {
                                if (hasAorP)
                                    preferredFormatIndex = timeSeperatorCount > 1 ? TimeWithSecondsAmPmFormatIndex : TimeAmPmFormatIndex;
                                else
                                    preferredFormatIndex = timeSeperatorCount > 1 ? TimeWithSecondsFormatIndex : TimeFormatIndex;
                            }
                            else
                            {
                                // A date with a time part or a designator gets the date-time
                                // format; a date alone, such as "3/5/2010" with "/" as separator,
                                // gets the short date format.
                                if (hasAorP || timeSeperatorCount > 0)
                                    preferredFormatIndex = DateTimeFormatIndex;
                                else
                                    preferredFormatIndex = ShortDateFormatIndex;
                            }
                        }
                        else
                        {
                            // Text that DateTime accepts but that contains neither separator is
                            // not taken as a date.
                            isValid = false;
                        }
                    }

                    if (isValid)
                        return true;
                }
            }

            dateOrTimeSpan = null;
            return false;
        }

        private static bool TryParseExponent(string text, IFormatProvider formatProvider, out double value, out int preferredFormatIndex)
        {
            // The E test uses the current culture's case rules, not formatProvider; the parse
            // itself uses the provider.
            if (text.IndexOf("E", StringComparison.CurrentCultureIgnoreCase) >= 0 )
            {
                if (formatProvider == null)
                    formatProvider = CultureInfo.CurrentCulture;

                if (double.TryParse(text,
                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                    formatProvider,
                    out value))
                {
                    preferredFormatIndex = ScientificFormatIndex;
                    return true;
                }
            }

            preferredFormatIndex = -1;
            value = double.NaN;
            return false;
        }

        /// <summary>
        /// Parses "[-] [whole ]numerator/denominator". Regex groups: 1 is the sign, 2 is the whole
        /// part together with its trailing whitespace, and 3 and 4 are the digits. A whole part
        /// followed by more than one whitespace character is refused and sets
        /// hasLargePostIntegerSpace instead of returning a value.
        /// </summary>
        private static bool TryParseFraction(string text, bool mustHaveLeadingDecimal, IFormatProvider formatProvider, out double value, out int preferredFormatIndex, out bool hasLargePostIntegerSpace)
        {
            hasLargePostIntegerSpace = false;

            if (text != null)
            {
                if (SpreadsheetEditHelper._fractionRegex == null)
                    SpreadsheetEditHelper._fractionRegex = new Regex(@"^(-)?\s*(\S+\s+)?(\d+)/(\d+)\s*$");

                Match match = SpreadsheetEditHelper._fractionRegex.Match(text);
                if (match.Success)
                {
                    // When the flag is set, a bare "a/b" with neither sign nor whole part is
                    // refused.
                    if (!mustHaveLeadingDecimal || (match.Groups[2].Length > 0 || match.Groups[1].Length > 0))
                    {
                        if (formatProvider == null)
                            formatProvider = CultureInfo.CurrentCulture;

                        // The whole part is parsed with AllowThousands and AllowTrailingWhite,
                        // because group 2 still includes the whitespace that follows it.
                        string integerWithSpace = match.Groups[2].Value ?? string.Empty;
                        int integer = 0;
                        if (string.IsNullOrEmpty(integerWithSpace) || int.TryParse(match.Groups[2].Value,
                            NumberStyles.AllowTrailingWhite | NumberStyles.AllowThousands,
                            formatProvider,
                            out integer))
                        {
                            // Groups 3 and 4 contain only digits, but a run of digits can still be
                            // longer than int allows; such input is not parsed as a fraction.
                            int numerator;
                            int denominator;
                            // The non-short-circuit & runs both TryParse calls, so that numerator
                            // and denominator are definitely assigned before they are read.
                            bool partsParsed = int.TryParse(match.Groups[3].Value, NumberStyles.Integer, formatProvider, out numerator)
                                & int.TryParse(match.Groups[4].Value, NumberStyles.Integer, formatProvider, out denominator);

                            if (partsParsed && denominator != 0)
                            {
                                // For example, "-2 3/4" gives 2 + 3/4 = 2.75, which the sign then
                                // turns into -2.75.
                                value = integer + (double)numerator / denominator;

                                if (match.Groups[1].Length > 0)
                                    value = -value;

                                // Counts the whitespace at the end of the whole-part group, that
                                // is, the gap between the whole part and the fraction.
                                int spaceCount = 0;
                                for (int i = integerWithSpace.Length - 1; i >= 0; i--)
                                {
                                    if (!char.IsWhiteSpace(integerWithSpace[i]))
                                        break;

                                    spaceCount++;
                                }

                                // "1  1/2" with two spaces is not a fraction; the flag stops every
                                // later parse in GetNewValue.
                                if (spaceCount > 1)
                                {
                                    hasLargePostIntegerSpace = true;
                                }
                                else
                                {
                                    // Denominators from 1 to 9 get the one-digit fraction format;
                                    // larger ones get the two-digit format.
                                    preferredFormatIndex = denominator < 10 ? FractionOneDigitFormatIndex : FractionTwoDigitFormatIndex;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            value = double.NaN;
            preferredFormatIndex = -1;
            return false;
        }

        /// <summary>
        /// Parses a plain number and never chooses a format, so preferredFormatIndex stays -1.
        /// </summary>
        private static bool TryParseNumber(string text, IFormatProvider formatProvider, int decimalPlaceCount, out double value, out int preferredFormatIndex)
        {
            preferredFormatIndex = -1;

            if (formatProvider == null)
                formatProvider = CultureInfo.CurrentCulture;

            // If the decimal place count is not 0, check for an integer first.  Then divide by the right base.
            if (decimalPlaceCount != 0)
                if (double.TryParse(text,
                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowThousands,
                    formatProvider,
                    out value))
                {
                    // Fixed-decimal scaling applies only to input without a decimal point. For
                    // example, "1234" with 2 places gives 12.34, while "12.5" fails this parse and
                    // is kept as 12.5 below.
                    value = value * Math.Pow(10, -decimalPlaceCount);
                    return true;
                }

            if (double.TryParse(text,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                formatProvider,
                out value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts text containing exactly one percent symbol, removes the symbol and divides by
        /// 100. Whole numbers get the no-decimal percent format; numbers with decimals get the
        /// two-decimal format.
        /// </summary>
        private static bool TryParsePercent(string text, IFormatProvider formatProvider, out double value, out int preferredFormatIndex)
        {
            if (formatProvider == null)
                formatProvider = CultureInfo.CurrentCulture;

            NumberFormatInfo numberInfo = formatProvider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo;

            string percentForThisCulture = numberInfo.PercentSymbol;
            if (!string.IsNullOrWhiteSpace(percentForThisCulture) && text.IndexOf(percentForThisCulture) >= 0)
            {
                int firstPercentIndex = text.IndexOf(percentForThisCulture);
                bool hasOneInstanceOfPercentSymbol = (firstPercentIndex == text.Length || text.IndexOf(percentForThisCulture, firstPercentIndex + 1) == -1);
                if (hasOneInstanceOfPercentSymbol)
                {
                    string percentNoSymbol = text.Replace(percentForThisCulture, "");

                    if (double.TryParse(percentNoSymbol,
                        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowThousands,
                        formatProvider,
                        out value))
                    {
                        // For example, "50%" gives 0.5, and "12.5%" fails here and gives 0.125 in
                        // the second attempt.
                        preferredFormatIndex = PercentNoDecimalFormatIndex;
                        value = value / 100;
                        return true;
                    }
                    if (double.TryParse(percentNoSymbol,
                        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                        formatProvider,
                        out value))
                    {
                        preferredFormatIndex = PercentTwoDecimalFormatIndex;
                        value = value / 100;
                        return true;
                    }
                }
            }

            preferredFormatIndex = -1;
            value = double.NaN;
            return false;
        }

        /// <summary>
        /// Parses elapsed-time text "h:m", "h:m:s" or "h:m:s.f", where the hours may be as large as
        /// 9999, into a TimeSpan with the elapsed-time format.
        /// </summary>
        private static bool TryParseTimeSpan(string text, IFormatProvider formatProvider, out TimeSpan value, out int preferredFormatIndex)
        {
            if (formatProvider == null)
                formatProvider = CultureInfo.CurrentCulture;

            DateTimeFormatInfo dateTimeInfo = formatProvider.GetFormat(typeof(DateTimeFormatInfo)) as DateTimeFormatInfo;

            if (dateTimeInfo != null)
            {
                string timeSeparator = dateTimeInfo.TimeSeparator;

                #region []:[]:[.][]

                if (text.Contains(timeSeparator))
                {
                    string[] timeSplit = text.Split(new string[] { timeSeparator }, StringSplitOptions.RemoveEmptyEntries);

                    // RemoveEmptyEntries drops empty pieces, so separators at either end or
                    // doubled separators do not count toward the two or three parts.
                    if (timeSplit != null && timeSplit.Length > 1 && timeSplit.Length <= 3)
                    {
                        double hours = 0, min = 0, sec = 0;

                        // Valid for text like
                        // []:[]
                        // []:[]:[]
                        // []:[]:[.][]
                        if (double.TryParse(timeSplit[0],
                            NumberStyles.AllowTrailingWhite,
                            formatProvider,
                            out hours) && hours >= 0 && hours <= 9999)
                        {
                            #region Hours

                            // A fractional minute is allowed only when there is no seconds part.
                            NumberStyles style = timeSplit.Length == 2
                                ? NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint
                                : NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;

                            #endregion Hours

                            if (double.TryParse(timeSplit[1],
                                style,
                                formatProvider,
                                out min) && min >= 0 && min < 60)
                            {
                                #region Mins And Maybe Seconds

                                if (timeSplit.Length == 2 || double.TryParse(timeSplit[2],
                                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint,
                                    formatProvider,
                                    out sec) && sec >= 0 && sec < 60)
                                {
                                    preferredFormatIndex = ElapsedTimeFormatIndex;

                                    // For example, "25:30:36" gives 25 + 30/60 + 36/3600 = 25.51
                                    // hours.
                                    value = TimeSpan.FromHours(hours + (min / 60) + (sec / 3600));
                                    return true;
                                }

                                #endregion Mins And Maybe Seconds
                            }
                        }
                    }
                }

                #endregion []:[]:[.][]
            }

            preferredFormatIndex = -1;
            value = TimeSpan.MinValue;
            return false;
        }

        /// <summary>
        /// Update the value of the anchor cell. It will be the reference for all other updated cells.
        /// </summary>
        /// <param name="cell">The anchor cell.</param>
        /// <param name="ws">Contains the anchor cell.</param>
        /// <param name="editCellFormat">The editor value's cell format.</param>
        /// <param name="newValue">New value to put in the anchor cell.</param>
        /// <param name="newFormatIndex">The index of the preferred format for the new value, or -1.</param>
        internal static void UpdateActiveCellImpl(SpreadsheetCell cell, Worksheet ws, WorksheetCellFormatData editCellFormat, object newValue, int newFormatIndex)
        {
            WorksheetRow row = ws.Rows[cell.Row];
            UpdateCellValue(row, cell.Column, editCellFormat, newValue, newFormatIndex);
        }

        /// <summary>
        /// Wraps every cell-edit transaction in UpdateCells, using the operation kind EditCell and
        /// the truncated text as its description.
        /// </summary>
        private SpreadsheetOperationResult UpdateCellsImpl(SpreadsheetCellRange[] targetRangesForUndoInfo, string unformattedText, Func<SpreadsheetOperationResult> action)
        {
            // Only the unformatted text is used for the undo description.
            const int editCellUndoDescriptionMaxLength = 30;
            // The description keeps at most 30 characters; a 45-character entry is cut to its
            // first 30.
            string unformattedTextUndoDescription = unformattedText == null || unformattedText.Length < editCellUndoDescriptionMaxLength ? unformattedText : unformattedText.Substring(0, editCellUndoDescriptionMaxLength);

            return _executeInUndo(SpreadsheetTransactionOperation.EditCell, action, unformattedTextUndoDescription, targetRangesForUndoInfo);
        }

        /// <summary>
        /// Collects the values that block the regions into blockingValuesToClear. A blocked region
        /// makes VerifyBlockedRegions throw, and the exception is shown through the prompt. A false
        /// answer gives Cancelled; otherwise the result is Error.
        /// </summary>
        private SpreadsheetOperationResult VerifyBlockedRegionInExitEditMode(WorksheetRegion[] regions, bool canCancel, HashSet<IRegionBlockingValue> blockingValuesToClear)
        {
            try
            {
                // This method throws an exception when a region is blocked.
                Utilities.VerifyBlockedRegions(regions, blockingValuesToClear);
            }
            catch (Exception ex)
            {
                SpreadsheetUserPromptInfo info = new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.EditError, null, ex, null, true);

                if (!_promptCallback(info))
                {
                    return SpreadsheetOperationResult.Cancelled;
                }

                return SpreadsheetOperationResult.Error;
            }

            return SpreadsheetOperationResult.Success;
        }

        /// <summary>
        /// Applies only when more than one tab is selected. If a target range touches a table on
        /// any selected tab, the user is prompted and the edit stops without writing.
        /// </summary>
        private SpreadsheetOperationResult VerifyTargetRangesInExitEditMode(SpreadsheetCellRange[] ranges)
        {
            // check for tables if the selection contains more than one tab.
            if (_sheetManager.TabManager.SelectedTabs.Count > 1)
            {
                WorksheetRegionAddress[] rangeAddresses = new WorksheetRegionAddress[ranges.Length];
                for (int i = 0; i < rangeAddresses.Length; i++)
                    rangeAddresses[i] = SpreadsheetUtilities.ToWorksheetRegionAddress(ranges[i]);

                foreach (var tabInfo in _sheetManager.TabManager.SelectedTabs)
                {
                    if (ExcelSheetPaneManager.IntersectsTable(tabInfo.Worksheet, rangeAddresses))
                    {
                        SpreadsheetUserPromptInfo info = new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.TableChangeWithMultipleSelectedSheets, null, null, null, false);

                        if (_promptCallback(info))
                            return SpreadsheetOperationResult.Cancelled;

                        return SpreadsheetOperationResult.Error;
                    }
                }
            }
            return SpreadsheetOperationResult.Success;
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Carries text into the cell write: the plain text, the font settings to apply to the cell
        /// format, and an optional rich-text document whose runs become fonts of a FormattedString.
        /// </summary>
        private class TextChangeWithOptions
        {
            private Dictionary<FontFamily, string> _familyNames;

            internal readonly IGFormattedTextSettings CellFormatSettingsToChange;
            internal readonly IGFormattedTextDocument FormattedTextDocument;
            internal readonly string UnformattedText;

            internal TextChangeWithOptions(string unformattedText, IGFormattedTextSettings cellFormatSettingsToChange, IGFormattedTextDocument formattedTextDocument)
            {
                this.FormattedTextDocument = formattedTextDocument;
                this.CellFormatSettingsToChange = cellFormatSettingsToChange;
                this.UnformattedText = unformattedText;
            }

            /// <summary>
            /// Copies into the font only the settings that have values; unset settings leave the
            /// font's existing values alone.
            /// </summary>
            private void ApplySettings(IWorkbookFont font, IGFormattedTextSettings settings)
            {
                if (settings.Font != null)
                    font.Name = this.GetName(settings.Font);

                if (settings.Foreground != (WorkbookColorInfo)null)
                    font.ColorInfo = settings.Foreground;

                if (settings.Height != null)
                {
                    // For example, a height of 10 becomes 150. For subscript or superscript it
                    // becomes 150 / 0.66 ≈ 227.27, which is truncated to 227.
                    double heightInPts = settings.Height.Value * 15;

                    // Apply the height adjustment for superscript and subscripts
                    if (settings.SuperSubScript == FontSuperscriptSubscriptStyle.Subscript ||
                        settings.SuperSubScript == FontSuperscriptSubscriptStyle.Superscript)
                    {
                        heightInPts /= 0.66;
                    }

                    font.Height = (int)heightInPts;
                }

                if (settings.StrikeThrough != null)
                    font.Strikeout = settings.StrikeThrough.GetValueOrDefault()
                        ? ExcelDefaultableBoolean.True
                        : ExcelDefaultableBoolean.False;

                if (settings.UnderlineStyle != null)
                    font.UnderlineStyle = settings.UnderlineStyle.Value;

                if (settings.Bold != null)
                    font.Bold = !settings.Bold.GetValueOrDefault()
                        ? ExcelDefaultableBoolean.False
                        : ExcelDefaultableBoolean.True;

                if (settings.Italic != null)
                    font.Italic = !settings.Italic.GetValueOrDefault() // Not Italic
                        ? ExcelDefaultableBoolean.False
                        : ExcelDefaultableBoolean.True;

                if (settings.SuperSubScript != null)
                    font.SuperscriptSubscriptStyle = settings.SuperSubScript.Value;
            }

            /// <summary>
            /// Caches font names by family, so that repeated runs with the same family resolve the
            /// name only once.
            /// </summary>
            private String GetName(FontFamily family)
            {
                if (this._familyNames == null)
                    this._familyNames = new Dictionary<FontFamily, string>();

                String name;
                if (!this._familyNames.TryGetValue(family, out name))
                    this._familyNames[family] = name = SpreadsheetUtilities.GetFontName(family);

                return name;
            }

            /// <summary>
            /// Applies the settings to the cell format's font only when they contain non-default
            /// values.
            /// </summary>
            internal void UpdateCellFormat(WorksheetRow row, int columnIndex)
            {
                if (this.CellFormatSettingsToChange.HasNonDefaultSettings())
                {
                    var cellFormat = row.GetCellFormat(columnIndex);
                    var font = cellFormat.Font;
                    var settings = this.CellFormatSettingsToChange;

                    this.ApplySettings(font, settings);
                }
            }

            internal void UpdateFormattedString(FormattedString formattedString)
            {
                this.UpdateFormattedString(formattedString, this.FormattedTextDocument.Children);
            }

            /// <summary>
            /// Walks the document tree. Runs with length apply their settings to the matching
            /// character range, and spans are walked recursively.
            /// </summary>
            private void UpdateFormattedString(FormattedString formattedString, IEnumerable<IGFormattedTextElement> children)
            {
                if (formattedString.Owner == null)
                    return;

                foreach (IGFormattedTextElement element in children)
                {
                    IGFormattedTextRun run = element as IGFormattedTextRun;

                    if (run != null)
                    {
                        if (run.Length > 0)
                            this.ApplySettings(formattedString.GetFont(run.Start, run.Length), run.TextSettings);
                    }
                    else
                    {
                        IGFormattedTextSpan span = element as IGFormattedTextSpan;
                        if (span != null)
                        {
                            this.UpdateFormattedString(formattedString, span.Children);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
