/*
 * Turns keyboard events for the syntax editor into editing and navigation commands. OnKeyDown maps
 * keys and modifier combinations onto the view's selection manager, caret and scroll manager. When
 * the document is writable, it turns Enter, Escape, Backspace and Tab into one-character strings
 * and sends them to ProcessText, the same method OnTextInput uses for typed text. ProcessText
 * chooses one action: replace the selection, indent or outdent lines, insert or overtype at the
 * caret, open a line above or below, delete backward, or cancel a drag or selection. Both entry
 * points stop early in design mode, and OnKeyDown also stops while an IME composition is active.
 */
using System;
using System.Windows.Input;
using Synetors.Documents;
using Synetors.Documents.Parsing;
using System.Windows.Threading;
using Synetors.Windows.Ime;
using System.ComponentModel;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Holds no editing state of its own; every handler reads the document, caret and selection
	/// afresh from the view and editor captured by the constructor.
	/// </summary>
	internal class ViewKeyboardHandler
	{
		private readonly char TABCHAR = '\t';
		/// <summary>
		/// ProcessText compares the first character of its text against this ASCII escape code, so
		/// the Escape key and typed text go through the same method.
		/// </summary>
		private readonly char ESCAPECHAR = (char)27;
		private readonly char SPACECHAR = ' ';
		/// <summary>
		/// Initializes a new instance of the ViewKeyboardHandler class.
		/// </summary>
		internal ViewKeyboardHandler(EditorDocumentView documentView)
		{
			// Both the view and its SyntaxEditor are checked here because the handlers use the
			// editor and the view's caret and selection manager without checking them again.
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;
		}

		#region Properties

		#region DocumentView

		/// <summary>
		/// Set only by the constructor; SyntaxEditor below is the same view's editor, cached
		/// alongside it.
		/// </summary>
		private EditorDocumentView DocumentView
		{
			get;
			set;
		}

		#endregion //DocumentView

		#region SyntaxEditor

		private XamSyntaxEditor SyntaxEditor
		{
			get;
			set;
		}

		#endregion //SyntaxEditor

		#endregion //Properties


		#region Methods

		#region OnKeyDown

		/// <summary>
		/// The only result is e.Handled; keys or modifier states that match no branch leave it
		/// unset so the event keeps routing.
		/// </summary>
		internal void OnKeyDown(ref KeyEventArgs e)
		{
			if (DesignerProperties.GetIsInDesignMode(this.SyntaxEditor))
				return;

			EditorDocumentView docView = this.DocumentView;
			Caret caret = docView.Caret;
			ViewSelectionManager selMgr = docView.SelectionManager;
			XamSyntaxEditor ctrl = this.SyntaxEditor;
			TextDocument textDoc = ctrl.Document;

			ImeDebugHelpers.WriteImeDebugMessage("@@@@   In ViewKeyboardHandler.OnKeyDown. Key = '" + e.Key + "'", ((IImeEditor)docView.Presenter).DebugId);

			if (docView.ImeEditorHelperState.IsInComposition)
			{
				// Ignore all key events that are sent once the text compositioning process has started.
				return;
			}


			switch (e.Key)
			{
				case Key.Enter:
				case Key.Escape:
				case Key.Back:
					{
						if (textDoc != null && !textDoc.IsReadOnly)
						{
							// Enter becomes CR LF, which ProcessText swaps for the document's own
							// newline sequence. Handled is set even when ProcessText returns
							// false, as it does for Escape.
							string textVal = "";
							if (e.Key == Key.Enter)
							{
								textVal = "\r\n";
							}
							else if (e.Key == Key.Escape)
								textVal = new string(this.ESCAPECHAR, 1);
							else if (e.Key == Key.Back)
								textVal = new string('\x08', 1);

							this.ProcessText(textVal);
							e.Handled = true;
						}
						break;
					}
				case Key.C:
					{
						// Ctrl+C copies; without Ctrl or without a document the key is left
						// unhandled.
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && textDoc != null)
						{
							selMgr.Copy();
							e.Handled = true;
						}
						break;
					}

				case Key.V:
					{
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && textDoc != null)
						{
							selMgr.Paste();
							e.Handled = true;
						}
						break;
					}

				case Key.Insert:
					{
						// Shift+Insert pastes and Ctrl+Insert copies. Any other state, including
						// having no document, toggles TextUpdateMode: OverType becomes Insert and
						// every other mode becomes OverType. The key is left unhandled in that
						// last case.
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None) && textDoc != null)
						{
							selMgr.Paste();
							e.Handled = true;
						}
						else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && textDoc != null)
						{
							selMgr.Copy();
							e.Handled = true;

						}
						else
						{
							ctrl.TextUpdateMode = ctrl.TextUpdateMode == EditorDocumentViewTextUpdateMode.OverType ? EditorDocumentViewTextUpdateMode.Insert : EditorDocumentViewTextUpdateMode.OverType;
						}
						break;
					}

				case Key.Up:
				case Key.Down:
					{

						// Shift, no modifier, and Ctrl are tried in that order. Ctrl delegates to
						// ProcessCtrlUpDownHelper, which scrolls the view and moves the caret only
						// if it leaves the visible lines. Handled is set afterwards even when no
						// branch ran.
						if (e.Key == Key.Up)
						{
							if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
							{
								selMgr.SelectUp();
							}
							else if (PresentationUtilities.IsModifierPressed(ModifierKeys.None, ModifierKeys.None))
							{
								selMgr.MoveUp();
							}
							else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
							{
								ProcessCtrlUpDownHelper(true, docView, textDoc, caret);
							}
						}
						else
						{
							if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
							{
								selMgr.SelectDown();
							}
							else if (PresentationUtilities.IsModifierPressed(ModifierKeys.None, ModifierKeys.None))
							{
								selMgr.MoveDown();
							}
							else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
							{
								ProcessCtrlUpDownHelper(false, docView, textDoc, caret);
							}
						}

						e.Handled = true;

						break;
					}

				case Key.Left:
				case Key.Right:
					{
						// Tested in the order Ctrl, Shift, Ctrl+Shift, then the unmodified
						// fallback; the first test that passes chooses between word and character
						// moves or selections.
						bool anyModKeysDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
						bool shiftKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None);
						bool shiftAndCtrlKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);

						if (e.Key == Key.Left)
						{
							if (anyModKeysDown)
							{
								selMgr.MoveToPreviousWord();
							}
							else if (shiftKeyDown)
							{
								selMgr.SelectPreviousCharacter();
							}
							else if (shiftAndCtrlKeyDown)
							{
								selMgr.SelectPreviousWord();
							}
							else
							{
								selMgr.MoveToPreviousCharacter();
							}
						}
						else
						{
							if (anyModKeysDown)
							{
								selMgr.MoveToNextWord();
							}
							else if (shiftKeyDown)
							{
								selMgr.SelectNextCharacter();
							}
							else if (shiftAndCtrlKeyDown)
							{
								selMgr.SelectNextWord();
							}
							else
							{
								selMgr.MoveToNextCharacter();
							}

						}

						e.Handled = true;

						break;
					}

				case Key.Prior:
				case Key.Next:
					{
						bool anyModKeysDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
						bool shiftKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None);
						bool shiftAndCtrlKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);

						// Unlike Left and Right, Shift is tested before Ctrl here. The fallback
						// with no match moves a whole page up or down.
						if (e.Key == Key.Prior)
						{
							if (shiftKeyDown)
							{
								selMgr.SelectPageUp();
							}
							else if (anyModKeysDown)
							{
								selMgr.MoveToTopOfPage();
							}
							else if (shiftAndCtrlKeyDown)
							{
								selMgr.SelectToTopOfPage();
							}
							else
							{
								selMgr.MovePageUp();
							}
						}
						else
						{
							if (shiftKeyDown)
							{
								selMgr.SelectPageDown();
							}
							else if (anyModKeysDown)
							{
								selMgr.MoveToBottomOfPage();
							}
							else if (shiftAndCtrlKeyDown)
							{
								selMgr.SelectToBottomOfPage();
							}
							else
							{
								selMgr.MovePageDown();
							}
						}

						e.Handled = true;
						break;

					}
				case Key.Delete:
					{
						if (textDoc != null && !textDoc.IsReadOnly)
						{
							if (PresentationUtilities.IsModifierPressed(ModifierKeys.None, ModifierKeys.None))
							{
								selMgr.DeleteCurrentCharacter();
							}
							else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
							{
								selMgr.DeleteToEndOfCurrentWord();
							}

							e.Handled = true;
						}
						break;
					}
				case Key.Home:
					{
						bool anyModKeysDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
						bool shiftKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None);
						bool shiftAndCtrlKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);
						// Reads the current snapshot so the first non-whitespace token of the
						// caret's line can be located.
						TextDocumentSnapshot point = textDoc.CurrentSnapshot;

						if (anyModKeysDown)
						{
							selMgr.MoveToStartOfDocument();
						}
						else
						{
							// For a line "    foo" this location is character 4. A caret at 4 goes
							// to the start of the line, and a caret anywhere else goes to 4, so
							// repeated Home presses alternate between the two positions.
							TextLocation worstCaseStartOfText = SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(point, caret.TextLocation.Line);

							if (shiftKeyDown)
							{
								// When the selection began in the whitespace, the SelectToFirstNonWhitespaceOnLine cannot grow the selection,
								// because there is no text selected. However, when pressing SHIFT+HOME when the selection began in the whitespace,
								// we should select to the start of the line.
								TextLocation loc = caret.TextLocation;
								if (loc.Character == worstCaseStartOfText.Character)
									selMgr.SelectToStartOfLine();
								else
									selMgr.SelectToFirstNonWhitespaceOnLine();
							}
							else if (shiftAndCtrlKeyDown)
							{
								selMgr.SelectToStartOfDocument();
							}
							else
							{
								// Plain Home drops any selection before moving, so the move does
								// not extend it.
								if (selMgr.SelectionLength > 0)
									selMgr.CancelCurrentSelection(true);

								if (caret.TextLocation.Character == worstCaseStartOfText.Character)
									selMgr.MoveToStartOfLine();
								else
									selMgr.MoveToFirstNonWhitespaceOnLine();
							}
						}

						e.Handled = true;
						break;
					}
				case Key.End:
					{
						bool anyModKeysDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
						bool shiftKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None);
						bool shiftAndCtrlKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);

						// Ctrl without Shift cancels the selection and jumps to the document end.
						// Shift without Ctrl extends the selection to the line end.
						if (anyModKeysDown && (shiftKeyDown == false))
						{
							if (selMgr.SelectionLength > 0)
								selMgr.CancelCurrentSelection(false);

							selMgr.MoveToEndOfDocument();
						}
						else if ((anyModKeysDown == false) && (shiftKeyDown != false))
						{
							selMgr.SelectToEndOfLine();
						}
						else
						{
							// Reached for Ctrl+Shift and for no modifiers; in both cases the
							// selection is cancelled first, then Ctrl+Shift selects to the
							// document end and anything else moves to the line end.
							if (selMgr.SelectionLength > 0)
								selMgr.CancelCurrentSelection(false);

							if (shiftAndCtrlKeyDown)
								selMgr.SelectToEndOfDocument();
							else
								selMgr.MoveToEndOfLine();
						}

						e.Handled = true;
						break;
					}

				case Key.A:
					{
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && textDoc != null)
						{
							selMgr.SelectAll();

							e.Handled = true;
						}
						break;
					}

				case Key.Z:
					{
						// Undo and Redo need Ctrl and a writable document; otherwise Z and Y fall
						// through unhandled.
						if (textDoc != null && !textDoc.IsReadOnly && (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None)) && textDoc != null)
						{
							selMgr.Undo();
							e.Handled = true;
						}
						break;
					}
				case Key.Y:
					{
						if (textDoc != null && !textDoc.IsReadOnly && PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && ((textDoc != null)))
						{
							selMgr.Redo();
							e.Handled = true;
						}
						break;
					}
				case Key.Tab:
					{
						if (textDoc != null && !textDoc.IsReadOnly)
						{
							// Handled mirrors ProcessText, so a Tab it declines, for example when
							// AcceptsTab is false, stays unhandled.
							e.Handled = this.ProcessText(TABCHAR.ToString());
						}
						break;
					}
				case Key.X:
					{
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None) && textDoc != null)
						{
							selMgr.Cut();
							e.Handled = true;
						}
						break;
					}
				case Key.U:
					{
						// Ctrl is tested before Ctrl+Shift: the first lowercases the selection,
						// the second uppercases it. Both need a writable document.
						bool bCtrlPressed = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
						bool bCtrlShiftPressed = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);

						if (textDoc != null && !textDoc.IsReadOnly)
						{
							if (bCtrlPressed == true)
							{
								selMgr.ConvertToLowercase();
								e.Handled = true;

							}
							else if (bCtrlShiftPressed == true)
							{
								selMgr.ConvertToUppercase();
								e.Handled = true;
							}

						}

						break;
					}
			} // switch (e.Key)

		}

		#endregion //OnKeyDown	

		#region OnTextInput

		/// <summary>
		/// Marks the composition handled only when the string overload consumed its text.
		/// </summary>
		internal void OnTextInput(ref TextCompositionEventArgs e)
		{
			e.Handled = this.OnTextInput(e.Text);
		}

		/// <summary>
		/// Returns false without editing in design mode, for null or empty text, or when there is
		/// no document or it is read-only; otherwise it returns ProcessText's result.
		/// </summary>
		internal bool OnTextInput(string text)
		{
			XamSyntaxEditor ctrl = this.SyntaxEditor;

			if (DesignerProperties.GetIsInDesignMode(ctrl))
				return false;

			TextDocument textDoc = ctrl.Document;

			// Only proceed if the document is not read only
			if (string.IsNullOrEmpty(text) || textDoc == null || textDoc.IsReadOnly)
				return false;

			if (text == "\t")
			{
				// TickCount is in milliseconds, and Math.Abs keeps the difference non-negative. A
				// Tab arriving within 100 ms of the presenter gaining focus is returned unhandled
				// and not inserted.
				int deltaMilliseconds = Math.Abs(System.Environment.TickCount - this.DocumentView.Presenter.LastGotFocusTickCount);

				if (deltaMilliseconds < 100)
				{
					return false;
				}
			}

			return this.ProcessText(text);
		}

		#endregion // OnTextInput

		#region GetColumnFromCharacterOffset

		/// <summary>
		/// Returns the visual column just after character characterOffset, expanding each tab to
		/// the next multiple of TabExtent. Example with TabExtent 4 and text "a\tb", offset 1: 'a'
		/// gives column 1, the tab jumps to 4, result 4. An offset of -1 runs no iterations and
		/// returns 0.
		/// </summary>
		private int GetColumnFromCharacterOffset(string text, int characterOffset)
		{
			int tabExtent = this.DocumentView.Document.TabExtent;
			int column = 0;

			// The bound is inclusive, so characterOffset must be below text.Length.
			for (int i = 0; i <= characterOffset; ++i)
			{
				if (text[i] == TABCHAR)
				{
					// Both branches land on the next multiple of tabExtent: from 0 or 3 the column
					// becomes 4, from 4 it becomes 8.
					if (column < tabExtent)
					{
						column += (tabExtent - column);
					}
					else
					{
						column += tabExtent - (column % tabExtent);
					}
				}
				else
				{
					column++;
				}
			}

			return column;
		}

		#endregion //GetColumnFromCharacterOffset	

		#region ProcessCtrlUpDownHelper

		/// <summary>
		/// Scrolls one line, then defers the caret check to the next LayoutChanged, because the
		/// first and last visible line numbers reflect the scroll only after layout.
		/// </summary>
		private void ProcessCtrlUpDownHelper(bool up, EditorDocumentView documentView, TextDocument document, Caret caret)
		{
			if (up)
			{
				documentView.ScrollManager.ScrollLineUp();
			}
			else
			{
				documentView.ScrollManager.ScrollLineDown();
			}

			// Declared as null first so the anonymous handler can refer to itself when it
			// unsubscribes.
			EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
			layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
			{
				// The caret may hold a point from an older snapshot, so it is translated before
				// its line is compared with the visible range.
				SnapshotPoint p = caret.SnapshotPoint.TranslateTo(document.CurrentSnapshot, PointTrackingMode.Positive);
				TextLocation loc = p.GetTextLocation();

				// If the caret crossed the top of the visible area, move it down.
				if (loc.Line < documentView.FirstVisibleLineNumber)
				{
					if (documentView.SelectionManager.SelectionLength > 0)
						documentView.SelectionManager.CancelCurrentSelection(true);

					// Keeps the caret's preferred character position, clamped by
					// EnsureTextLocationIsValid in case the target line is shorter.
					caret.SetSnapshotPoint(SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.FirstVisibleLineNumber, caret.PreferredCharacterPosition)), true);
				}
				// If the caret crossed the bottom of the visible area, move it up.
				else if (loc.Line > documentView.LastVisibleLineNumber)
				{
					if (documentView.SelectionManager.SelectionLength > 0)
						documentView.SelectionManager.CancelCurrentSelection(true);

					caret.SetSnapshotPoint(SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.LastVisibleLineNumber, caret.PreferredCharacterPosition)), true);
				}

				// Removes itself after one run, so each Ctrl+Up or Ctrl+Down adjusts the caret
				// exactly once.
				documentView.LayoutChanged -= layoutChanged;
			};

			documentView.LayoutChanged += layoutChanged;
		}

		#endregion //ProcessCtrlUpDownHelper

		#region ProcessShiftTabHelper

		/// <summary>
		/// Shift+Tab with no selection deletes the run of spaces and tabs just left of the caret,
		/// back to the previous tab stop. Example with TabExtent 4 and a caret at 6 after six
		/// spaces: two spaces at characters 4 and 5 are removed, leaving the caret at column 4.
		/// </summary>
		private void ProcessShiftTabHelper(EditorDocumentView documentView, TextDocument document,
			Caret caret, SnapshotLineInfo lineInfo)
		{
			int tabExtent = document.TabExtent;

			// Get the character offset of the caret within the line.
			int lineCharacterOffset = caret.SnapshotPoint.GetTextLocation().Character;

			string text = lineInfo.GetText(false);

			// Count the # of characters to the left of the line that are whitespace and delete as many
			// as we can to get to the next tab stop; e.g. remove all whitespace characters between iLinePos - 1
			// and the next lower value that's multiple of tabExtent.
			int spacesToRemove = 0;
			int charPos = lineCharacterOffset - 1;
			int startingCharPos = 0;
			int column = this.GetColumnFromCharacterOffset(text, charPos);
			bool reachedTabStop = false;

			// Stops at the line start, at the first non-whitespace character, or once the column
			// before charPos is a tab stop; startingCharPos tracks the leftmost character to
			// delete.
			while (charPos >= 0 && reachedTabStop == false)
			{
				char ch = text[charPos];

				if (ch == TABCHAR)
				{
					spacesToRemove++;
					startingCharPos = charPos;
					charPos--;
				}
				else if (ch == SPACECHAR)
				{
					spacesToRemove++;
					startingCharPos = charPos;
					charPos--;
				}
				else
					break;

				// After decrementing, the column is measured up to the new charPos, which is where
				// the caret would sit if the run were deleted.
				column = this.GetColumnFromCharacterOffset(text, charPos);
				reachedTabStop = (column % tabExtent) == 0;
			}


			if (spacesToRemove > 0)
			{
				// A caret already at a tab stop or after non-whitespace removes nothing.
				SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", lineInfo.OverallOffset + startingCharPos, spacesToRemove);
			}
		}


		#endregion //ProcessShiftTabHelper

		#region ProcessText

		/// <summary>
		/// Returns true when the text was applied as an edit or a backspace. It returns false for
		/// Escape and for characters it does not handle, such as Tab when AcceptsTab is false,
		/// because tab is a control character and not a separator.
		/// </summary>
		private bool ProcessText(string text)
		{
			EditorDocumentView documentView = this.DocumentView;
			Caret caret = documentView.Caret;
			XamSyntaxEditor ctrl = this.SyntaxEditor;
			TextDocument textDoc = ctrl.Document;

			// first make sure the caret's snapshot point is up to date
			caret.SetSnapshotPoint(caret.SnapshotPoint.TranslateTo(textDoc.CurrentSnapshot, PointTrackingMode.Positive), false);

			TextLocation tl = caret.TextLocation;

			// The line's OverallOffset plus the caret's character gives the document offset for
			// inserts and overtypes.
			SnapshotLineInfo lineInfo = textDoc.CurrentSnapshot.LineFromIndex(tl.Line);

			// need to provide support for \n by itself
			bool newLinePressed = false;
			if (text == "\r" || text == "\n" || text == "\r\n" || text == "\n\r")
			{
				// Any single CR, LF or either pair is replaced with the document's configured
				// newline characters.
				text = TextDocumentUtilities.GetNewLineChars(textDoc.NewLineSequence);
				newLinePressed = true;
			}

			// text must be non-empty here; both callers only pass non-empty strings.
			char firstCharacter = text[0];

			// Ctrl and Ctrl+Shift matter only for newlines, where they open a line above or below
			// instead of splitting the current one.
			bool ctrlKeyPressed = newLinePressed && PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
			bool ctrlShiftKeyPressed = newLinePressed && PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None);

			// if we are entering any kind of character then delete any selected text, if any
			// Tabs also should replace selected texts. 
			if ((Char.IsLetterOrDigit(firstCharacter) || Char.IsPunctuation(firstCharacter) ||
				Char.IsSeparator(firstCharacter) || Char.IsSymbol(firstCharacter)
				|| newLinePressed
				|| (firstCharacter == TABCHAR && ctrl.AcceptsTab)))
			{
				// With a selection, ordinary text replaces it. Ctrl+Enter and Ctrl+Shift+Enter
				// skip this branch and cancel the selection further down.
				if (documentView.SelectionManager.SelectionLength > 0 && ctrlKeyPressed == false && ctrlShiftKeyPressed == false)
				{

					if (firstCharacter == TABCHAR)
					{
						// A Tab with a selection does not replace it: Shift outdents and plain Tab
						// indents every line the selection spans, starting from its normalized
						// start.
						ViewSelectionManager selMgr = documentView.SelectionManager;
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
							textDoc.OutdentLines(selMgr.SelectionStartNormalized.GetTextLocation().Line, selMgr.TotalLinesSpannedBySelection);
						else
						{
							// IsLineIndentingInProgress is true only for the duration of
							// IndentLines.
							documentView.IsLineIndentingInProgress = true;

							try
							{
								textDoc.IndentLines(selMgr.SelectionStartNormalized.GetTextLocation().Line, selMgr.TotalLinesSpannedBySelection);
							}
							finally
							{
								// Make sure our property gets set back to false, if there is an
								// exception or not.
								documentView.IsLineIndentingInProgress = false;
							}
						}
					}
					else
					{
						// Replaces the selected text with the typed text.
						documentView.SelectionManager.SelectedText = text;
					}
				}
				else
				{
					// Handle shift-tab
					if (firstCharacter == TABCHAR)
					{
						if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
						{
							ProcessShiftTabHelper(documentView, textDoc, caret, lineInfo);
						}
						else if (textDoc.TabEntryBehavior == Synetors.Documents.TabEntryBehavior.InsertSpaces)
						{
							// Pads to the next tab stop using the caret's character offset. With
							// TabExtent 4, offset 2 gets 2 spaces and offset 6 gets 4 - 6 % 4 = 2
							// spaces.
							int tabExtent = textDoc.TabExtent;

							// Insert space to next tab
							int lineCharacterOffset = caret.SnapshotPoint.GetTextLocation().Character;
							int spacesToInsert = 0;

							// If the tabExtent is greater than character position, we
							// need to insert spaces from char pos - tabExtent
							if (lineCharacterOffset < tabExtent)
							{
								spacesToInsert = tabExtent - lineCharacterOffset;
							}
							// What we really want is mod characterpos with tabExtent
							else
							{
								spacesToInsert = tabExtent - (lineCharacterOffset % tabExtent);
							}

							// Insert the spaces
							if (ctrl.TextUpdateMode == EditorDocumentViewTextUpdateMode.Insert)
								SyntaxEditorUtilities.InsertTextHelper(documentView, textDoc, caret.SnapshotPoint, "".PadRight(spacesToInsert), lineInfo.OverallOffset + tl.Character);
							else
								SyntaxEditorUtilities.ReplaceTextHelper(documentView, textDoc, caret.SnapshotPoint, "".PadRight(spacesToInsert), lineInfo.OverallOffset + tl.Character, 1);
						}
						else
						{
							// TabEntryBehavior is not InsertSpaces here, so the tab character
							// itself is inserted, or replaces one character in overtype mode.
							if (ctrl.TextUpdateMode == EditorDocumentViewTextUpdateMode.Insert)
								SyntaxEditorUtilities.InsertTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset + tl.Character);
							else
								SyntaxEditorUtilities.ReplaceTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset + tl.Character, 1);
						}
					}
					else if (ctrlKeyPressed || ctrlShiftKeyPressed)
					{
						// Ctrl+Enter inserts a newline at the start of the caret's line, then puts
						// the caret at column 0 of the line above where it now sits, clamped to a
						// valid location.
						documentView.SelectionManager.CancelCurrentSelection(true);
						if (ctrlKeyPressed == true)
						{
							// Insert a new line before the current line and put the caret there
							SyntaxEditorUtilities.InsertTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset);
							TextLocation tlc = caret.TextLocation;
							TextLocation newLoc = new TextLocation(tlc.Line - 1, 0);
							newLoc = SyntaxEditorUtilities.EnsureTextLocationIsValid(textDoc.CurrentSnapshot, newLoc);
							caret.SetSnapshotPoint(newLoc, true);
						}
						else
						{
							// Insert a new line after the current line and put the caret there
							SyntaxEditorUtilities.InsertTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset + lineInfo.Length);
							// Ctrl+Shift+Enter inserts a newline at the end of the current line,
							// then moves the caret to column 0 of the next line.
							TextLocation newLoc = new TextLocation(caret.TextLocation.Line + 1, 0);
							newLoc = SyntaxEditorUtilities.EnsureTextLocationIsValid(textDoc.CurrentSnapshot, newLoc);
							caret.SetSnapshotPoint(newLoc, true);
						}
					}
					else
					{
						// A newline always inserts, even in overtype mode; other text replaces one
						// character in overtype.
						if (newLinePressed || ctrl.TextUpdateMode == EditorDocumentViewTextUpdateMode.Insert)
						    SyntaxEditorUtilities.InsertTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset + tl.Character);
						else
							SyntaxEditorUtilities.ReplaceTextHelper(documentView, textDoc, caret.SnapshotPoint, text, lineInfo.OverallOffset + tl.Character, 1);
					}
				}

				// After a newline the caret is at or near column 0, so the horizontal scroll is
				// reset.
				if (newLinePressed)
					documentView.HorizontalLineOffset = 0.0;

				return true;
			}

			// in the case of a backspace, remove the previous character
			if ((int)firstCharacter == 8)
			{
				// Backspace with no modifiers deletes one character and Ctrl+Backspace deletes
				// back to the start of the word. true is returned even when neither branch ran.
				if (PresentationUtilities.IsModifierPressed(ModifierKeys.None, ModifierKeys.None))
				{
					documentView.SelectionManager.DeletePreviousCharacter();
				}
				else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
				{
					documentView.SelectionManager.DeleteToBeginningOfCurrentWord();
				}
				return true;
			}

			if (firstCharacter == ESCAPECHAR)
			{
				// Escape cancels a drag in progress first, otherwise an existing selection. Every
				// Escape path returns false.
				if (ctrl.SelectionDragManager.IsDragInProgress)
				{
					ctrl.SelectionDragManager.CancelDrag();
					return false;
				}
				else if (documentView.SelectionManager.SelectionLength > 0)
				{
					documentView.SelectionManager.CancelCurrentSelection(true);
					return false;
				}
			}

			return false;
		}




		#endregion //ProcessText	

		#endregion //Methods

	}
}
