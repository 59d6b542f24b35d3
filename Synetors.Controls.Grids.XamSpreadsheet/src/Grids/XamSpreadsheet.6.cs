/*
 * Connects workbook change notifications and user actions to this spreadsheet control's deferred
 * state refresh, clipboard paste, command routing and selection handling. Workbook changes and
 * actions rarely refresh the UI directly. They set bits in _flags through QueueInvalidation, which
 * then starts one shared asynchronous verification pass. The static command registration maps WPF
 * routed commands to SpreadsheetCommandType values, and the class-level handlers send each command
 * to ExecuteCommand and CanExecuteCommand on the target instance. Selection snapshots built from
 * references first switch the selected worksheet, then reset the active selection, then scroll the
 * last range into view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;
using Synetors.Undo;


namespace Synetors.Controls.Grids
{
    public partial class XamSpreadsheet
        : Control, ICommandTarget
    {
        #region Event Handlers

        /// <summary>
        /// Runs once for each workbook change. It forwards the change to the pane manager and tab
        /// manager, and turns each kind of dirtiness into a queued flag. Every check reads the flag
        /// first, so the IsXxxDirtiedBy predicate is skipped once that refresh is already queued. A
        /// second change of the same kind therefore costs only one bit test.
        /// </summary>
        void OnWorkbookChange<TContext, TValue>(ref TContext context, ChangeInfo<TContext, TValue> changeInfo)
            where TContext : IChangeInfoContext
        {
            // Reads the field into a local once, so the null test and the NotifySheetChange call
            // below use the same manager.
            ExcelSheetPaneManager sheetManager = _sheetManager; 
            Worksheet sheetChanged = changeInfo.GetWorksheet(context);

            if (sheetManager != null)
            {
                // A null worksheet means the change is not tied to one sheet. It still reaches the
                // manager, along with changes to the sheet the manager currently shows. Changes to
                // other sheets skip the pane manager but still reach the tab manager and the
                // checks below.
                if (sheetManager.Worksheet == sheetChanged || sheetChanged == null)
                {
                    sheetManager.NotifySheetChange(ref context, changeInfo);

                    if (!GetFlag(InternalFlags.ActiveCellValue) && IsActiveCellValueDirtiedBy(changeInfo))
                        QueueInvalidation(InternalFlags.ActiveCellValue);
                }
            }

            if (_tabManager != null)
                _tabManager.NotifyChange(changeInfo);

            if (!_activeSelectionCellFormat.IsDirty && IsActiveSelectionCellFormatDirtiedBy(changeInfo))
                DirtyActiveSelectionCellFormat(); 

            // The named-reference check is skipped only when the cache is already null and the
            // name box verification flag is already set, because the result would change nothing.
            // If either one is still live, a matching change drops the cache and queues the
            // verification.
            if (_sortedSimpleNamedReferences != null || !GetFlag(InternalFlags.NeedsNameBoxValueVerification))
            {
                if (IsSimpleNamedReferenceDirtiedBy(changeInfo))
                {
                    _sortedSimpleNamedReferences = null; 
                    QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification); 
                }
            }

            if (!GetFlag(InternalFlags.NotifyCanExecuteChanged) && IsNotifyCanExecuteDirtiedBy(changeInfo))
                QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);

            if (!GetFlag(InternalFlags.NeedsFormulaBarValueVerification) && IsFormulaValueDirtiedBy(changeInfo))
                QueueInvalidation(InternalFlags.NeedsFormulaBarValueVerification);

            if (!GetFlag(InternalFlags.NeedsWorkbookDirtiedNotification) && IsWorkbookDirtiedBy(changeInfo))
                QueueInvalidation(InternalFlags.NeedsWorkbookDirtiedNotification);

            // The measure invalidation happens only on the first change after the flag is cleared.
            // A burst of changes therefore causes a single InvalidateMeasure call until the
            // pending notification is handled.
            if (!GetFlag(InternalFlags.HasPendingChangeNotification))
            {
                SetFlag(InternalFlags.HasPendingChangeNotification, true);
                this.InvalidateMeasure();
            }

            switch (changeInfo.ChangeType)
            {
                case ExcelChangeAction.FormatInitialized:

                    // Clear the format undo stack after the default worksheet format is initialized.
                    if (changeInfo.Name == "CurrentFormat")
                    {
                        // Synchronization is suspended while the pane manager reacts to the new
                        // current format. The finally block resumes it with true even if
                        // OnCurrentFormatChanged throws. The undo history is cleared only after
                        // synchronization is resumed.
                        SuspendSynchronization(); 
                        try
                        {
                            if (_sheetManager != null)
                                _sheetManager.OnCurrentFormatChanged();
                        }
                        finally
                        {
                            ResumeSynchronization(true);
                        }

                        ClearUndoHistory(_cachedUndoManager, Workbook);
                    }
                    break;

                case ExcelChangeAction.WorksheetReplaced:

                    // Both flags are passed as one mask. QueueInvalidation sets both bits and
                    // queues a verification if at least one of them was clear.
                    QueueInvalidation(InternalFlags.NeedsShowHeadersInitialization | InternalFlags.NeedsShowGridlinesInitialization); 
                    break; 

                case ExcelChangeAction.WorksheetPropertyChanged:

                    // Clear the sheet's undo history if it's locked
                    if (changeInfo.Name == "IsProtected")
                    {
                        // The sheet is read again from the context here. Undo history is cleared
                        // only when IsProtected changed and the sheet is now protected.
                        // Unprotecting a sheet keeps its history.
                        Worksheet worksheet = changeInfo.GetWorksheet(context);
                        if (worksheet != null && worksheet.IsProtected)
                            ClearUndoHistory(worksheet);
                    }
                    break;
            }
        }

        #endregion  // Event Handlers

        #region Methods

        #region Paste

        /// <summary>
        /// Pastes clipboard data into the workbook through a WorkbookDataObjectManager. Handlers
        /// are attached before PerformPaste is called, so errors and the pasting hook are both seen
        /// during that call. Both a failed paste and a successful paste end by reloading the pane
        /// selection from the worksheet.
        /// </summary>
        private void Paste()
        {
            WorkbookDataObjectManager dataObjectManager = new WorkbookDataObjectManager(this.Workbook);
            // On failure, the pane selection is first rebuilt from the worksheet. Then the
            // exception is turned into a user prompt. Known load errors map to specific triggers.
            // Any other exception, including a load error value not listed in the switch, falls
            // back to PasteError with a general message that includes the exception text.
            dataObjectManager.Error += (o, e) => 
            {
                if (this._sheetManager != null)
                {
                    this._sheetManager.InitializePaneSelectionFromWorksheet();
                }

                WorkbookSerializationLoadException workbookSerializationLoadException
                    = e.Exception as WorkbookSerializationLoadException;

                // Stays null unless one of the cases below sets it. HasValue then picks between a
                // specific prompt and the general one.
                SpreadsheetUserPromptTrigger? errorTrigger;
                errorTrigger = null;

                if (workbookSerializationLoadException != null)
                {
                    switch (workbookSerializationLoadException.Error)
                    {
                        case WorkbookSerializationLoadError.CellRangeMismatch:
                            {
                                errorTrigger = SpreadsheetUserPromptTrigger.PasteCellRangeSize;
                                break;
                            }
                        case WorkbookSerializationLoadError.MultipleSourceAndTargetRanges:
                            {
                                errorTrigger
                                    = SpreadsheetUserPromptTrigger
                                        .PasteMultipleSourceAndTargetRanges;
                                break;
                            }
                        case WorkbookSerializationLoadError.WorksheetCountMismatch:
                            {
                                errorTrigger = SpreadsheetUserPromptTrigger.PasteInvalidSheetCount;
                                break;
                            }
                        case WorkbookSerializationLoadError.MissingSelectionInfo:
                            {
                                errorTrigger = SpreadsheetUserPromptTrigger.PasteInvalidSourceRanges;
                                break;
                            }
                        case WorkbookSerializationLoadError.IntersectsMergedCell:
                            {
                                errorTrigger
                                    = SpreadsheetUserPromptTrigger.PasteIntersectsMergedCells;
                                break;
                            }
                        case WorkbookSerializationLoadError.MultipleTargetRanges:
                            {
                                errorTrigger
                                    = SpreadsheetUserPromptTrigger
                                        .InvalidCommandForMultipleSelections;
                                break;
                            }
                    }
                }
                else if (e.Exception is InvalidMultipleRangeSelection)
                {
                    errorTrigger = SpreadsheetUserPromptTrigger.PasteInvalidSourceRanges;
                }

                SpreadsheetUserPromptInfo promptInfo
                    = errorTrigger.HasValue
                        ? new SpreadsheetUserPromptInfo(
                            errorTrigger.Value ,
                            null ,
                            e.Exception,
                            null ,
                            false)
                        : new SpreadsheetUserPromptInfo(
                            SpreadsheetUserPromptTrigger.PasteError ,
                            SpreadsheetUtilities.GetResourceString(
                                "PasteError_General_Message" ,
                                new object[]
                                {
                                    e.Exception.Message
                                }) ,
                            e.Exception ,
                            null ,
                            false);

                this.OnUserPrompt(promptInfo);
            };
            // Forwards the manager's pasting hook as a WPF DataObject.Pasting routed event raised
            // on this control. Handlers may replace the data object or the format to apply, and
            // both are copied back. CancelCommand on the routed args cancels the paste.
            dataObjectManager.Pasting += (o, e) => 
            {
                DataObjectPastingEventArgs pastingEventArgs
                    = new DataObjectPastingEventArgs(
                        e.DataObject,
                        e.IsDragDrop,
                        e.FormatToApply);

                this.RaiseEvent(pastingEventArgs);
                e.DataObject = pastingEventArgs.DataObject;
                e.FormatToApply = pastingEventArgs.FormatToApply;

                if (pastingEventArgs.CommandCancelled)
                {
                    e.Cancel = true;
                }
            };
            // Every load category is requested. Blank source cells overwrite target cells because
            // SkipBlanks is false. Fixed-decimal entry follows this control's current settings.
            // ValidatePasteTarget is passed as the callback that checks the target.
            WorkbookSerializationLoadOptions workbookSerializationLoadOptions
                = new WorkbookSerializationLoadOptions()
                    {
                        CategoriesToLoad = WorkbookSerializationLoadCategories.AllGroup ,
                        FixedDecimalPlaceCount = this.FixedDecimalPlaceCount ,
                        IsFixedDecimalEnabled = this.IsFixedDecimalEnabled ,
                        SkipBlanks = false ,
                        ValidateTargetAction = ValidatePasteTarget
                    };

            // PerformPaste returning true alone is not enough. The selection is reloaded only when
            // a pane manager also exists.
            if (dataObjectManager.PerformPaste(workbookSerializationLoadOptions)
                && this._sheetManager != null)
            {
                this._sheetManager.InitializePaneSelectionFromWorksheet();
            }
        }

        #endregion  // Paste

        #region ProcessPendingActiveCellValueChange

        /// <summary>
        /// Refreshes the non-editing value of the active cell after the ActiveCellValue flag is
        /// set. With synchronous true, the update runs now. Otherwise it is deferred through a
        /// TimedOperation that later calls this method with true. If the flag is clear, nothing
        /// happens in either mode.
        /// </summary>
        void ProcessPendingActiveCellValueChange(bool synchronous)
        {
            // Scope to process pending value change.
            if (GetFlag(InternalFlags.ActiveCellValue))
            {
                if (synchronous)
                {
                    // Cancel the outstanding async value change. 
                    // Force a value update.
                    CancelPendingActiveCellValueChange();
                    // The flag is cleared before the value is initialized, so anything that
                    // re-enters during InitializeNotInEditCellValue does not reprocess it.
                    SetFlag(InternalFlags.ActiveCellValue, false);
                    // IsInitializingCellEditor is forced on for the duration of the call. Its
                    // earlier value is restored in finally, so nested or failing initializations
                    // leave it as it was.
                    bool save = GetFlag(InternalFlags.IsInitializingCellEditor);
                    SetFlag(InternalFlags.IsInitializingCellEditor, true);
                    try { _editHelper.InitializeNotInEditCellValue(); }
                    finally { SetFlag(InternalFlags.IsInitializingCellEditor, save); } 
                }
                else
                {
                    // Have we already queued up a async value change?
                    if (_asyncPendingActiveCellValueChange == null || _asyncPendingActiveCellValueChange.Item2 != this.ActiveCell)
                    {
                        // Cancel the outstanding async value change.  
                        // (The active cell has changed.)
                        // Create a new one. 
                        CancelPendingActiveCellValueChange();
                        // Item1 is the timer that fires after
                        // AsyncPendingActiveCellValueChangeDelay. Item2 records the active cell it
                        // was created for. Suppose the active cell moves from A1 to B2 before the
                        // timer fires. Item2 no longer matches, so the old timer is cancelled and
                        // a new one is made for B2. Repeated calls for the same cell reuse the
                        // pending timer.
                        _asyncPendingActiveCellValueChange = Tuple.Create(
                        new TimedOperation(() =>
                        {
                            ProcessPendingActiveCellValueChange(true);
                        }, AsyncPendingActiveCellValueChangeDelay),
                        this.ActiveCell);
                    }
                }
            }
        }

        #endregion  // ProcessPendingActiveCellValueChange

        #region QueueAsyncVerification

        /// <summary>
        /// Every deferred refresh goes through this single entry point. One shared deferred
        /// operation does the work, so several requests made close together are handled by one
        /// verification pass.
        /// </summary>
        internal void QueueAsyncVerification()
        {
            // Do not allow re-entrant verifications. 
            if (!GetFlag(InternalFlags.IsVerifyingState))
            {
                // Queue up a new verification (may be at a later time if one is already pending.) 
                _deferredValidationOperation.StartAsyncOperation();
            }
        }

        #endregion  // QueueAsyncVerification

        #region QueueInvalidation

        /// <summary>
        /// Sets a refresh bit and asks for verification only when the bits were not all set
        /// already. Example with a two-bit mask where one bit is set: (_flags &amp; flag) equals
        /// only that bit, which differs from flag. Both bits are then set and a verification is
        /// queued. A second call with the same mask does nothing.
        /// </summary>
        private void QueueInvalidation(InternalFlags flag)
        {
            // Only queue a verification when the flag is not already set.
            if ((_flags & flag) != flag)
            {
                SetFlag(flag, true);
                // If a verification is already running, QueueAsyncVerification queues nothing. The
                // bit set just above stays set regardless.
                QueueAsyncVerification();
            }
        }

        #endregion  // QueueInvalidation

        #region RaiseContextMenuOpening

        /// <summary>
        /// Reads the handler into a local once, so the null test and the call use the same
        /// reference. With no handler attached, the arguments are left unchanged.
        /// </summary>
        void RaiseContextMenuOpening(SpreadsheetContextMenuOpeningEventArgs e)
        {
            var handler = lf;
            if (handler != null)
                handler.Invoke(this, e);
        }

        #endregion  // RaiseContextMenuOpening

        #region RegisterCommandBindings

        /// <summary>
        /// Static one-time setup for all XamSpreadsheet instances. Each routed command gets a
        /// class-level command binding and a class-level input binding for each of its gestures.
        /// Each call adds new class bindings, so running this again would register every binding a
        /// second time.
        /// </summary>
        private static void RegisterCommandBindings()
        {
            // Adds one routed command. It records the map entry, adds the class Executed and
            // CanExecute handlers, and binds its gestures. Different routed commands may share a
            // SpreadsheetCommandType, for example MoveUp and MoveFocusUp both map to CellAbove.
            // Registering the same command again overwrites its map entry but adds another class
            // binding.
            Action<RoutedCommand, SpreadsheetCommandType> registerCommand = (RoutedCommand cmd, SpreadsheetCommandType id) =>
            {
                // Update dictionary which maps routed commands to spreadsheet command types.
                _routedCommandMap[cmd] = id;

                // Add the class command CommandManager.RegisterClassCommandBinding class instead of 
                // CommandManager.RegisterCommandBinding on the UIElement.  This allows us to handle the
                // command before user code added when the attached to the Executed event.  
                CommandManager.RegisterClassCommandBinding(typeof(XamSpreadsheet), new CommandBinding(
                    cmd,
                    (o, e) =>
                    {
                        XamSpreadsheet sheet = (XamSpreadsheet)o;
                        // The command parameter is passed through as is. OriginalSource is passed
                        // only when it is a FrameworkElement, otherwise null. The event is marked
                        // handled so nothing further up the tree runs it.
                        sheet.ExecuteCommand(id, e.Parameter, e.OriginalSource as FrameworkElement);
                        e.Handled = true; 
                    },
                    (o, e) =>
                    {
                        // Command arguments may be instances of TextBox for command scenarios
                        // like redo, undo, and clipboard operations that originate in Help and Title editors.  

                        // The TextBoxes use default right-click behavior to provide redo, undo, and ClipboardCommand
                        // execution.  

                        // Failure to test for the TextBox causes the CanExecute routine in this event handler 
                        // to execute, but more importantly causes e.Handled and e.CanExecute to be true,
                        // thus disabling the TextBox default right click-behavior for these editors.
                        if (!(e.OriginalSource is TextBox))
                        {
                            // The true argument is passed to CanExecuteCommand on every CanExecute
                            // query from WPF routing.
                            XamSpreadsheet sheet = (XamSpreadsheet)o;
                            e.CanExecute = sheet.CanExecuteCommand(id, e.Parameter, true);

                            if (!e.CanExecute)
                            {
                                // When the spreadsheet cannot run the command, routing continues
                                // and Handled stays false. An ancestor element can then still
                                // enable and handle the same routed command.
                                e.ContinueRouting = true;
                                return;
                            }
                            else
                                e.Handled = true;
                        }
                    }));

                        // Add the command input bindings.
                        foreach (InputGesture gesture in cmd.InputGestures)
                        {
                            // Each gesture is bound to ApplicationCommands.NotACommand at class
                            // level. WPF ignores that command without handling the key, so the
                            // gesture does not run the command directly; the key reaches OnKeyDown,
                            // whose key table picks the command for the current state.
                            CommandManager.RegisterClassInputBinding(typeof(XamSpreadsheet),
                                new InputBinding(ApplicationCommands.NotACommand, gesture));
                        }
            };

            // Map RoutedCommands exported by SheetEditHelper using the standard command handlers.
            var editCommandMap = XamSpreadsheet.SheetEditHelper.CreateEditCommandMap();
            // Edit commands are registered first. A standard command registered below that also
            // appears in this map replaces its _routedCommandMap entry.
            foreach (var kvp in editCommandMap)
                registerCommand(kvp.Value, kvp.Key);

            // Map standard RoutedCommands to SpreadsheetCommands
            registerCommand(ApplicationCommands.Delete, SpreadsheetCommandType.ClearContents);
            registerCommand(ApplicationCommands.SelectAll, SpreadsheetCommandType.SelectAllCells);

            registerCommand(ComponentCommands.ExtendSelectionDown, SpreadsheetCommandType.SelectCellBelow);
            registerCommand(ComponentCommands.ExtendSelectionLeft, SpreadsheetCommandType.SelectCellLeft);
            registerCommand(ComponentCommands.ExtendSelectionRight, SpreadsheetCommandType.SelectCellRight);
            registerCommand(ComponentCommands.ExtendSelectionUp, SpreadsheetCommandType.SelectCellAbove);

            registerCommand(ComponentCommands.MoveFocusBack, SpreadsheetCommandType.CellInSelectionLeft);
            registerCommand(ComponentCommands.MoveFocusDown, SpreadsheetCommandType.CellBelow);
            registerCommand(ComponentCommands.MoveFocusForward, SpreadsheetCommandType.CellInSelectionRight);
            registerCommand(ComponentCommands.MoveFocusPageDown, SpreadsheetCommandType.CellPageBelow);
            registerCommand(ComponentCommands.MoveFocusPageUp, SpreadsheetCommandType.CellPageAbove);
            registerCommand(ComponentCommands.MoveFocusUp, SpreadsheetCommandType.CellAbove);

            registerCommand(ComponentCommands.MoveDown, SpreadsheetCommandType.CellBelow);
            registerCommand(ComponentCommands.MoveLeft, SpreadsheetCommandType.CellLeft);
            registerCommand(ComponentCommands.MoveRight, SpreadsheetCommandType.CellRight);
            registerCommand(ComponentCommands.MoveToEnd, SpreadsheetCommandType.LastUsedCell);
            registerCommand(ComponentCommands.MoveToHome, SpreadsheetCommandType.FirstCellInWorksheet);
            registerCommand(ComponentCommands.MoveToPageDown, SpreadsheetCommandType.CellPageBelow);
            registerCommand(ComponentCommands.MoveToPageUp, SpreadsheetCommandType.CellPageAbove);
            registerCommand(ComponentCommands.MoveUp, SpreadsheetCommandType.CellAbove);

            // ScrollByLine has no direction of its own, and it is mapped to scrolling down.
            registerCommand(ComponentCommands.ScrollByLine, SpreadsheetCommandType.ScrollDown);
            registerCommand(ComponentCommands.ScrollPageDown, SpreadsheetCommandType.ScrollPageBelow);
            registerCommand(ComponentCommands.ScrollPageLeft, SpreadsheetCommandType.ScrollPageLeft);
            registerCommand(ComponentCommands.ScrollPageRight, SpreadsheetCommandType.ScrollPageRight);
            registerCommand(ComponentCommands.ScrollPageUp, SpreadsheetCommandType.ScrollPageAbove);

            registerCommand(ComponentCommands.SelectToEnd, SpreadsheetCommandType.SelectLastUsedCell);
            registerCommand(ComponentCommands.SelectToHome, SpreadsheetCommandType.SelectFirstCellInWorksheet);
            registerCommand(ComponentCommands.SelectToPageDown, SpreadsheetCommandType.SelectCellPageBelow);
            registerCommand(ComponentCommands.SelectToPageUp, SpreadsheetCommandType.SelectCellPageAbove);

            registerCommand(NavigationCommands.IncreaseZoom, SpreadsheetCommandType.ZoomIn);
            registerCommand(NavigationCommands.DecreaseZoom, SpreadsheetCommandType.ZoomOut);

            // TabBackward and TabForward move inside the selection like MoveFocusBack and
            // MoveFocusForward. Backspace enters edit mode with the value cleared.
            registerCommand(EditingCommands.Backspace, SpreadsheetCommandType.EnterEditModeAndClearValue);
            registerCommand(EditingCommands.TabBackward, SpreadsheetCommandType.CellInSelectionLeft);
            registerCommand(EditingCommands.TabForward, SpreadsheetCommandType.CellInSelectionRight);
        }

        #endregion  // RegisterCommandBindings

        #region RenameWorksheet

        /// <summary>
        /// Starts in-place renaming of the active worksheet's tab. It first leaves cell edit mode,
        /// passing true.
        /// </summary>
        private void RenameWorksheet()
        {
            if (!TryExitEditMode(true))
                return;

            // Tabs are matched by reference to ActiveWorksheet. A tab whose Element is null is
            // skipped, just like a missing tab.
            SpreadsheetTabInfo tab
                = _tabManager.Tabs.FirstOrDefault(t => t.Worksheet == this.ActiveWorksheet);

            // FirstOrDefault returns null when no tab matches the active worksheet, and nothing
            // is renamed then. The method also returns without renaming when
            // the current cell edit cannot be committed.
            if (tab != null && tab.Element != null)
                tab.Element.EnterEditMode();
        }

        #endregion  // RenameWorksheet

        #region SetCellFormatting

        /// <summary>
        /// Applies one format property to every range of the active pane's selection as a single
        /// undoable operation. The setter writes newValue onto each WorksheetCellFormatProxy.
        /// Without a pane manager or active pane, nothing changes and no notification is queued.
        /// </summary>
        private void SetCellFormatting<T>(T newValue, Action<WorksheetCellFormatProxy, T> setter, SpreadsheetTransactionOperation operation, CellFormatValue property)
        {
            if (_sheetManager != null && _sheetManager.ActivePane != null)
            {
                // Get a snapshot of the current selection.
                SpreadsheetSelection selection = _sheetManager.ActivePane.Selection;

                // The selection is read before the action runs. The lambda uses that captured
                // selection even if the action itself changes the active pane's selection.
                ExecuteActionWithUndo(operation, () =>
                {
                    // Update the cell format.
                    _sheetManager.SetCellFormatting(newValue, setter, selection.CellRanges, property, false);
                }, null, false, null, true);

                // Consumers see the format change only when the queued verification runs, not
                // right away.
                QueueInvalidation(InternalFlags.NeedsFormatChangeNotification);
            }
        }

        #endregion  // SetCellFormatting

        #region SetFlag

        /// <summary>
        /// Sets or clears all bits of the given mask together. Example: with _flags holding bits 1
        /// and 4, clearing mask 5 leaves neither, and setting mask 2 adds bit 2.
        /// </summary>
        private void SetFlag(InternalFlags flag, bool set)
        {
            if (set)
                _flags |= flag;
            else
                _flags &= ~flag;
        }

        #endregion  // SetFlag

        #region SetSelectionImpl

        /// <summary>
        /// Restores a saved selection. It returns without any change if the snapshot is null, its
        /// worksheet is null, or that worksheet belongs to a different workbook than this control.
        /// Otherwise it may switch the selected worksheet and then resets the ranges, the active
        /// cell and the active range index.
        /// </summary>
        private void SetSelectionImpl(SelectionSnapshot selectionSnapshot, bool extendSelectionForMergedCells)
        {
            // Guard. 
            if (selectionSnapshot == null)
                return;

            // Guard.
            var worksheet = selectionSnapshot.Worksheet;
            if (worksheet == null)
                return;

            var workbook = Workbook;
            if (workbook == null || workbook != worksheet.Workbook)
                return;

            bool worksheetChanged = false;

            // Set the selected worksheet in the workbook.
            if (worksheet != null && worksheet != ActiveWorksheet)
            {
                // Changing SelectedWorksheet alone does not update this control. VerifyStateImpl
                // runs right away, so ActiveSelection and the pane manager are read afterwards,
                // not before the switch.
                workbook.WindowOptions.SelectedWorksheet = worksheet;
                worksheetChanged = true;
                VerifyStateImpl();
            }

            var selection = ActiveSelection;
            if (selection != null)
            {
                // extendSelectionForMergedCells is passed through unchanged to ResetSelection.
                selection.ResetSelection(selectionSnapshot.CellRanges, selectionSnapshot.ActiveCell,
                    selectionSnapshot.ActiveCellRangeIndex, extendSelectionForMergedCells);

                // Make sure the selected worksheet is currently displayed.
                if (_sheetManager != null && _sheetManager.Worksheet == worksheet)
                {
                    if (worksheetChanged && _rootPanel != null)
                    {
                        _rootPanel.InvalidateMeasure();
                        // After a worksheet switch, this forces a measure pass now at the previous
                        // size instead of waiting for the next layout pass. It runs before
                        // BringIntoView is called.
                        _rootPanel.Measure(_rootPanel.LastMeasureSize);
                    }

                    // Make sure the last selected range is visible.
                    _sheetManager.BringIntoView((SpreadsheetPane)null, selectionSnapshot.CellRanges.Last());
                }
            }
        }

        #endregion  // SetSelectionImpl

        #region ShouldUseAccountUnderlineForActiveCell
        /// <summary>
        /// True only when the built-in category for the resolved format string index of the active
        /// cell's resolved format is Accounting. Any other category, including custom formats not
        /// in the built-in table, gives false.
        /// </summary>
        private bool ShouldUseAccountUnderlineForActiveCell()
        {
            var format = GetResolvedActiveCellFormat();

            return SpreadsheetUtilities.GetBuiltInCellFormatCategory(format.FormatStringIndexResolved)
                == ExcelCellFormatCategory.Accounting;
        }
        #endregion //ShouldUseAccountUnderlineForActiveCell

        #region SupportsCommand

        // SUMMARY: SupportsCommand.
        // 
        // PARAMETERS: 
        //   command is the System.Windows.Input.ICommand command used to identify the command that will be executed. 
        // 
        // RETURNS: A Boolean indicating if the command is supported. 
        // 
        // DETAILS: SupportsCommand is used to determine if a particular command is supported. 
        private bool SupportsCommand(ICommand command)
        {
            // Only the runtime type is checked. Routed commands such as ApplicationCommands.Delete
            // are not SpreadsheetCommandBase and give false, and so does null.
            return command is SpreadsheetCommandBase;
        }

        #endregion  // SupportsCommand

        #region TryCreateSelectionSnapshot

        /// <summary>
        /// Turns a reference into a selection snapshot. Each region address becomes a cell range,
        /// and the last region group marks the active range. It returns false with a null snapshot
        /// when the reference has no region group or the group is empty.
        /// </summary>
        bool TryCreateSelectionSnapshot(RefBase reference, out SelectionSnapshot snapshot)
        {
            var regionGroup = reference.GetRegionGroup();
            if (regionGroup == null || regionGroup.Count == 0)
            {
                snapshot = null;
                return false;
            }

            // The worksheet comes from the reference without any check. SetSelectionImpl ignores a
            // snapshot whose worksheet is null or belongs to another workbook.
            var lastRegionGroup = reference.GetLastRegionGroup();
            var worksheet = reference.Worksheet;

            SpreadsheetCellRange[] cellRanges = new SpreadsheetCellRange[regionGroup.Count];
            for (int i = 0; i < cellRanges.Length; i++)
            {
                cellRanges[i] = SpreadsheetUtilities
                    .ToSheetCellRange(regionGroup[i].Address);
            }

            // Example: three regions, with the last region group at position 1. The active range
            // index is 1, and the active cell is the upper-left cell of cellRanges[1]. If IndexOf
            // returns -1 because no region matches, index 2 (the last range) is used instead.
            int lastRegionGroupIndex = regionGroup.IndexOf(lastRegionGroup);
            if (lastRegionGroupIndex < 0)
                lastRegionGroupIndex = cellRanges.Length - 1;

            snapshot = new SelectionSnapshot(worksheet, cellRanges, cellRanges[lastRegionGroupIndex].UpperLeft, lastRegionGroupIndex);
            return true;
        }

        #endregion  // TryCreateSelectionSnapshot

        #endregion  // Methods
    }
}
