/*
 * Handles the spreadsheet control's command side. It leaves cell and tab edit modes, turns
 * name-box input into selection changes or new named references, and maps key presses and splitter
 * double-clicks to command types. It also shows context menus for editors, tabs, headers and
 * panes, and runs edits inside undo transactions. Most user-facing entry points first call
 * TryExitEditMode to commit an open editor, and stop when that fails. Prompts go through
 * OnUserPrompt, whose true result means the user chose to cancel. SuspendSynchronization and
 * ResumeSynchronization share a counter and must be paired; state verification runs when the count
 * returns to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls.Menus;
using Synetors.Documents.Excel;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Enables creating a Spreadsheet control that supports common spreadsheet operations including formulas, cell formatting, data linking and embedding, and more.
	/// </summary>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region Internal Members

		#region Methods

		#region FocusSpreadsheet

		/// <summary>
		/// Focuses the editor the edit helper names, if any, and otherwise the control itself;
		/// returns what Focus returns, or false when the control is null.
		/// </summary>
		internal static bool FocusSpreadsheet(XamSpreadsheet c)
		{
			FrameworkElement focusEl = null;
			if (c != null)
			{
				FrameworkElement editorToFocus = c.EditHelper.EditorToFocus;

				focusEl = editorToFocus ?? c;
				return focusEl.Focus();
			}

			return false;
		}

		#endregion //FocusSpreadsheet

		#region ForceExitEditMode

		/// <summary>
		/// Ends cell editing first and then tab renaming, passing true as the second argument of
		/// both calls, where TryExitEditMode passes false. If the cell editor refuses, it returns
		/// false at once and a tab edit is left as it is.
		/// </summary>
		internal bool ForceExitEditMode(bool acceptChanges)
		{
			if (this.IsInEditMode)
			{
				if (!this._editHelper.EndEdit(acceptChanges ? SpreadsheetCellExitModeAction.CommitValue : SpreadsheetCellExitModeAction.CancelValue
					, true))
				{
					return false;
				}
			}
			if (this._tabInEdit != null)
			{
				if (!this._tabInEdit.ExitEditMode(acceptChanges, true, false))
				{
					return false;
				}
			}
			return true;
		}

		#endregion // ForceExitEditMode

		#region GetAvailableRange

		/// <summary>
		/// Before the sheet manager exists there is no sheet to measure, so callers get
		/// SpreadsheetCellRange.Empty rather than a null reference.
		/// </summary>
		internal SpreadsheetCellRange GetAvailableRange()
		{
			if (this._sheetManager == null)
				return SpreadsheetCellRange.Empty;
			else
				return this._sheetManager.GetAvailableRange();
		}

		#endregion //GetAvailableRange

		#region GetMappedCommand

		/// <summary>
		/// Uses a nullable result so callers can tell an unmapped or null routed command apart from
		/// a real command type.
		/// </summary>
		internal static SpreadsheetCommandType? GetMappedCommand(RoutedCommand routedCommand)
		{
			SpreadsheetCommandType result;

			if (routedCommand == null || !_routedCommandMap.TryGetValue(routedCommand, out result))
				return null;

			return result;
		}

		#endregion //GetMappedCommand
		
		#region GetPanel

		/// <summary>
		/// Returns null until the root panel has been created.
		/// </summary>
		internal Panel GetPanel(SpreadsheetPane pane)
		{
			if (this._rootPanel == null)
				return null;

			return this._rootPanel.GetPanel(pane);
		}

		#endregion //GetPanel

		#region OnActiveCellChanging

		/// <summary>
		/// A change of active cell goes ahead only when any pending cell or tab edit can be
		/// committed first.
		/// </summary>
		internal bool OnActiveCellChanging(SpreadsheetCell newActiveCell)
		{
			return this.TryExitEditMode(true);
		}

		#endregion // OnActiveCellChanging

		#region OnDoubleClickSplitter

		/// <summary>
		/// If a double-clicked direction still needs snapping, the snap command for the clicked
		/// splitters is chosen; otherwise the split is removed. Example: both splitters are clicked
		/// and only the row split needs snapping, so the first test passes, both flags are set and
		/// SnapScrollRegionSplits runs. If neither flag is set, no command runs.
		/// </summary>
		internal void OnDoubleClickSplitter(bool rowSplitter, bool colSplitter)
		{
			SpreadsheetCommandType? commandType = null;
			if ((rowSplitter && this._sheetManager.NeedsSnapSplit(true))
				|| (colSplitter && this._sheetManager.NeedsSnapSplit(false)))
			{
				if (rowSplitter && colSplitter)
				{
					commandType = SpreadsheetCommandType.SnapScrollRegionSplits;
				}
				else if (rowSplitter)
				{
					commandType = SpreadsheetCommandType.SnapRowScrollRegionSplit;
				}
				else if (colSplitter)
				{
					commandType = SpreadsheetCommandType.SnapColumnScrollRegionSplit;
				}
			}
			else if (rowSplitter && colSplitter)
			{
				commandType = SpreadsheetCommandType.RemoveScrollRegionSplits;
			}
			else if (rowSplitter)
			{
				commandType = SpreadsheetCommandType.RemoveRowScrollRegionSplit;
			}
			else if (colSplitter)
			{
				commandType = SpreadsheetCommandType.RemoveColumnScrollRegionSplit;
			}

			// commandType stays null only when neither splitter flag was passed.
			if (commandType != null)
			{
				this.ExecuteCommand(commandType.Value, null, null);
			}
		}

		#endregion // OnDoubleClickSplitter

		#region OnNameBoxValueChanged

		/// <summary>
		/// Applies text typed in the name box. The text can be a table name, "c" or "r" for the
		/// active column or row, a cell reference, or a new name for the current selection. It
		/// returns true from the early exact-match check, the prompt's cancel result for invalid
		/// input, and otherwise the verifyContentsUpdated value computed at the end.
		/// </summary>
		internal bool OnNameBoxValueChanged(string newValue)
		{
			// The comparison ignores case, so "a1" and "A1" count as the same. During state
			// verification nothing is done only when the case also matches; a case-only difference
			// falls through so the selection is applied again.
			bool isSameAsCurrentValue = string.Compare(newValue, this.NameBoxValue, StringComparison.CurrentCultureIgnoreCase) == 0;
			if (isSameAsCurrentValue && this.GetFlag(InternalFlags.IsVerifyingState))
			{
				if (string.Compare(newValue, this.NameBoxValue, StringComparison.CurrentCulture) == 0)
				{
					return true;
				}
			}

			var activeCell = this.ActiveCell;
			Workbook workbook = this.Workbook;

			Worksheet activeSheet = this.ActiveWorksheet;

			if (activeSheet == null)
				return false;

			SpreadsheetSelection selection = this.ActiveSelection;
			SpreadsheetPane pane = this.ActivePane;
			if (selection == null || pane == null)
				return false;


			SelectionSnapshot prevSnapshot = this._previousNameboxSnapshot;
			SelectionSnapshot snapshot = null;

			NamedReference namedReference = null;

			// Blank input restores the selection saved before the last name-box change. With no
			// saved snapshot, snapshot stays null and only the focus step below runs.
			if (string.IsNullOrWhiteSpace(newValue))
			{
				// If the user removed the address, then we should move the outline back to 
				// its previous value.
				//
				if (prevSnapshot != null)
					snapshot = prevSnapshot;
			}
			else
			{
				// Text equal to the current value, ignoring case, re-applies the current selection
				// rather than parsing it again.
				if (isSameAsCurrentValue)
				{
					snapshot = SelectionSnapshot.Create(activeSheet, selection);
				}
				else
				{
					// The untrimmed text is kept so that every invalid-input prompt echoes exactly
					// what was typed.
					string valueCopy = newValue;

					newValue = newValue.Trim();

					// right at the moment Excel does not use an = at the beginning
					// of references but will return a formula string when you query 
					// certain named references. for example SUM x is an invalid name.
					// but excel will return =SUM x if you call GetReferenceText().
					// For the sake of simplicity we will allow a prefix of = when 
					// typing constants for now.
					//
					if (newValue.StartsWith("="))
					{
						// A lone "=" has nothing to parse and is rejected; "=A1" is reduced to
						// "A1".
						if (newValue.Length == 1)
						{
							return this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidNameBoxValue, null, null, valueCopy, false));
						}

						newValue = newValue.Substring(1);
					}

					#region NamedItems
					// Table names are tried before "c", "r" and reference parsing. The snapshot
					// uses the table's own worksheet, which can differ from the active sheet.
					WorksheetTable table = workbook.GetTable(newValue);
					if (table != null)
					{
						SpreadsheetCellRange range = table.DataAreaRegion.Address.ToSheetCellRange();

						snapshot = SelectionSnapshot.Create(table.Worksheet, range);
					}
					#endregion //NamedItems
					#region Column
					else if (string.Compare(newValue, "c", StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						// Selects the active cell's column over the available rows. The active
						// cell moves to the first row shown in the active pane's row region.
						// Example: with active column 3 and available rows 0 to 999, the range is
						// (0,3)-(999,3).
						var availableRange = this.GetAvailableRange();
						snapshot = SelectionSnapshot.Create(activeSheet, new SpreadsheetCellRange(availableRange.FirstRow, activeCell.Column, availableRange.LastRow, activeCell.Column),
							new SpreadsheetCell(this.ActivePane.RowScrollRegion.StartIndex, activeCell.Column));
					}
					#endregion //Column
					#region Row
					else if (string.Compare(newValue, "r", StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						// Mirrors the "c" case: the active row across the available columns, with
						// the active cell at the first column shown in the pane's column region.
						var availableRange = this.GetAvailableRange();
						snapshot = SelectionSnapshot.Create(activeSheet, new SpreadsheetCellRange(activeCell.Row, availableRange.FirstColumn, activeCell.Row, availableRange.LastColumn),
							new SpreadsheetCell(activeCell.Row, this.ActivePane.ColumnScrollRegion.StartIndex));
					}
					#endregion //Row
					#region Reference
					else
					{
						// The active cell's row and column are passed to the parser as the origin
						// for relative references; the column is narrowed to short for that call.
						var row = activeSheet.Rows[activeCell.Row];
						short column = (short)activeCell.Column;

						bool forceStyle;

						var reference = workbook.ParseReference(newValue, workbook.CellReferenceMode, activeSheet, row
							, column, out forceStyle, true);

						// When parsing in the workbook's own style fails, the other style is
						// tried, passing false as the last argument instead of true.
						if (reference == null)
						{
							// if the reference couldn't be parsed, try the other reference style.
							//
							var altMode = workbook.CellReferenceMode == CellReferenceMode.R1C1
								? CellReferenceMode.A1 : CellReferenceMode.R1C1;

							reference = workbook.ParseReference(newValue, altMode, activeSheet, row, column, out forceStyle, false);

							// Falling back from R1C1 to A1 is accepted. Text that parses only as
							// R1C1 while the workbook uses A1 is rejected with a prompt.
							if (reference != null && altMode == CellReferenceMode.R1C1)
							{
								// a reference that only parses in R1C1 style is rejected.
								//
								return this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidNameBoxValue, null, null, valueCopy, false));
							}
						}

						if (reference != null)
						{
							// When the parser sets forceStyle, the result is passed through
							// GetReferenceFromNamedReference. A null result there ends the method
							// with false and no prompt.
							if (forceStyle)
							{
								reference = GetReferenceFromNamedReference(reference, row, column);

								// the named reference doesn't resolve to a reference
								// so leave and do nothing.
								//
								if (reference == null)
									return false;
							}

							// we have a name or a reference of some kind.
							//
							if (!TryCreateSelectionSnapshot(reference, out snapshot))
							{
								return this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidNameBoxValue, null, null, valueCopy, false));
							}
						}
						// we do not have a reference, maybe we are creating a name.
						else
						{
							// No reference was found, so the text is treated as a new name. An
							// exception from VerifyItemName marks it invalid, and the exception
							// goes into the prompt.
							try
							{
								workbook.VerifyItemName(newValue, null);
							}
							catch (Exception ex)
							{
								return this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidNameBoxValue, null, ex, valueCopy, false));
							}

							bool isBuiltIn = NamedReferenceBase.IsBuiltInName(newValue);
							// we must be creating a name
							//

							string currentSheetRef = Synetors.Documents.Excel.Utilities.CreateReferenceString(null, activeSheet.Name);

							// The separator between ranges depends on the workbook's resolved
							// culture, so the built formula uses the same union operator the
							// parser expects.
							char unionOperator = Synetors.Documents.Excel.FormulaUtilities.FormulaParser.GetUnionOperatorResolved(workbook.CultureResolved);

							StringBuilder content = new StringBuilder();

							content.Append("=");

							// Builds "=" followed by each selected range, each prefixed with the
							// active sheet reference and joined by the union operator. Example:
							// two ranges produce "=", sheet, first range, operator, sheet, second
							// range.
							for (int iRange = 0, rangeCount = selection.CellRanges.Count; iRange < rangeCount; iRange++)
							{
								if (iRange > 0)
									content.Append(unionOperator);

								content.Append(currentSheetRef);
								content.Append(selection.CellRanges[iRange].ToString(workbook.CellReferenceMode, false));
							}

							try
							{
								string namedRefContent = content.ToString();
								// Errors can be raised here if the reference is not formatted properly etc.
								if (isBuiltIn)
								{
									// Built-in names are added with the active sheet passed to
									// Add; other names use the overload without a sheet. Errors
									// from Add are caught below and shown as a prompt.
									namedReference = workbook.NamedReferences.Add(newValue, namedRefContent, workbook.CellReferenceMode, activeSheet);
								}
								else
								{
									namedReference = workbook.NamedReferences.Add(newValue, namedRefContent, workbook.CellReferenceMode);
								}
							}
							catch (Exception x)
							{
								return this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidNameBoxValue, null, x, valueCopy, false));
							}
						}
					}
					#endregion //Reference
				}
			}

			// A newly added name returns true. For a snapshot, the result is true only when the
			// selection really changed but SetSelectionImpl left NameBoxValue unchanged.
			bool verifyContentsUpdated = false;

			if (namedReference != null)
			{
				verifyContentsUpdated = true;
			}
			else if (snapshot != null)
			{
				// The current selection is saved before the new one is applied, so blank input
				// later can return to it.
				this._previousNameboxSnapshot = SelectionSnapshot.Create(activeSheet, selection);

				verifyContentsUpdated = !snapshot.IsSameSelection(activeSheet, selection);

				// Keep track of the old value to compare after applying the new selection.
				//
				string oldValue = this.NameBoxValue;

				this.SetSelectionImpl(snapshot, true);

				if (verifyContentsUpdated && oldValue != this.NameBoxValue)
					verifyContentsUpdated = false;
			}

			// Focus is reset to the editor or the control only if the control already holds focus,
			// so focus is never taken from elsewhere.
			if (PresentationUtilities.HasFocus(this))
				XamSpreadsheet.FocusSpreadsheet(this);

			return verifyContentsUpdated;
		}

		#endregion // OnNameBoxValueChanged

		#region OnUserPrompt

		/// <summary>
		/// Raises the prompt event first so handlers can change whether the message shows and
		/// whether to cancel. A shown message gets OK/Cancel buttons only when AllowCancel is set,
		/// and true is returned only for Cancel. An unshown prompt returns Cancel, and only when
		/// cancelling is allowed.
		/// </summary>
		internal bool OnUserPrompt(SpreadsheetUserPromptInfo promptInfo)
		{
			this.RaiseUserPromptDisplaying(promptInfo);

			// if the prompt is displayed by the user then show it.
			if (promptInfo.DisplayMessageResolved)
			{
				string dialogTitle = string.Empty;
				MessageBoxButton buttons = promptInfo.AllowCancel
					? MessageBoxButton.OKCancel : MessageBoxButton.OK;

				var result = SpreadsheetUtilities.ShowMessageBox(this, promptInfo.Message, dialogTitle, buttons, MessageBoxImage.None, MessageBoxResult.OK);

				// this indicates we should cancel if the user hit cancel.
				if (result == MessageBoxResult.Cancel)
					return true;
				else
					return false;
			}
			else
			{
				// return the dialog settings. basically if the caller said to 
				// fail silently the Canceled setting will have returned false.
				//
				return promptInfo.AllowCancel && promptInfo.Cancel;
			}
		}

		#endregion // OnUserPrompt

		#region PerformEnterKeyNavigation
		/// <summary>
		/// Turns the configured Enter direction into a Direction and flips it when reverse is
		/// requested before the sheet manager moves the active cell.
		/// </summary>
		private void PerformEnterKeyNavigation(bool reverse)
		{
			Direction direction = SpreadsheetUtilities.ToDirection(this.EnterKeyNavigationDirection);

			if (reverse)
				direction = SpreadsheetUtilities.FlipDirection(direction);

			this._sheetManager.PerformEnterKeyNavigation(direction);
		}
		#endregion //PerformEnterKeyNavigation

		#region ProcessKeyDown

		/// <summary>
		/// The current state is read once and passed to the lookup and to every matching command,
		/// so later commands in the list use the state from before earlier ones ran. The key event
		/// is marked handled when at least one command matched.
		/// </summary>
		internal void ProcessKeyDown(KeyEventArgs args)
		{
			bool handled = false;

			Key key = PresentationUtilities.GetKey(args);
			ModifierKeys modifiers = Keyboard.Modifiers;

			long state = (long)this.GetCurrentState(SpreadsheetStates.All, null);

			IEnumerable<SpreadsheetCommandType> matchingCommands = this._commands.GetMatchingCommands(key, modifiers, state);

			if (matchingCommands != null)
			{
				foreach (var commandType in matchingCommands)
				{
					ExecuteCommand(commandType, null, this, state);

					handled = true;
				}
			}

			if (handled)
			{
				args.Handled = true;
			}
		}
		#endregion // ProcessKeyDown

		#region ResumeSynchronization

		/// <summary>
		/// Pairs with SuspendSynchronization. Verification runs only when the count drops to zero,
		/// verify is true and no verification is already under way.
		/// </summary>
		internal void ResumeSynchronization(bool verify = true)
		{
			--this._suspendSynchronizationCount;

			if (this._suspendSynchronizationCount == 0)
			{
				if (verify && !this.GetFlag(InternalFlags.IsVerifyingState))
				{
					this.VerifyStateImpl();
				}
			}
		}

		#endregion // ResumeSynchronization

		#region ShouldEnterEditModeFromTextInputStart
		/// <summary>
		/// Indicates whether text input on any cell should begin edit mode.
		/// </summary>
		/// <returns></returns>
		internal bool ShouldEnterEditModeFromTextInputStart()
		{
			// The answer depends only on the host application type, not on the cell or the input.
			return SpreadsheetUtilities.IsWindowsFormsApp;
		}
		#endregion //ShouldEnterEditModeFromTextInputStart

		#region ShowContextMenu

		/// <summary>
		/// Cursor coordinates of -1,-1 mark a keyboard-triggered menu, so the position comes from
		/// the editor instead. Unlike the other overloads, this one does not leave edit mode first,
		/// since the menu belongs to the active editor.
		/// </summary>
		internal bool ShowContextMenu(Primitives.SpreadsheetCellEditorBase editor, ContextMenuEventArgs e)
		{
			// This is triggered from the keyboard for context menu keys.
			Point location = (e.CursorLeft == -1 && e.CursorTop == -1)
				? this.GetKeyboardContextMenuPosition(editor) : new Point(e.CursorLeft, e.CursorTop);

			SpreadsheetContextMenuArea menuArea = editor.EditorType == SpreadsheetCellEditorType.FormularBarEditor
				? SpreadsheetContextMenuArea.InFormulaBar :
				SpreadsheetContextMenuArea.InCellEditor;

			return this._contextMenuHelper.ShowContextMenu(menuArea, false, PlacementMode.RelativePoint, editor, new Rect(location.X, location.Y, 0, 0), null);
		}

		/// <summary>
		/// The tab menu opens only after a pending cell or tab edit has been committed.
		/// </summary>
		internal bool ShowContextMenu(Primitives.SpreadsheetTabItem tab, Point relativePoint)
		{
			// If an editor is in edit mode with uncommitted value, commit it.
			if (!this.TryExitEditMode(true))
				return false;

			return this._contextMenuHelper.ShowContextMenu(SpreadsheetContextMenuArea.Tab, false, PlacementMode.RelativePoint, tab, new Rect(relativePoint.X, relativePoint.Y, 0, 0), null);
		}

		/// <summary>
		/// The select-all menu opens only after a pending edit has been committed.
		/// </summary>
		internal bool ShowContextMenu(Primitives.SpreadsheetSelectAllButton button, Point relativePoint)
		{
			// If an editor is in edit mode with uncommitted value, commit it.
			if (!this.TryExitEditMode(true))
				return false;

			return this._contextMenuHelper.ShowContextMenu(SpreadsheetContextMenuArea.SelectAllButton, false, PlacementMode.RelativePoint, button, new Rect(relativePoint.X, relativePoint.Y, 0, 0), null);
		}

		/// <summary>
		/// Shows the row or column header menu. The pointer offset along the header's axis is
		/// divided by zoom to get an unzoomed offset. Example: zoom 2 and a y of 100 look up offset
		/// 50.
		/// </summary>
		internal bool ShowContextMenu(SpreadsheetScrollRegion scrollRegion, Point relativePoint)
		{
			// If an editor is in edit mode with uncommitted value, commit it.
			if (!this.TryExitEditMode(true))
				return false;

			bool rowScrollRegion = scrollRegion is SpreadsheetRowScrollRegion;
			SpreadsheetScrollRegion otherRegion = scrollRegion.AdjacentRowColumn;
			SpreadsheetSelection selection = scrollRegion.ActiveSelection;

			double zoom = scrollRegion.ZoomLevel;
			double cursor = rowScrollRegion ? relativePoint.Y : relativePoint.X;
			WorksheetItemPosition position = scrollRegion.GetItemFromRelativeOffset(cursor / zoom);

			// Get the selection being worked on.
			IList<Synetors.Range<int>> selectedRowsColumns = rowScrollRegion ? selection.SelectedRows : selection.SelectedColumns;

			// Check if the item is not contained in selection.
			if (!SpreadsheetUtilities.Contains(selectedRowsColumns, position.Index))
			{
				// A header outside the current selection replaces it with that whole row or column
				// across the available range. The active cell goes to the first index shown in the
				// adjacent region.
				SpreadsheetCellRange range = rowScrollRegion
				? new SpreadsheetCellRange(position.Index, selection.AvailableColumnRange.Start,
					position.Index, selection.AvailableColumnRange.End)
				: new SpreadsheetCellRange(selection.AvailableRowRange.Start, position.Index,
					selection.AvailableRowRange.End, position.Index);

				SpreadsheetCell activeCell = rowScrollRegion
					? new SpreadsheetCell(position.Index, otherRegion.StartIndex)
					: new SpreadsheetCell(otherRegion.StartIndex, position.Index);

				if (!selection.ResetSelection(range, activeCell, false))
					return false;
			}

			var rootPanel = this._rootPanel;

			if (rootPanel == null)
				return false;

			var panel = rootPanel.GetPanel(scrollRegion);

			if (panel == null)
				return false;

			var menuArea = rowScrollRegion ? SpreadsheetContextMenuArea.Row : SpreadsheetContextMenuArea.Column;

			return this._contextMenuHelper.ShowContextMenu(menuArea, false, PlacementMode.RelativePoint, panel, new Rect(relativePoint.X, relativePoint.Y, 0, 0), null);
		}

		/// <summary>
		/// Both pointer coordinates are divided by the row region's zoom to find the cell under the
		/// pointer. If that cell is outside the selection, it becomes the new selection before the
		/// menu area is chosen.
		/// </summary>
		internal bool ShowContextMenu(SpreadsheetPane pane, Point relativePoint)
		{
			// If an editor is in edit mode with uncommitted value, commit it.
			if (!this.TryExitEditMode(true))
				return false;

			double zoom = pane.RowScrollRegion.ZoomLevel;

			WorksheetItemPosition row = pane.RowScrollRegion.GetItemFromRelativeOffset(relativePoint.Y / zoom);
			WorksheetItemPosition column = pane.ColumnScrollRegion.GetItemFromRelativeOffset(relativePoint.X / zoom);

			SpreadsheetCell location = new SpreadsheetCell(row.Index, column.Index);

			// If location not in selection set selection to it first.
			SpreadsheetSelection selection = pane.ActiveSelection;

			if (!selection.Contains(location))
				if (!selection.ResetSelection(location))
					return false;

			// If the selection is all rows show the row menu, if all columns
			// show the column menu, otherwise show the pane menu.
			SpreadsheetContextMenuArea menuArea = GetCellContextMenuArea(selection);

			var rootPanel = this._rootPanel;

			if (rootPanel == null)
				return false;

			var panel = rootPanel.GetPanel(pane);

			if (panel == null)
				return false;

			return this._contextMenuHelper.ShowContextMenu(menuArea, false, PlacementMode.RelativePoint, panel, new Rect(relativePoint.X, relativePoint.Y, 0, 0), null);
		}

		#endregion // ShowContextMenu

		#region SuspendSynchronization

		/// <summary>
		/// Calls can nest; each one needs a matching ResumeSynchronization before verification runs
		/// again.
		/// </summary>
		internal void SuspendSynchronization()
		{
			this._suspendSynchronizationCount++;
		}

		#endregion // SuspendSynchronization

		#region TryExitEditMode

		/// <summary>
		/// Returns true only when no cell edit or tab edit remains. A tab whose ExitEditMode
		/// returns true while TabInEdit is still set counts as a failure.
		/// </summary>
		internal bool TryExitEditMode(bool acceptChanges)
		{
			if (this.IsInEditMode)
			{
				if (!this._editHelper.EndEdit(acceptChanges ? SpreadsheetCellExitModeAction.CommitValue : SpreadsheetCellExitModeAction.CancelValue, false))
					return false;
			}

			if (this._tabInEdit != null)
			{
				if (!this._tabInEdit.ExitEditMode(false, false, false))
					return false;
				else if (this._tabInEdit != null)
					return false;
			}

			return true;
		}

		#endregion // TryExitEditMode

		#region VerifyState

		/// <summary>
		/// Skips the call while suspended or while verification is under way. Otherwise it suspends
		/// around VerifyStateImpl, so nested calls defer. The Resume in finally may call
		/// VerifyStateImpl again when the count returns to zero, unless IsVerifyingState is set
		/// then.
		/// </summary>
		internal void VerifyState()
		{
			// When suspended we should have delayed this until the synchronization is resumed.
			//
			if (this.IsSynchronizationSuspended || this.GetFlag(XamSpreadsheet.InternalFlags.IsVerifyingState))
				return;

			try
			{
				this.SuspendSynchronization();
				this.VerifyStateImpl();
			}
			finally
			{
				this.ResumeSynchronization();
			}
		}

        #endregion // VerifyState

        #endregion //Methods

        #region Private Methods

        #region AutoFitRowsOrColumns

        /// <summary>
        /// The operation label matches the axis, so undo history records an autofit of rows or of
        /// columns.
        /// </summary>
        private void AutoFitRowsOrColumns(bool rows)
		{
			SpreadsheetTransactionOperation op = rows ? SpreadsheetTransactionOperation.AutoFitRows : SpreadsheetTransactionOperation.AutoFitColumns;

			this.ExecuteActionWithUndo(op, () =>
			{
				this._sheetManager.AutoSizeRowsOrColumns(rows);
			});
		}
		#endregion //AutoFitRowsOrColumns	

		#region CancelPendingActiveCellValueChange

		/// <summary>
		/// The field is cleared before Item1.Cancel runs, so a call made during cancellation finds
		/// nothing pending and does not cancel twice.
		/// </summary>
		private void CancelPendingActiveCellValueChange()
		{
			var pending = this._asyncPendingActiveCellValueChange;

			if (pending != null)
			{
				this._asyncPendingActiveCellValueChange = null;
				pending.Item1.Cancel();
			}
		}

		#endregion // CancelPendingActiveCellValueChange

		#region CanOpenHyperlink

		/// <summary>
		/// True only for a single selected range that is the active cell alone, or the cell range
		/// containing the active cell, when that cell has a hyperlink.
		/// </summary>
		private bool CanOpenHyperlink()
		{
			if (this._sheetManager != null)
			{
				var pane = this._sheetManager.ActivePane;
				if (pane != null)
				{
					var selection = pane.ActiveSelection;
					if (selection.CellRanges.Count == 1)
					{
						var range = selection.CellRanges[0];
						var activeCell = selection.ActiveCell;
						if (range.IsSingleCell || selection.GetCellRange(activeCell) == range)
						{
							var row = this._sheetManager.Worksheet.Rows.GetIfCreated(activeCell.Row);
							return null != this._sheetManager.Worksheet.GetCellHyperlink(row, activeCell.Row, activeCell.Column);
						}
					}
				}
			}

			return false;
		}

		#endregion //CanOpenHyperlink

		#region ClearCellContents

		/// <summary>
		/// The permission check runs before the transaction, so a refused clear adds nothing to
		/// undo history.
		/// </summary>
		private void ClearCellContents()
		{
			if (!this._sheetManager.VerifyClearContentsOfSelectionIsAllowed())
				return;

			this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.ClearCellContents, () =>
			{
				this._sheetManager.ClearCellContents(SpreadsheetUserPromptTrigger.ClearCellContentError, false, null, null);
			}, useSelectionRangesAsTargetRanges: true);
		}

		#endregion //ClearCellContents

		#region ClearUndoHistory

		internal void ClearUndoHistory(UndoManager manager)
		{
			this.ClearUndoHistory(manager, this.Workbook);
		}

		/// <summary>
		/// Removes every undo unit whose target is the given workbook; a null workbook removes
		/// nothing.
		/// </summary>
		internal void ClearUndoHistory(UndoManager manager, Workbook workbook)
		{
			if (workbook == null)
				return;

			manager.RemoveAll(u => u.Target == workbook, true);
		}

		/// <summary>
		/// Removes only units that implement IWorksheetUndoUnit and belong to this worksheet.
		/// </summary>
		internal void ClearUndoHistory(Worksheet worksheet)
		{
			UndoManager manager = this.UndoManager;

			if (worksheet != null)
			{
				manager.RemoveAll(u =>
				{
					var worksheetUnit = u as IWorksheetUndoUnit;
					return worksheetUnit != null && worksheetUnit.Worksheet == worksheet;
				}, true);
			}
		}

		#endregion //ClearUndoHistory

		#region CopyToClipboard

		/// <summary>
		/// Copies the current selection to the clipboard
		/// </summary>
		/// <param name="cut">Indicates whether a cut operation (read/write) or a copy operation (read only) is being performed.</param>
		private void CopyToClipboard(bool cut)
		{
			// A cut is refused when the selection meets merged cells. A copy is refused only when
			// more than one range is selected and any of them meets merged cells. A cut also has
			// to pass VerifyCutIsAllowed.
			if (cut)
			{
				if (this._sheetManager.DoesSelectionIntersectMergedCells(false, true, null))
					return;
			}
			else
			{
				var activePane = this._sheetManager.ActivePane;
				var selection = activePane != null ? activePane.Selection : null;

				// when copying, multiple ranges may not intersect merged cells.
				if (selection != null && selection.CellRanges.Count > 1 && this._sheetManager.DoesSelectionIntersectMergedCells(false, true, null))
					return;
			}

			if (cut && !this._sheetManager.VerifyCutIsAllowed())
				return;

			var data = new Primitives.WorkbookDataObjectManager(this.Workbook);

			// Handlers are attached before data.CopyToClipboard because the data object is created
			// here and raises these events during that call.
			data.Copying += (o, e) =>
			{
				var d = new DataObjectCopyingEventArgs(e.DataObject, e.IsDragDrop);
				this.RaiseEvent(d);

				// see if the event cancelled the operation
				if (d.CommandCancelled)
				{
					e.Cancel = true;
					return;
				}

				// if we're cutting the content, then attempt to clear the contents
				if (cut)
				{
					// Starts as Cancelled, so if the action throws, ExecuteActionWithUndo catches
					// it and the copy is still cancelled below.
					SpreadsheetOperationResult result = SpreadsheetOperationResult.Cancelled;

					this.ExecuteActionWithUndo(SpreadsheetTransactionOperation.Cut, () =>
					{
						result = this._sheetManager.ClearCellContents(SpreadsheetUserPromptTrigger.ClearCellContentError, false, null, null);

						if (result == SpreadsheetOperationResult.Success)
						{
							// After a successful clear, row heights and column widths are reset,
							// and only conditional formats are cleared; names and tables are kept.
							this._sheetManager.ResetRowHeights(true);
							this._sheetManager.ResetColumnWidths(true);

                            bool clearNames = false;
                            bool clearTables = false;
                            bool clearConditionalFormats = true;
                            this._sheetManager.ClearFormats(clearNames, clearTables, clearConditionalFormats);

						}
					}, useSelectionRangesAsTargetRanges: true);

					if (result != SpreadsheetOperationResult.Success)
						e.Cancel = true;
				}
			};

			data.SettingData += new EventHandler<Primitives.WorkbookDataObjectSettingDataEventArgs>((o, e) =>
			{
				var d = new DataObjectSettingDataEventArgs(e.DataObject, e.Format);
				this.RaiseEvent(d);

				// see if the event cancelled the operation
				if (d.CommandCancelled)
					e.Cancel = true;
			});

			data.Error += new EventHandler<Primitives.WorkbookSerializationErrorEventArgs>((o, e) =>
			{
				// An invalid multiple-range selection gets its own prompt trigger; any other
				// serialization error is reported as a general paste error with the exception
				// message.
				SpreadsheetUserPromptTrigger? trigger = null;

				if (e.Exception is Primitives.InvalidMultipleRangeSelection)
					trigger = SpreadsheetUserPromptTrigger.CopyInvalidRanges;

				SpreadsheetUserPromptInfo info = trigger != null ?
					new SpreadsheetUserPromptInfo(trigger.Value, null, e.Exception, null, false) :
					new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.PasteError, SpreadsheetUtilities.GetResourceString("PasteError_General_Message", e.Exception.Message), e.Exception, null, false);

				this.OnUserPrompt(info);
			});

			data.CopyToClipboard();
		}

		#endregion //CopyToClipboard

		#region DirtyActiveSelectionCellFormat

		/// <summary>
		/// Queues format-change and formula-bar checks and marks the cached format of the active
		/// selection as stale, so it is read again.
		/// </summary>
		private void DirtyActiveSelectionCellFormat()
		{
			this.QueueInvalidation(InternalFlags.NeedsFormatChangeNotification | InternalFlags.NeedsFormulaBarValueVerification);
			this._activeSelectionCellFormat.Dirty(false);
		}

        #endregion // DirtyActiveSelectionCellFormat

        #region ExecuteActionWithUndo
        /// <summary>
        /// Runs the action directly when undo is off; otherwise it runs inside a transaction. With
        /// an active pane and restoreSelectionOnUndo set, the selection is captured before the
        /// action so undo can restore it through SetSelectionImpl. Explicit affectedRanges take
        /// precedence over the selection ranges. Any exception is reported as a General prompt and
        /// not rethrown.
        /// </summary>
        internal void ExecuteActionWithUndo(SpreadsheetTransactionOperation operation, Action action, SpreadsheetCellRange[] affectedRanges = null, bool useSelectionRangesAsTargetRanges = false, string additionalInfoForUndo = null, bool restoreSelectionOnUndo = true)
        {
			try
			{
				if (this.GetFlag(XamSpreadsheet.InternalFlags.IsUndoEnabled))
				{
					Synetors.Undo.UndoTransaction transaction = null;
					SpreadsheetPane pane = this.ActivePane;
					if (pane != null && restoreSelectionOnUndo)
					{
						SpreadsheetSelection selection = pane.Selection;
						SpreadsheetCellRange[] ranges = selection.CellRanges.ToArray();
						if (affectedRanges == null)
						{
							if (useSelectionRangesAsTargetRanges)
								affectedRanges = ranges;
						}
						SelectionSnapshot snapshot = new SelectionSnapshot(this._sheetManager.Worksheet, ranges, selection.ActiveCell, selection.ActiveCellRangeIndex);
						transaction = new SpreadsheetSelectionUndoTransaction(this, this._sheetManager.Worksheet, operation, additionalInfoForUndo, affectedRanges, snapshot, (s, v) => this.SetSelectionImpl(s, v));
					}
					else
					{
						if (pane != null && affectedRanges == null)
						{
							if (useSelectionRangesAsTargetRanges)
								affectedRanges = pane.Selection.CellRanges.ToArray();
						}
						transaction = new SpreadsheetUndoTransaction(this, this._sheetManager.Worksheet, operation, additionalInfoForUndo, affectedRanges);
					}
					this._cachedUndoManager.ExecuteInTransaction(transaction, action);
				}
				else
				{
					action();
				}
			}
			catch (Exception ex)
			{
				this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.General, null, ex, operation, false));
			}
		}
        #endregion

        #region ExecuteTabAction

		// There's no scenario where we would undo the worksheet selection
		// when it's changed via the tabs so we can safely just execute the
		// command without trying to attach it to undo.
		//
		private void ExecuteTabAction(Primitives.SheetTabAction action)
		{
			// A tab still being renamed must leave edit mode before any tab action runs.
			if (this.TabInEdit != null)
			{
				if (!this.TabInEdit.ExitEditMode(false, false, false))
					return;
			}

			var promptType = action;

			// Deleting worksheets needs confirmation; a true prompt result means the user
			// cancelled.
			if (promptType == Primitives.SheetTabAction.DeleteWorksheets)
			{
				if (this.OnUserPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.DeletingWorksheets, null, null, null, true)))
					return;
			}

			this._tabManager.Execute(action);
		}
        #endregion //ExecuteTabAction

        #region GetCellContextMenuArea

        /// <summary>
        /// Rows take precedence over columns, and columns over cells. Example: with whole rows
        /// selected, the row menu is shown even if columns are also selected.
        /// </summary>
        private static SpreadsheetContextMenuArea GetCellContextMenuArea(SpreadsheetSelection selection)
		{
			SpreadsheetContextMenuArea menuArea;

			// If the selection is all rows show the row menu, if all columns
			// show the column menu, otherwise show the pane menu.
			if (selection.CellRanges.Count > 1)
				menuArea = SpreadsheetContextMenuArea.Cell;

			if (selection.SelectedRows.Count > 0)
				menuArea = SpreadsheetContextMenuArea.Row;
			else if (selection.SelectedColumns.Count > 0)
				menuArea = SpreadsheetContextMenuArea.Column;
			else
				menuArea = SpreadsheetContextMenuArea.Cell;
			return menuArea;
		}

        #endregion //GetCellContextMenuArea

        #region GetCommandParameter
        /// <summary>
        /// Only a SpreadsheetCommandSource receives the control itself as its parameter; other
        /// sources get null.
        /// </summary>
        private object GetCommandParameter(CommandSource source)
		{
			if (source.Command is Primitives.SpreadsheetCommandSource)
				return this;

			return null;
		}
		#endregion // GetCommandParameter

		#region GetCurrentState

		/// <summary>
		/// Builds a mask from the command's disallowed and required state bits, so only the states
		/// that matter to that command are evaluated. A command with no definition uses a fixed
		/// mask instead.
		/// </summary>
		private SpreadsheetStates GetCurrentState(SpreadsheetCommandType command, object commandParameter)
		{
			var definition = this._commands.GetDefinition(command);
			SpreadsheetStates state = (SpreadsheetStates)(definition == null ? 0xFFFFFFFFL : definition._disallowedState | definition._requiredState);
			return this.GetCurrentState(state, commandParameter);
		}

		#endregion // GetCurrentState

		#endregion //Private Methods

		#endregion //Internal Members
	}
}
