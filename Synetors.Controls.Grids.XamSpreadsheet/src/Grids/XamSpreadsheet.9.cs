/*
 * Handles cell editing for the spreadsheet control. It enters and leaves edit mode on a cell,
 * sends formatting, clipboard and undo commands to the active cell editor, and keeps the formula
 * bar editor and the in-place editor in step. BeginEdit checks the control's state, scrolls the
 * cell into view, raises the entering event, sets the edit font and the control's edit state, and
 * then hands the cell to the editor host. EndEdit raises the exiting event, lets handlers change
 * whether changes are kept, exits the host and clears that state. Editors register through
 * OnEditorConnected and OnEditorDisconnected, which hook their focus, text and selection events.
 * Two stacks record which commands are being passed on to a routed command, so calls that come
 * back in can detect this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

using Synetors;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
	#region XamSpreadsheet

	/// <summary>
	/// A WPF control that displays the spreadsheet content so users can view and interact with it.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// <b>XamSpreadsheet</b> is a WPF control that can display spreadsheet <b>Workbooks</b> from
	/// the Synetors <em>Synetors.Documents.Excel Reporting Library</em>.
	/// </para>
	/// </remarks>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region SheetEditHelper type

		internal partial class SheetEditHelper
		{
			#region Constructor

			/// <summary>
			/// The control must not be null and both request stacks start empty. The editor host is
			/// not created here, so Initialize must run before BeginEdit, EditorToFocus or
			/// ChangeEditorDocument, because they read _editorHost without a null check.
			/// </summary>
			internal SheetEditHelper(XamSpreadsheet control)
			{
				CoreUtilities.ValidateNotNull(control);

				_control = control;
				_executeRequestStack = new Stack<SpreadsheetCommandType>();
				_canExecuteRequestStack = new Stack<SpreadsheetCommandType>();
			}

			#endregion //Constructor

			#region Properties

			/// <summary>
			/// Reads the host's editor directly, so it needs Initialize to have run first.
			/// </summary>
			internal SpreadsheetCellEditorBase EditorToFocus
			{
				get { return _editorHost.Editor; }
			}

			#endregion //Properties

			#region Methods

			#region BeginEdit

			/// <summary>
			/// Returns true only when edit mode was actually entered. Every guard below returns
			/// false before any control state is changed, until the selection mode is reset. The
			/// cell may lie in a larger range: the first visible cell of that range picks the pane,
			/// while editing and events use the range's upper-left cell.
			/// </summary>
			internal bool BeginEdit(SpreadsheetCell cell, bool disableArrowKeyNavigation, string initialText = null, bool skipShiftFocus = false, bool preserveStateForIme = false)
			{
				// Any edit that is already open is committed with force set, so it cannot cancel
				// itself. Only a false result stops this call.
				if (false == EndEdit(SpreadsheetCellExitModeAction.UpdateActiveCell, true))
					return false;

				if (_control.IsInEditMode)
					return false;

				// A tab that is in edit mode is asked to leave it. If it refuses, the cell edit
				// does not start.
				if (_control.TabInEdit != null && false == _control.TabInEdit.ExitEditMode(false, false, false))
					return false;

				SpreadsheetLayoutPanel rootPanel = _control._rootPanel;
				if (null == rootPanel)
					return false;

				ExcelSheetPaneManager sheetManager = _control._sheetManager;
				if (null == sheetManager)
					return false;

				SpreadsheetCellRange cellRange = sheetManager.GetCellRange(cell);
				SpreadsheetCell? firstVisibleCell = sheetManager.GetFirstVisibleCell(cellRange);
				if (false == firstVisibleCell.HasValue)
					return false;

				SpreadsheetPane pane = sheetManager.GetPaneForCell(firstVisibleCell.Value);
				if (null == pane)
					return false;

				Panel panel = rootPanel.GetPanel(pane);
				if (null == panel)
					return false;

				// The selection mode is reset to Normal and end mode is cleared before scrolling,
				// so neither stays on while the cell is being edited.
				DependencyPropertyUtilities.SetCurrentValue(_control, XamSpreadsheet.SelectionModeProperty, SpreadsheetCellSelectionMode.Normal);
				DependencyPropertyUtilities.SetCurrentValue(_control, XamSpreadsheet.IsInEndModeProperty, KnownBoxes.FalseBox);

				sheetManager.EnsureIsInView(pane, firstVisibleCell.Value, true);

				// Forces a synchronous layout pass after scrolling, so the panel and pane
				// positions are current when the editor host is placed.
				this._control.UpdateLayout();

				// The host is checked again because the layout pass runs other code synchronously.
				// A host that is already editing stops this call.
				if (this._editorHost.IsInEditMode)
					return false;

				// On a protected sheet whose selection mode is Locked, cells cannot be edited at
				// all.
				if (sheetManager.Worksheet.IsProtected && sheetManager.Worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.Locked)
					return false;

				// raise EditModeEntering event
				SpreadsheetCell editCell = cellRange.UpperLeft;
				SpreadsheetEditModeEnteringEventArgs eventArgs = new SpreadsheetEditModeEnteringEventArgs(editCell);
				_control.RaiseEditModeEntering(eventArgs);

				if (eventArgs.Cancel)
					return false;

				// The sheet manager gets the final veto, and it checks the cell that was passed
				// in, not the upper-left cell.
				if (this._control._sheetManager.CanEnterEditMode(cell) == false)
				{
					return false;
				}

				if (this._editorHost.IsInEditMode)
					return false;
				
				// Callers pass skipShiftFocus when focus is already moving to an editor, as
				// OnEditorPreviewGotKeyboardFocus does.
				if (skipShiftFocus == false)
				{
					if (XamSpreadsheet.FocusSpreadsheet(_control) == false)
						return false;
				}

				// The edit font is created once and reused. Its brush factory is replaced for each
				// cell, so a visited hyperlink is shown in the followed-link colors.
				if (null == _editModeFont)
					_editModeFont = new EditModeWorkbookFont(this);

				_editModeFont.BrushFactory = GetEditModeBrushFactory(cell, sheetManager);

				this._control.IsInEditMode = true;
				// When disableArrowKeyNavigation is true, the arrow keys leave the cell. When it
				// is false, they move the caret within the text.
				this._control.CellEditMode = disableArrowKeyNavigation ? SpreadsheetCellEditMode.ArrowKeysNavigateBetweenCells : SpreadsheetCellEditMode.ArrowKeysNavigateInCell;

				// The active selection shows the edit font while editing. EndEdit removes this
				// override again.
				this._control._activeSelectionCellRangeFormat.SetFontOverride(_editModeFont);

				this._editorHost.EnterEditMode(panel, sheetManager, pane, editCell, initialText, disableArrowKeyNavigation, skipShiftFocus, preserveStateForIme, _editModeFont.BrushFactory);

				_control.RaiseEditModeEntered(new SpreadsheetEditModeEnteredEventArgs(editCell));

				return true;
			}

			#endregion //BeginEdit

			#region CanExecuteCommand

			/// <summary>
			/// Returns false when there is no editor. The three decoration toggles are always
			/// allowed because ExecuteCommand handles them here itself. Undo and Redo skip the
			/// control's check and go straight to the editor. Every other command first needs the
			/// control's approval. After that, a command with no mapped routed command counts as
			/// executable.
			/// </summary>
			internal bool CanExecuteCommand(SpreadsheetCommandType command)
			{
				SpreadsheetCellEditorBase editor;
				if (false == TryGetEditor(out editor))
					return false;

				RoutedCommand routedCommand;

				switch (command)
				{
					case SpreadsheetCommandType.ToggleStrikeThrough:
					case SpreadsheetCommandType.ToggleUnderline:
					case SpreadsheetCommandType.ToggleDoubleUnderline:
						return true;

					case SpreadsheetCommandType.Redo:
					case SpreadsheetCommandType.Undo:
						break;

					default:
						if (false == this._control.CanExecuteCommand(command, null, false))
							return false;
						break;
				}

				if (!_editCommandMap.TryGetValue(command, out routedCommand))
					return true;

				// A command already on the stack returns false. A query that comes back here while
				// the routed command is being evaluated therefore ends at once instead of
				// recursing.
				if (_canExecuteRequestStack.Contains(command))
					return false;

				// The push is paired with a pop in finally, so the stack stays balanced even if
				// CanExecute throws. IsDelegatingCanExecute reads the stack while the call runs.
				_canExecuteRequestStack.Push(command);
				try
				{
					return routedCommand.CanExecute(null, editor);
				}
				finally
				{
					_canExecuteRequestStack.Pop();
				}
			} 

			#endregion //CanExecuteCommand

			#region CanExecuteCommandOnInPlaceEditor

			/// <summary>
			/// Routed commands are evaluated with the editor as their target, so the editor's
			/// command bindings answer them. Other commands use their plain CanExecute. The result
			/// is false when there is no editor.
			/// </summary>
			internal bool CanExecuteCommandOnInPlaceEditor(ICommand command, object parameter)
			{
				SpreadsheetCellEditorBase editor;
				if (TryGetEditor(out editor))
				{
					RoutedCommand rc = command as RoutedCommand;
					if (null != rc)
						return rc.CanExecute(parameter, editor);

					return command.CanExecute(parameter);
				}

				return false;
			} 

			#endregion //CanExecuteCommandOnInPlaceEditor

			#region CreateEditCommandMap

			/// <summary>
			/// Maps spreadsheet commands onto WPF's ApplicationCommands and EditingCommands.
			/// ToggleStrikeThrough and ToggleDoubleUnderline have no entry. ToggleUnderline has
			/// one, but ExecuteCommand handles it itself and CanExecuteCommand returns before
			/// reaching the map.
			/// </summary>
			internal static Dictionary<SpreadsheetCommandType, RoutedCommand> CreateEditCommandMap()
			{
				var commands = new Dictionary<SpreadsheetCommandType, RoutedCommand>();

				commands[SpreadsheetCommandType.Redo] = ApplicationCommands.Redo;
				commands[SpreadsheetCommandType.Undo] = ApplicationCommands.Undo;

				commands[SpreadsheetCommandType.Cut] = ApplicationCommands.Cut;
				commands[SpreadsheetCommandType.Copy] = ApplicationCommands.Copy;
				commands[SpreadsheetCommandType.Paste] = ApplicationCommands.Paste;

				commands[SpreadsheetCommandType.AlignHorizontalCenter] = EditingCommands.AlignCenter;
				commands[SpreadsheetCommandType.AlignHorizontalJustify] = EditingCommands.AlignJustify;
				commands[SpreadsheetCommandType.AlignHorizontalLeft] = EditingCommands.AlignLeft;
				commands[SpreadsheetCommandType.AlignHorizontalRight] = EditingCommands.AlignRight;

				commands[SpreadsheetCommandType.DecreaseFontSize] = EditingCommands.DecreaseFontSize;
				commands[SpreadsheetCommandType.DecreaseIndentation] = EditingCommands.DecreaseIndentation;
				commands[SpreadsheetCommandType.IncreaseFontSize] = EditingCommands.IncreaseFontSize;
				commands[SpreadsheetCommandType.IncreaseIndentation] = EditingCommands.IncreaseIndentation;
				commands[SpreadsheetCommandType.ToggleBold] = EditingCommands.ToggleBold;
				commands[SpreadsheetCommandType.ToggleItalic] = EditingCommands.ToggleItalic;
				commands[SpreadsheetCommandType.ToggleUnderline] = EditingCommands.ToggleUnderline;

				commands[SpreadsheetCommandType.ToggleSubscript] = EditingCommands.ToggleSubscript;
				commands[SpreadsheetCommandType.ToggleSuperscript] = EditingCommands.ToggleSuperscript;

				return commands;
			} 

			#endregion //CreateEditCommandMap

			#region EndEdit

			/// <summary>
			/// When the host is not editing, only a tab in edit mode is ended, and its changes are
			/// discarded when the action is DiscardChanges. With no such tab the result is true.
			/// Otherwise the exiting event can cancel only when force is false.
			/// </summary>
			internal bool EndEdit(SpreadsheetCellExitModeAction action, bool force)
			{
				if (null == this._editorHost ||
					false == this._editorHost.IsInEditMode)
				{
					return null == this._control.TabInEdit ||
								this._control.TabInEdit.ExitEditMode(action == SpreadsheetCellExitModeAction.DiscardChanges, force, false);
				}

				// The host holds a cell while it is in edit mode, so Value is read only on this
				// branch.
				SpreadsheetCell editCell = this._editorHost.Cell.Value;
				bool isAccepted = action != SpreadsheetCellExitModeAction.DiscardChanges;

				// raise EditModeExiting event
				SpreadsheetEditModeExitingEventArgs e = new SpreadsheetEditModeExitingEventArgs(editCell, isAccepted, !force);
				_control.RaiseEditModeExiting(e);

				if (e.CanCancel && e.Cancel)
					return false;

				// A handler may flip the decision. For example, UpdateActiveCell with
				// AcceptChanges set to false becomes DiscardChanges, and DiscardChanges with
				// AcceptChanges set to true becomes UpdateActiveCell. If the handler leaves the
				// flag unchanged, the action stays as it was.
				if (e.AcceptChanges != isAccepted)
				{
					// We can't accept if we were explicitly denied
					if (!e.AcceptChanges)
						action = SpreadsheetCellExitModeAction.DiscardChanges;
					else
						action = SpreadsheetCellExitModeAction.UpdateActiveCell;
				}

				bool exited = this._editorHost.ExitEditMode(action, force);

				// With force set, the control's edit state is cleared even when the host reports
				// that it did not exit.
				if (false == exited && force == false)
					return false;

				this._control.IsInEditMode = false;

				this._control._activeSelectionCellRangeFormat.SetFontOverride(null);

				this._control.CellEditMode = SpreadsheetCellEditMode.NotInEditMode;

				// the formula bar value needs to be verified against the cell value
				_control.QueueInvalidation(InternalFlags.NeedsFormulaBarValueVerification);

				// raise EditModeExited event
				_control.RaiseEditModeExited(new SpreadsheetEditModeExitedEventArgs(editCell));

				return true;
			}

			#endregion //EndEdit

			#region ExecuteCommand

			/// <summary>
			/// Returns false when there is no editor or when a command in the default case has no
			/// mapped routed command. It returns true when the command ran, and also when an
			/// Executing handler cancelled it. Undo and Redo never raise the executing or executed
			/// events.
			/// </summary>
			internal bool ExecuteCommand(SpreadsheetCommandType command, bool canRaiseCommandEvents = true)
			{
				SpreadsheetCellEditorBase editor;
				if (false == TryGetEditor(out editor))
					return false;

				switch (command)
				{
					case SpreadsheetCommandType.Redo:
					case SpreadsheetCommandType.Undo:
						canRaiseCommandEvents = false;
						break;
				}

				// let the application know we're going to execute this command - 
				// this happens before the formatting is changed
				SpreadsheetCommandExecutingEventArgs args;

				if (canRaiseCommandEvents)
				{
					args = new SpreadsheetCommandExecutingEventArgs(command, null, editor);
					_control.OnCommandExecuting(args);

					if (args.Cancel)
						return true;
				}

				// make sure the in-place editor selection matches the formula bar
				this.InitializeSelectionFromFormulaBar(false);

				// The command runs after the in-place editor's selection has been copied from the
				// formula bar. This copy only happens while the formula bar has keyboard focus.
				switch (command)
				{
					case SpreadsheetCommandType.ToggleSuperscript:
					case SpreadsheetCommandType.ToggleSubscript:
						ToggleSuperSubscript(command == SpreadsheetCommandType.ToggleSuperscript, editor);
						break;
					case SpreadsheetCommandType.ToggleStrikeThrough:
					case SpreadsheetCommandType.ToggleUnderline:
					case SpreadsheetCommandType.ToggleDoubleUnderline:
						ToggleTextDecorations(command, editor);
						break;

					default:
						RoutedCommand routedCommand;
						if (false == _editCommandMap.TryGetValue(command, out routedCommand))
							return false;

						// While the routed command runs, IsDelegatingExecute reports true for this
						// command, so code reached from the editor can tell it came from here. The
						// pop in finally keeps the stack balanced if Execute throws.
						_executeRequestStack.Push(command);
						try
						{

							routedCommand.Execute(null, editor);
						}
						finally
						{
							_executeRequestStack.Pop();
						}
						break;
				}

				// let the application know we executed the command
				if (canRaiseCommandEvents)
					_control.OnCommandExecuted(new SpreadsheetCommandExecutedEventArgs(command, null, editor));

				return true;
			}

			#endregion //ExecuteCommand

			#region ExecuteCommandOnInPlaceEditor

			/// <summary>
			/// Returns true whenever an editor exists, whatever the command does. A non-routed
			/// command runs without the editor as its target.
			/// </summary>
			internal bool ExecuteCommandOnInPlaceEditor(ICommand command, object parameter)
			{
				SpreadsheetCellEditorBase editor;
				if (TryGetEditor(out editor))
				{
					RoutedCommand rc = command as RoutedCommand;
					if (null != rc)
						rc.Execute(parameter, editor);
					else
						command.Execute(parameter);

					return true;
				}

				return false;
			} 

			#endregion //ExecuteCommandOnInPlaceEditor

			#region Initialize

			/// <summary>
			/// The host is created only once, but every call resets it to the state it has outside
			/// edit mode.
			/// </summary>
			internal void Initialize()
			{
				if (_editorHost == null)
					_editorHost = new CellEditorHost(_control);

				_editorHost.InitializeNotInEditMode();
			}

			#endregion //Initialize

			#region InitializeNotInEditCellValue

			/// <summary>
			/// Loads the active cell's value into the host for display outside edit mode. Nothing
			/// happens before Initialize or while there is no sheet manager.
			/// </summary>
			internal void InitializeNotInEditCellValue()
			{
				if (this._editorHost != null)
				{
					var sheetManager = _control._sheetManager;
					if (sheetManager != null)
					{
						var cell = _control.ActiveCell;
						var brushFactory = GetEditModeBrushFactory(cell, sheetManager);
						this._editorHost.InitializeNotInEditModeCellValue(sheetManager, cell, brushFactory);
					}
				}
			} 

			#endregion //InitializeNotInEditCellValue

			#region InitializeSelection

			/// <summary>
			/// Selects the text between two character offsets. Equal offsets give a caret with no
			/// selection.
			/// </summary>
			static void InitializeSelection(System.Windows.Controls.RichTextBox editor, int start, int end)
			{
				var document = editor.Document;

				TextPointer startPointer = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, start);
				TextPointer endPointer = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, end);

				editor.Selection.Select(startPointer, endPointer);
			}
 
			#endregion //InitializeSelection

			#region IsDelegatingCanExecute
			/// <summary>
			/// True while CanExecuteCommand is passing this command on to the editor's routed
			/// command.
			/// </summary>
			internal bool IsDelegatingCanExecute(SpreadsheetCommandType command)
			{
				return _canExecuteRequestStack.Count > 0 &&
						_canExecuteRequestStack.Contains(command);
			}
			#endregion //IsDelegatingCanExecute

			#region IsDelegatingExecute
			/// <summary>
			/// True while ExecuteCommand is running the routed command for this command.
			/// </summary>
			internal bool IsDelegatingExecute(SpreadsheetCommandType command)
			{
				return _executeRequestStack.Count > 0 &&
						_executeRequestStack.Contains(command);
			}
			#endregion //IsDelegatingExecute

			#region IsFormularBarTextBox
			private bool IsFormularBarTextBox(object d)
			{
				return d == _formulaBarEditor;
			}
			#endregion //IsFormularBarTextBox

			#region OnCellEditModeChanged
			/// <summary>
			/// Copies the control's CellEditMode to both editors, so the arrow keys behave the same
			/// in either one.
			/// </summary>
			internal void OnCellEditModeChanged()
			{
				bool disableArrowNavigation = this._control.CellEditMode == SpreadsheetCellEditMode.ArrowKeysNavigateBetweenCells;

				if (_inplaceEditor != null)
					_inplaceEditor.DisableArrowNavigation = disableArrowNavigation;

				if (_formulaBarEditor != null)
					_formulaBarEditor.DisableArrowNavigation = disableArrowNavigation;
			}
			#endregion //OnCellEditModeChanged

			#region OnEditorChanged

			// call this when the editor no longer exists as a child of the tab panel
			internal void OnEditorDisconnected(SpreadsheetCellEditorBase editor)
			{
				OnEditorChanged(editor, false);
			}

			internal void OnEditorConnected(SpreadsheetCellEditorBase editor)
			{
				// call this when the editor becomes a child element of the tab panel
				OnEditorChanged(editor, true);
			}
			
			/// <summary>
			/// The editor type decides which field is updated. When the formula bar connects or
			/// disconnects, its text is refreshed unless a formula bar check is already queued.
			/// After a disconnect, _formulaBarEditor is null, so UpdateFormulaText returns at once.
			/// </summary>
			private void OnEditorChanged(SpreadsheetCellEditorBase editor, bool connect)
			{
				CoreUtilities.ValidateNotNull(editor, "editor");

				if (editor.EditorType == SpreadsheetCellEditorType.FormularBarEditor)
				{
					OnEditorChangedImpl(editor, connect, ref _formulaBarEditor);

					if (false == _control.GetFlag(InternalFlags.NeedsFormulaBarValueVerification))
						UpdateFormulaText();
				}
				else
				{
					OnEditorChangedImpl(editor, connect, ref _inplaceEditor);
				}
			}

			/// <summary>
			/// Passing the field by ref lets the same hook and unhook code serve both editor
			/// fields. On disconnect, handlers are removed and the field is cleared only when it
			/// still holds this editor, so a late disconnect cannot clear an editor that replaced
			/// it.
			/// </summary>
			private void OnEditorChangedImpl(SpreadsheetCellEditorBase editor, bool connect, ref SpreadsheetCellEditorBase member)
			{
				if (connect)
				{
					member = editor;
					editor.TextChanged += OnEditorTextChanged;
					editor.PreviewLostKeyboardFocus += OnEditorPreviewLostKeyboardFocus;
					editor.PreviewGotKeyboardFocus += OnEditorPreviewGotKeyboardFocus;
					editor.GotFocus += OnEditorGotFocus;
					editor.LostFocus += OnEditorLostFocus;
					editor.SelectionChanged += OnEditorSelectionChanged;
				}
				else
				{
					// make sure we don't unhook if the member is no longer the appropriate one
					if (member == editor)
					{
						editor.TextChanged -= OnEditorTextChanged;
						editor.PreviewLostKeyboardFocus -= OnEditorPreviewLostKeyboardFocus;
						editor.PreviewGotKeyboardFocus -= OnEditorPreviewGotKeyboardFocus;
						editor.GotFocus -= OnEditorGotFocus;
						editor.LostFocus -= OnEditorLostFocus;
						editor.SelectionChanged -= OnEditorSelectionChanged;
						member = null;
					}
				}
			}
			#endregion //OnEditorChanged

			#region OnEditorGotFocus
			private void OnEditorGotFocus(object sender, RoutedEventArgs e)
			{
			}
			#endregion //OnEditorGotFocus

			#region OnEditorLostFocus
			private void OnEditorLostFocus(object sender, RoutedEventArgs e)
			{
			}
			#endregion //OnEditorLostFocus

			#region OnEditorPreviewGotKeyboardFocus
			/// <summary>
			/// When focus is moving into the formula bar and no edit is open, an edit starts on the
			/// active cell without moving focus itself. If that fails, marking the event handled
			/// cancels the focus change. If an edit is already open, the arrow keys are switched to
			/// move within the text.
			/// </summary>
			private void OnEditorPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
			{
				if (IsFormularBarTextBox(e.NewFocus))
				{
					if (this._editorHost == null || false == this._editorHost.IsInEditMode)
					{
						if (false == this.BeginEdit(this._control.ActiveCell, false, null, true, false))
						{
							e.Handled = true;
							return;
						}

						// make sure the selections are synchronized
						this.InitializeSelectionFromFormulaBar(true);
					}
					else
					{
						this._control.CellEditMode = SpreadsheetCellEditMode.ArrowKeysNavigateInCell;
					}
				}
			}
			#endregion //OnEditorPreviewGotKeyboardFocus

			#region OnEditorPreviewLostKeyboardFocus
			/// <summary>
			/// Focus moving between the formula bar and the in-place editor never ends the edit.
			/// Focus moving anywhere else within the same focus scope commits the edit without
			/// force, and a handler that cancels the commit blocks the focus change. Focus moving
			/// into another focus scope, such as a menu or toolbar, keeps the edit open.
			/// </summary>
			private void OnEditorPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
			{
				SpreadsheetCellEditorBase oldFocus = e.OldFocus as SpreadsheetCellEditorBase;
				SpreadsheetCellEditorBase newFocus = e.NewFocus as SpreadsheetCellEditorBase;

				if (oldFocus != null && newFocus != null)
				{
					// if the editors are getting the focus - ignore. the formula bar and the inplace editor
					// can change focus without affecting the edit mode state
					if (oldFocus == _formulaBarEditor && newFocus == _inplaceEditor)
						return;
					else if (oldFocus == _inplaceEditor && newFocus == _formulaBarEditor)
						return;
				}

				if (null != this._editorHost && this._editorHost.IsInEditMode)
				{
					if (e.NewFocus is DependencyObject && e.OldFocus is DependencyObject)
					{
						if (newFocus != _formulaBarEditor && newFocus != _inplaceEditor)
						{
							// only end edit mode when the focus moves within the same focus scope
							var focusScopeOldPassNewNull = FocusManager.GetFocusScope(e.OldFocus as DependencyObject);
							var focusScopeNewPassOldNull = FocusManager.GetFocusScope(e.NewFocus as DependencyObject);
							if (focusScopeNewPassOldNull == focusScopeOldPassNewNull)
							{
								bool allow = this.EndEdit(SpreadsheetCellExitModeAction.UpdateActiveCell, false);

								if (false == allow)
									e.Handled = true;
							}
						}
					}
				}
			}
			#endregion //OnEditorPreviewLostKeyboardFocus

			#region OnEditorSelectionChanged
			/// <summary>
			/// A selection change the user makes in the formula bar is copied to the in-place
			/// editor, and its offsets are stored. Changes that UpdateFormulaText makes itself are
			/// skipped through _isUpdatingFormulaTextBox. In the in-place editor, the caret may now
			/// be on text in a different font, so the edit font is refreshed.
			/// </summary>
			private void OnEditorSelectionChanged(object sender, RoutedEventArgs e)
			{
				if (false == this._isUpdatingFormulaTextBox && IsFormularBarTextBox(sender))
				{
					this.InitializeSelectionFromFormulaBar(false);

					// grab the selection offsets
					this.GetRtbSelectionOffsets(_formulaBarEditor, ref _lastSelectionStart, ref _lastSelectionLength);
					return;
				}

				if (sender == _inplaceEditor)
				{
					// when the caret position changes, the font of the new location may differ from the current one
					UpdateEditModeFont();
				}
			}
			#endregion //OnEditorSelectionChanged

			#region SendEditFontChangeNotifications
			internal void SendEditFontChangeNotifications()
			{
				if (null != _editModeFont)
					_editModeFont.SendChangeNotification();
			}

			#endregion //SendEditFontChangeNotifications

			#region PositionCaret
			/// <summary>
			/// Does nothing unless the host is editing and has an editor.
			/// </summary>
			internal void PositionCaret(Point relativePt, bool captureMouse)
			{
				if (null != this._editorHost && this._editorHost.IsInEditMode)
				{
					var editor = this._editorHost.Editor;
					if (null != editor)
					{
						this._editorHost.PositionCaret(relativePt, captureMouse);
					}
				}
			}
			#endregion //PositionCaret

			#region UpdateFormulaText
			/// <summary>
			/// Rewrites the formula bar's text and selection. While editing, both come from the
			/// editor. Otherwise the text is the active cell's edit text and the caret goes to the
			/// end. When there is no value, the text is empty and the caret offset is 0.
			/// </summary>
			internal void UpdateFormulaText()
			{
				var mbr = _formulaBarEditor;
				if (mbr == null)
					return;

				string s = string.Empty;
				int formulaBefore;
				int formulaLength;

				SpreadsheetCellEditorBase editor;
				if (this.TryGetEditor(out editor))
				{
					var start = editor.Document.ContentStart;
					var end = editor.Document.ContentEnd;
					if (start != end)
					{
						// Steps back one context position from the document end, so the text
						// leaves out the final paragraph end. If there is no earlier position, the
						// end is kept as it is.
						end = editor.Document.ContentEnd.GetNextContextPosition(LogicalDirection.Backward) ?? end;
					}
					s = new TextRange(start, end).Text;

					formulaBefore = SpreadsheetUtilities.GetCharOffsetFromTextPointer(editor.Selection.Start);
					// The end offset is clamped to the text length. For example, for the text
					// "abc" with the selection starting at 1 and ending at offset 5, the length is
					// min(3, 5) - 1 = 2.
					formulaLength = (editor.Selection.Start == editor.Selection.End) 
						? 0 
						: Math.Min(s.Length, SpreadsheetUtilities.GetCharOffsetFromTextPointer(editor.Selection.End)) - formulaBefore;
				}
				else
				{
					// if the sheet is initialized, grab the text from the sheet
					var sheetManager = _control._sheetManager;
					if (null != sheetManager)
					{
						object val = null;

						SpreadsheetCell cell = _control.ActiveCellAsRange.UpperLeft;
						val = sheetManager.GetCellValue(cell);

						if (null != val)
						{
							Worksheet worksheet = sheetManager.Worksheet;
							WorksheetRow row = worksheet.Rows[cell.Row];
							WorksheetCellFormatData cfe = worksheet.GetCellFormatElementReadOnly(row, (short)cell.Column);
							s = SpreadsheetUtilities.GetEditText(val, worksheet, cfe) ?? string.Empty;
						}
					}

					// by default move cursor to end
					formulaBefore = s.Length;
					formulaLength = 0;
				}

				// The flag's old value is restored rather than set to false, so a nested call does
				// not end an outer update early.
				bool oldValue = _isUpdatingFormulaTextBox;
				_isUpdatingFormulaTextBox = true;

				try
				{
					// Replaces the whole content. OnEditorSelectionChanged ignores the selection
					// events this raises.
					mbr.SelectAll();
					mbr.Selection.Text = s;

					TextRange tr = new TextRange(mbr.Document.ContentStart, mbr.Document.ContentEnd);
					// _lastFormulaText always ends with CRLF. For example, "=A1" becomes
					// "=A1\r\n", and an empty string becomes "\r\n".
					_lastFormulaText = this.GetTextFromRange(tr);

					// if there is not a trailing line break at the end, then make sure we append one
					if (_lastFormulaText.Length < 2 || _lastFormulaText.Substring(_lastFormulaText.Length - 2, 2) != "\r\n")
						_lastFormulaText += "\r\n";


					var selectStart = SpreadsheetUtilities.GetTextPointerAtCharOffset(mbr.Document, formulaBefore);
					// A zero length leaves a caret at the start offset with nothing selected.
					var selectEnd = formulaLength == 0 ? selectStart : SpreadsheetUtilities.GetTextPointerAtCharOffset(mbr.Document, formulaBefore + formulaLength);

					mbr.Selection.Select(selectStart, selectEnd);
				}
				finally
				{
					_isUpdatingFormulaTextBox = oldValue;
				}
			}

			#endregion //UpdateFormulaText

			#region GetTextFromRange
			private string GetTextFromRange(TextRange range)
			{
				string s = range.Text;

				return s;
			} 
			#endregion //GetTextFromRange

			#region GetEditModeBrushFactory
			/// <summary>
			/// Uses the followed-hyperlink colors only when the cell has a hyperlink that resolves
			/// as visited. Every other case, including no hyperlink, gets the normal brushes.
			/// </summary>
			private static IWorkbookBrushFactory GetEditModeBrushFactory(SpreadsheetCell cell, ExcelSheetPaneManager sheetManager)
			{
				var row = sheetManager.Worksheet.Rows.GetIfCreated(cell.Row);
				var link = sheetManager.Worksheet.GetCellHyperlink(row, cell.Row, cell.Column);
				bool isVisited = null != link && link.GetIsVisitedResolved();

				if (false == isVisited)
					return WorkbookBrushFactory.ColorInfoSolidColorBrush;

				return WorkbookBrushFactory.ColorInfoSolidColorBrushForFollowedHyperlinks;
			} 
			#endregion //GetEditModeBrushFactory

			#region GetRtbSelectionOffsets
			/// <summary>
			/// Gives the selection as a start offset and a length. A caret gives a length of 0.
			/// </summary>
			private void GetRtbSelectionOffsets(System.Windows.Controls.RichTextBox rtb, ref int selectionStart, ref int selectionLength)
			{
				var document = rtb.Document;
				TextSelection selection = rtb.Selection;

				selectionStart = SpreadsheetUtilities.GetCharOffsetFromTextPointer(selection.Start);

				selectionLength = SpreadsheetUtilities.GetCharOffsetFromTextPointer(selection.End) - selectionStart;
			}

			#endregion //GetRtbSelectionOffsets

			#region GetTextRange
			/// <summary>
			/// Builds a range from a start offset and a length, using the same offset mapping as
			/// InitializeSelection.
			/// </summary>
			private TextRange GetTextRange(FlowDocument document, int startOffset, int length)
			{
				var start = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, startOffset);

				var end = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, startOffset + length);

				return new TextRange(start, end);
			}
			#endregion //GetTextRange

			#region InitializeSelectionFromFormulaBar
			/// <summary>
			/// Copies the formula bar's selection to the in-place editor. This needs both editors
			/// and either keyboard focus in the formula bar or assumeFormulaBarFocused. The flag
			/// covers the moment right after BeginEdit in OnEditorPreviewGotKeyboardFocus, before
			/// focus has arrived.
			/// </summary>
			private void InitializeSelectionFromFormulaBar(bool assumeFormulaBarFocused = false)
			{
				// no selection since the control may not really have focus
				if (_formulaBarEditor == null ||
					(false == _formulaBarEditor.IsKeyboardFocused && assumeFormulaBarFocused == false) ||
					null == _inplaceEditor)
				{
					return;
				}

				// this will force the generation
				var document = _formulaBarEditor.Document;

				int selectionStart = SpreadsheetUtilities.GetCharOffsetFromTextPointer(_formulaBarEditor.Selection.Start);
				int selectionEnd = SpreadsheetUtilities.GetCharOffsetFromTextPointer(_formulaBarEditor.Selection.End);

				InitializeSelection(_inplaceEditor, selectionStart, selectionEnd);
			}
			#endregion //InitializeSelectionFromFormulaBar

			#region AdjustFontHeight
			/// <summary>
			/// A null height is returned unchanged. Going from None to any other style scales the
			/// height by 0.66, so 12 becomes 7.92. Going from any style to None divides by 0.66, so
			/// 7.92 becomes 12. Superscript to Subscript, and any change from or to null, leave it
			/// as it is.
			/// </summary>
			static double? AdjustFontHeight(double? pixelHeight, FontSuperscriptSubscriptStyle? oldStyle, FontSuperscriptSubscriptStyle? newStyle)
			{
				if (null != pixelHeight)
				{
					if (oldStyle != newStyle ||
						(null == oldStyle && null != newStyle) ||
						(null != oldStyle && null == newStyle))
					{
						// if we're going to a superscript or subscript then update the height
						if (oldStyle == FontSuperscriptSubscriptStyle.None &&
							null != oldStyle)
						{
							pixelHeight = ((double?)pixelHeight) * 0.66;
						}
						// if we're going from a superscript or subscript then update the height
						else if (FontSuperscriptSubscriptStyle.None == newStyle &&
							null != newStyle)
						{
							pixelHeight = ((double?)pixelHeight) / 0.66;
						}
					}
				}

				return pixelHeight;
			}
			#endregion //AdjustFontHeight

			#region ChangeEditorDocument
			/// <summary>
			/// Rebuilds the editor from the host's current value. The selection offsets are read
			/// first. The trailing CRLF is removed and the runs are split at the selection edges,
			/// so the action only touches the selected characters. The rebuilt paragraph replaces
			/// the editor's blocks between BeginChange and EndChange, and the selection is restored
			/// at the same offsets. Nothing happens when there is no value or document.
			/// </summary>
			private void ChangeEditorDocument(SpreadsheetCellEditorBase editor, Action<IGFormattedTextRun> action)
			{
				var value = _editorHost.GetCurrentValue();
				if (value == null)
					return;

				bool isEmpty;
				var doc = value.CreateDocument(out isEmpty);
				if (doc == null)
					return;

				int start, length;
				start = length = 0;
				GetRtbSelectionOffsets(editor, ref start, ref length);

				doc.RemoveTrailingCrLf();

				// Force text properties to be populated on the runs since we 
				// need them to be able to evaluate what the equivalent TextRange 
				// formatting is for a given run
				doc.ResolveTextProperties();
				doc.SplitRuns(start, length);

				doc.ForEachRun(start, length, action);

				editor.BeginChange();

				editor.Document.Blocks.Clear();
				editor.Document.Blocks.Add(SpreadsheetUtilities.CreateParagraph(doc, _control.Workbook));

				InitializeSelection(editor, start, start + length);

				editor.EndChange();
			}
			#endregion //ChangeEditorDocument

			#endregion //Methods
		}

		#endregion //SheetEditHelper type
	}

	#endregion //XamSpreadsheet
}
