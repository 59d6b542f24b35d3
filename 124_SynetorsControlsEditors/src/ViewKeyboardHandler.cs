/*
 * Turns WPF key presses and text input on a syntax editor's document view into caret moves,
 * selection changes and text edits. OnKeyDown dispatches on the key and then on the held
 * modifiers. It sends navigation, clipboard, undo and case commands to the view's selection
 * manager, and turns Return, Escape, Backspace and Tab into control strings for ProcessText.
 * OnTextInput sends composed text through the same ProcessText, which inserts, replaces, indents
 * or deletes at the caret according to the selection, Inline or Overtype mode, tab settings and
 * modifiers. Both entry points return at once in design mode and report what they did through the
 * event's Handled flag. The private helpers expand tabs into columns, remove whitespace for
 * Shift+Tab and pull the caret back into view after Ctrl+Up or Ctrl+Down scrolling.
 */
using System;
using Synetors.Controls.Interactions;
using System.Windows.Input;
using System.Windows;
using Synetors.Documents;
using Synetors.SyntaxParsing;
using System.ComponentModel;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// One instance serves a single document view and keeps nothing between events beyond the view
    /// and editor it was built with, so each event is decided from the current caret, selection,
    /// document and modifier keys.
    /// </summary>
    internal class ViewKeyboardHandler
    {
        #region Member Variables
        /// <summary>
        /// Compared against line characters when expanding tabs into columns and when walking back
        /// over whitespace for Shift+Tab, and against the first input character in ProcessText.
        /// </summary>
        private readonly char TABCHAR = '\t';
        /// <summary>
        /// The ASCII escape control character; OnKeyDown turns the Escape key into this
        /// one-character string so that ProcessText can recognise it and cancel a drag or a
        /// selection.
        /// </summary>
        private readonly char ESCAPECHAR = (char)0x001B;
        /// <summary>
        /// Treated like a tab by ProcessShiftTabHelper: both count as removable whitespace to the
        /// left of the caret.
        /// </summary>
        private readonly char SPACECHAR = ' ';
        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Both the view and its SyntaxEditor go through ValidateNotNull before either is stored,
        /// so the handlers read them without null checks; the editor is taken from the view once
        /// and not re-read later.
        /// </summary>
        internal ViewKeyboardHandler(EditorDocumentView documentView)
        {
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");
            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Set only in the constructor; every handler reaches the caret, selection manager and
        /// scroll manager through this view.
        /// </summary>
        private EditorDocumentView DocumentView { get; set; }
        /// <summary>
        /// Supplies Document, TextUpdateMode, AcceptsTab and the drag manager; the document is
        /// re-read from it on each event and null-checked on most paths.
        /// </summary>
        private XamSyntaxEditor SyntaxEditor { get; set; }
        #endregion Properties

        #region Methods

        #region Internal
        /// <summary>
        /// Maps one key press to a selection-manager command or to a ProcessText call, choosing by
        /// key first and then by modifiers tested in the order written, so the first matching
        /// branch wins. Only Handled is changed on the event; unlisted keys, and listed keys whose
        /// conditions fail, are left for other handlers.
        /// </summary>
        internal void OnKeyDown(ref KeyEventArgs e)
        {
            // In the designer nothing is moved or edited and the event is left untouched.
            if (DesignerProperties.GetIsInDesignMode(this.SyntaxEditor))
            {
                return;
            }

            EditorDocumentView documentView = this.DocumentView;
            Caret caret = documentView.Caret;
            ViewSelectionManager selectionManager = documentView.SelectionManager;
            XamSyntaxEditor editor = this.SyntaxEditor;
            TextDocument document = editor.Document;

            switch (e.Key)
            {
                case Key.Back:
                case Key.Return:
                case Key.Escape:
                    // Without a document, or with a read-only one, these three keys stay
                    // unhandled. Each key becomes a control string or newline pair so that keyed
                    // and typed input share one path through ProcessText.
                    if (document != null && !document.IsReadOnly)
                    {
                        // Every branch below overwrites this, so ProcessText never gets an empty
                        // string from here, which matters because it reads text[0].
                        string text = "";
                        if (e.Key == Key.Return)
                        {
                            // ProcessText swaps this pair for the document's own NewLineSequence
                            // before inserting.
                            text = "\r\n";
                        }
                        else if (e.Key == Key.Escape)
                        {
                            text = new string(ESCAPECHAR, 1);
                        }
                        else if (e.Key == Key.Back)
                        {
                            // The ASCII backspace control character, which ProcessText turns into
                            // a previous-character or previous-word delete.
                            text = new string((char)0x0008, 1);
                        }
                        this.ProcessText(text);
                        // Set even when ProcessText returns false, as it does for Escape, so
                        // Escape is still marked handled on this path.
                        e.Handled = true;
                    }
                    break;
                // Shift+Insert pastes and Ctrl+Insert copies when a document exists. Any other
                // combination flips the editor between Inline and Overtype, and that flip needs no
                // document. ProcessText reads this mode to choose between inserting and replacing
                // the character at the caret.
                case Key.Insert:
                    if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift) && document != null)
                    {
                        //paste
                        selectionManager.Paste();
                        e.Handled = true;
                    }
                    else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control) && document != null)
                    {
                        //copy
                        selectionManager.Copy();
                        e.Handled = true;
                    }
                    else
                    {
                        //switch inline/overtype modes
                        editor.TextUpdateMode = editor.TextUpdateMode == EditorDocumentViewTextUpdateMode.Overtype ? EditorDocumentViewTextUpdateMode.Inline : EditorDocumentViewTextUpdateMode.Overtype;
                    }
                    break;
                // Shift extends the selection by a line, no modifier moves the caret, and Ctrl
                // scrolls the view by a line, moving the caret only if it leaves the visible
                // lines. Handled is set for every combination, including ones no branch matches.
                case Key.Up:
                case Key.Down:
                    if (e.Key == Key.Up)
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift))
                        {
                            selectionManager.SelectUp();
                        }
                        else if (PresentationUtilities.IsModifierPressed(ModifierKeys.None))
                        {
                            selectionManager.MoveUp();
                        }
                        else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                        {
                            this.ProcessCtrlUpDownHelper(true, documentView, document, caret);
                        }
                    }
                    else
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift))
                        {
                            selectionManager.SelectDown();
                        }
                        else if (PresentationUtilities.IsModifierPressed(ModifierKeys.None))
                        {
                            selectionManager.MoveDown();
                        }
                        else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                        {
                            this.ProcessCtrlUpDownHelper(false, documentView, document, caret);
                        }
                    }
                    e.Handled = true;
                    break;

                case Key.Left:
                case Key.Right:
                    // Declared in this section but reassigned in later cases, since all sections
                    // of a switch share one scope. Ctrl is tested before Shift and Ctrl+Shift, so
                    // the earlier test takes priority when more than one could match.
                    bool ctrlKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);
                    bool shiftKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift);
                    bool ctrlAndShiftKeys = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift);

                    if (e.Key == Key.Left)
                    {
                        if (ctrlKey)
                        {
                            selectionManager.MoveToPreviousWord();
                        }
                        else if (shiftKey)
                        {
                            selectionManager.SelectPreviousCharacter();
                        }
                        else if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectPreviousWord();
                        }
                        else
                        {
                            selectionManager.MoveToPreviousCharacter();
                        }
                    }
                    else
                    {
                        if (ctrlKey)
                        {
                            selectionManager.MoveToNextWord();
                        }
                        else if (shiftKey)
                        {
                            selectionManager.SelectNextCharacter();
                        }
                        else if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectNextWord();
                        }
                        else
                        {
                            selectionManager.MoveToNextCharacter();
                        }
                    }
                    e.Handled = true;
                    break;
                // Key.Prior and Key.Next are Page Up and Page Down. Unlike Left and Right, Shift
                // is tested before Ctrl here.
                case Key.Prior:
                case Key.Next:
                    ctrlKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);
                    shiftKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift);
                    ctrlAndShiftKeys = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift);

                    if (e.Key == Key.Prior)
                    {
                        if (shiftKey)
                        {
                            selectionManager.SelectPageUp();
                        }
                        else if (ctrlKey)
                        {
                            selectionManager.MoveToTopOfPage();
                        }
                        else if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectToTopOfPage();
                        }
                        else
                        {
                            selectionManager.MovePageUp();
                        }
                    }
                    else
                    {
                        if (shiftKey)
                        {
                            selectionManager.SelectPageDown();
                        }
                        else if (ctrlKey)
                        {
                            selectionManager.MoveToBottomOfPage();
                        }
                        else if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectToBottomOfPage();
                        }
                        else
                        {
                            selectionManager.MovePageDown();
                        }
                    }
                    e.Handled = true;
                    break;
                case Key.Delete:
                    // Requires an editable document; after that Handled is set even when the
                    // modifiers match neither branch and nothing is deleted.
                    if (document != null && !document.IsReadOnly)
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.None))
                        {
                            selectionManager.DeleteCurrentCharacter();
                        }
                        else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                        {
                            selectionManager.DeleteToEndOfCurrentWord();
                        }
                        e.Handled = true;
                    }
                    break;
                // A two-position Home: Ctrl jumps to the document start, while Home and Shift+Home
                // alternate between the first non-whitespace character and column 0.
                case Key.Home:
                    ctrlKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);
                    shiftKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift);
                    ctrlAndShiftKeys = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift);

                    // Without a document Home is left unhandled, as with the other editing keys.
                    if (document == null)
                    {
                        break;
                    }
                    TextDocumentSnapshot snapshot = document.CurrentSnapshot;
                    if (ctrlKey)
                    {
                        selectionManager.MoveToStartOfDocument();
                    }
                    else
                    {
                        // Found on the caret's line in the current snapshot. For the line "
                        // foo" with the caret at 7, the first non-whitespace character is at 4, so
                        // plain Home moves to 4; pressed again with the caret at 4, the positions
                        // match and it moves to column 0.
                        TextLocation firstNonWhitespaceLocation = SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(snapshot, caret.TextLocation.Line);

                        if (shiftKey)
                        {
                            TextLocation caretLocation = caret.TextLocation;
                            // Same toggle as plain Home, but extending the selection: from the
                            // first non-whitespace character it selects to column 0, and from
                            // anywhere else to the first non-whitespace character.
                            if (caretLocation.Character == firstNonWhitespaceLocation.Character)
                            {
                                selectionManager.SelectToStartOfLine();
                            }
                            else
                            {
                                selectionManager.SelectToFirstNonWhitespaceOnLine();
                            }
                        }
                        else if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectToStartOfDocument();
                        }
                        else
                        {
                            // Any existing selection is dropped before the caret moves, so plain
                            // Home collapses it rather than extending it.
                            if (selectionManager.SelectionLength > 0)
                            {
                                selectionManager.CancelCurrentSelection(true);
                            }
                            if (caret.TextLocation.Character == firstNonWhitespaceLocation.Character)
                            {
                                selectionManager.MoveToStartOfLine();
                            }
                            else
                            {
                                selectionManager.MoveToFirstNonWhitespaceOnLine();
                            }
                        }
                    }
                    e.Handled = true;
                    break;
                // Unlike Home, End has no document check. Ctrl alone clears any selection and goes
                // to the document end, and Shift alone selects to the line end. Every other
                // combination clears the selection first, then selects to the document end for
                // Ctrl+Shift or moves to the line end.
                case Key.End:
                    ctrlKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);
                    shiftKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift);
                    ctrlAndShiftKeys = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift);

                    if (ctrlKey && !shiftKey)
                    {
                        if (selectionManager.SelectionLength > 0)
                        {
                            selectionManager.CancelCurrentSelection(false);
                        }
                        selectionManager.MoveToEndOfDocument();
                    }
                    else if (!ctrlKey && shiftKey)
                    {
                        selectionManager.SelectToEndOfLine();
                    }
                    else
                    {
                        if (selectionManager.SelectionLength > 0)
                        {
                            selectionManager.CancelCurrentSelection(false);
                        }
                        if (ctrlAndShiftKeys)
                        {
                            selectionManager.SelectToEndOfDocument();
                        }
                        else
                        {
                            selectionManager.MoveToEndOfLine();
                        }
                    }
                    e.Handled = true;
                    break;
                case Key.Tab:
                    if (document != null && !document.IsReadOnly)
                    {
                        // Handled follows ProcessText, which returns false when the editor's
                        // AcceptsTab is off, so in that case the Tab key is left unhandled.
                        e.Handled = this.ProcessText(new string(this.TABCHAR, 1));
                    }
                    break;
                // Ctrl+X cuts, Ctrl+A selects all, Ctrl+C copies and Ctrl+V pastes whenever a
                // document exists; these four do not test IsReadOnly here.
                case Key.X:
                    if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                    {
                        if (document != null)
                        {
                            selectionManager.Cut();
                            e.Handled = true;
                        }
                    }
                    break;
                case Key.A:
                    if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                    {
                        if (document != null)
                        {
                            selectionManager.SelectAll();
                            e.Handled = true;
                        }
                    }
                    break;
                case Key.Z:
                    // Undo and Redo run only for an editable document and only with Ctrl.
                    if (document != null && !document.IsReadOnly)
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                        {
                            if (document != null)
                            {
                                selectionManager.Undo();
                                e.Handled = true;
                            }
                        }
                    }
                    break;
                case Key.Y:
                    if (document != null && !document.IsReadOnly)
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                        {
                            if (document != null)
                            {
                                selectionManager.Redo();
                                e.Handled = true;
                            }
                        }
                    }
                    break;
                case Key.C:
                    if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                    {
                        if (document != null)
                        {
                            selectionManager.Copy();
                            e.Handled = true;
                        }
                    }
                    break;
                case Key.V:
                    if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                    {
                        if (document != null)
                        {
                            selectionManager.Paste();
                            e.Handled = true;
                        }
                    }
                    break;
                case Key.U:
                    // Ctrl lowercases and Ctrl+Shift uppercases, with Ctrl tested first; other
                    // modifiers leave the event unhandled.
                    if (document != null && !document.IsReadOnly)
                    {
                        bool ctrlKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control);
                        bool ctrlShiftKeyDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift);

                        if (ctrlKeyDown)
                        {
                            selectionManager.ConvertToLowercase();
                            e.Handled = true;
                        }
                        else if (ctrlShiftKeyDown)
                        {
                            selectionManager.ConvertToUppercase();
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes composed text, such as typed characters, to ProcessText, and its return value
        /// becomes Handled. Empty text, a missing document or a read-only document are skipped, and
        /// the empty check matters because ProcessText reads the first character.
        /// </summary>
        internal void OnTextInput(ref TextCompositionEventArgs e)
        {
            XamSyntaxEditor editor = this.SyntaxEditor;
            if (DesignerProperties.GetIsInDesignMode(editor))
            {
                return;
            }

            TextDocument document = editor.Document;
            if (!string.IsNullOrEmpty(e.Text) && document != null && !document.IsReadOnly)
            {
                e.Handled = this.ProcessText(e.Text);
            }
        }
        #endregion Internal

        #region Private
        /// <summary>
        /// Returns the visual column just after the character at characterOffset, expanding each
        /// tab to the next multiple of TabExtent and counting every other character as one column.
        /// characterOffset must be below the text length; an offset of -1 skips the loop and yields
        /// column 0.
        /// </summary>
        private int GetColumnFromCharacterOffset(string text, int characterOffset)
        {
            int tabExtent = this.DocumentView.Document.TabExtent;
            int textLength = text.Length;
            int currentColumn = 0;
            // Note the use of <= instead of just <, because some of the callers of this method 
            // rely on the functionality only available when <= is used.
            for (int i = 0; i <= characterOffset; i++)
            {
                // Both branches advance to the next tab stop, and the first is the same formula
                // while the column is still below one tab width. With TabExtent 4 and text "a\tb",
                // offset 1 gives 1 after 'a', then the tab adds 3 for column 4; a tab at column 0
                // adds the full 4, and one at column 5 adds 4 - 1 = 3 for column 8.
                if (text[i] == this.TABCHAR)
                {
                    if (currentColumn < tabExtent)
                    {
                        currentColumn += tabExtent - currentColumn;
                    }
                    else
                    {
                        currentColumn += tabExtent - (currentColumn % tabExtent);
                    }
                }
                else
                {
                    currentColumn++;
                }
            }
            return currentColumn;
        }

        /// <summary>
        /// Handles Ctrl+Up and Ctrl+Down by scrolling one line, then waiting for the view's next
        /// layout change to check whether the caret has left the visible lines.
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

            //after scrolling, make sure we don't need to sync the caret position or any selected rows.
            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            // Declared as null first so that the lambda can name itself and unsubscribe at its
            // end, which makes it run for one layout change only. A caret above the first visible
            // line moves onto that line, and one below the last visible line moves onto that one.
            // It keeps PreferredCharacterPosition, clamped through EnsureTextLocationIsValid, and
            // any selection is cancelled first. A caret still in view is left alone.
            layoutChanged = (sender, args) =>
            {
                // The caret's point may belong to an older snapshot, so it is translated before
                // its line is compared with the visible range.
                SnapshotPoint snapshotPoint = caret.SnapshotPoint.TranslateTo(document.CurrentSnapshot);
                TextLocation currentTextLocation = snapshotPoint.GetTextLocation();
                if (currentTextLocation.Line < documentView.FirstVisibleLineNumber)
                {
                    //out of the view
                    if (documentView.SelectionManager.SelectionLength > 0)
                    {
                        documentView.SelectionManager.CancelCurrentSelection(true);
                    }
                    caret.SetSnapshotPoint(SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.FirstVisibleLineNumber, caret.PreferredCharacterPosition)), true);
                }
                else if (currentTextLocation.Line > documentView.LastVisibleLineNumber)
                {
                    //out of the view
                    if (documentView.SelectionManager.SelectionLength > 0)
                    {
                        documentView.SelectionManager.CancelCurrentSelection(true);
                    }
                    caret.SetSnapshotPoint(SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.LastVisibleLineNumber, caret.PreferredCharacterPosition)), true);
                }
                documentView.LayoutChanged -= layoutChanged;
            };
            documentView.LayoutChanged += layoutChanged;
        }

        /// <summary>
        /// Removes the spaces and tabs directly left of the caret, walking back until it meets a
        /// non-whitespace character, the start of the line or a tab stop. With TabExtent 4, the
        /// line "        x" and the caret at 8, offsets 7, 6, 5 and 4 are taken in turn; the column
        /// of offset 3 is then 4, a multiple of 4, so four spaces go. With "\t\t" and the caret at
        /// 2, one tab is removed.
        /// </summary>
        private void ProcessShiftTabHelper(EditorDocumentView documentView, TextDocument document, Caret caret, SnapshotLineInfo lineInfo)
        {
            int tabSize = document.TabExtent;
            int caretLocation = caret.SnapshotPoint.GetTextLocation().Character;
            string textOnLine = lineInfo.GetText();
            int numCharactersToRemove = 0;
            // Starts at the character just before the caret; a caret at column 0 gives -1, the
            // loop never runs and nothing is removed.
            int index = caretLocation - 1;
            int firstWhiteSpaceOffset = 0;
            int currentColumn = this.GetColumnFromCharacterOffset(textOnLine, index);

            bool foundNewLineBoundary = false;
            while (index >= 0 && !foundNewLineBoundary)
            {
                char charAtOffset = textOnLine[index];
                if (charAtOffset == TABCHAR)
                {
                    numCharactersToRemove++;
                    firstWhiteSpaceOffset = index;
                    index--;
                }
                else if (charAtOffset == SPACECHAR)
                {
                    numCharactersToRemove++;
                    firstWhiteSpaceOffset = index;
                    index--;
                }
                else
                {
                    break;
                }

                // The column after the character now at index is where the remaining text would
                // end; once that lands on a tab stop the walk stops. When index reaches -1 the
                // column is 0, which also counts as a stop.
                currentColumn = this.GetColumnFromCharacterOffset(textOnLine, index);
                foundNewLineBoundary = ((currentColumn % tabSize) == 0);
            }

            if (numCharactersToRemove > 0)
            {
                // The taken characters form one run from firstWhiteSpaceOffset up to the caret, so
                // a single replace with empty text at the line start's document offset plus that
                // position deletes them.
                SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", lineInfo.OverallOffset + firstWhiteSpaceOffset, numCharactersToRemove);
            }
        }

        /// <summary>
        /// Applies one piece of text at the caret and reports whether it handled it: true for
        /// printable characters, newlines, accepted tabs and backspace, and false for Escape and
        /// anything else. The caret is first moved to the current snapshot so that the line info
        /// and offsets taken from it match the document being edited.
        /// </summary>
        private bool ProcessText(string text)
        {
            EditorDocumentView documentView = this.DocumentView;
            Caret caret = documentView.Caret;
            XamSyntaxEditor editor = this.SyntaxEditor;
            TextDocument document = editor.Document;

            //make sure our snapshotpoint is the current one
            caret.SetSnapshotPoint(caret.SnapshotPoint.TranslateTo(document.CurrentSnapshot), false);
            TextLocation caretTextLocation = caret.TextLocation;
            // OverallOffset, the document offset of this line's start, is added to a character
            // position on the line by each insert or replace below.
            SnapshotLineInfo lineInfo = document.CurrentSnapshot.LineFromIndex(caretTextLocation.Line);

            //special case for \r but not \n because on windows, the \r comes in first, so handle it separately to make sure we use the right newline sequence
            bool isEnterKey = false;
            if (text == "\r" || text == "\n" || text == "\r\n" || text == "\n\r")
            {
                text = TextDocumentUtilities.GetNewLineChars(document.NewLineSequence);
                isEnterKey = true;
            }
            // Only the first character picks the path, so multi-character composed text is
            // classified by its first character; callers pass non-empty text.
            char c = text[0];
            // Ctrl+Enter and Ctrl+Shift+Enter open a new line instead of splitting the current
            // one, and they bypass selection replacement.
            bool isEnterWithCtrl = (isEnterKey && PresentationUtilities.IsModifierPressed(ModifierKeys.Control));
            bool isEnterWithCtrlShift = (isEnterKey && PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift));
            // A space passes as a separator. Tab, backspace and Escape are control characters that
            // pass only through their own tests: Tab here when AcceptsTab is on, and backspace and
            // Escape in the later branches.
            if (char.IsLetterOrDigit(c) || char.IsPunctuation(c) || char.IsSeparator(c) || char.IsSymbol(c) || isEnterKey || (c == TABCHAR && editor.AcceptsTab))
            {
                //replace the selected text
                if (documentView.SelectionManager.SelectionLength > 0 && !isEnterWithCtrl && !isEnterWithCtrlShift)
                {
                    // With a selection, Tab does not replace the text: Shift+Tab outdents and Tab
                    // indents every line the selection spans, starting from the line of its
                    // normalized start.
                    if (c == TABCHAR)
                    {
                        ViewSelectionManager selectionManager = documentView.SelectionManager;
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift))
                        {
                            document.OutdentLines(selectionManager.SelectionStartNormalized.GetTextLocation().Line, selectionManager.TotalLinesSpannedBySelection);
                        }
                        else
                        {
                            // The view flag is raised only around IndentLines and cleared in
                            // finally, so an exception from indenting still resets it.
                            documentView.IsLineIndentingInProgress = true;
                            try
                            {
                                document.IndentLines(selectionManager.SelectionStartNormalized.GetTextLocation().Line, selectionManager.TotalLinesSpannedBySelection);
                            }
                            finally
                            {
                                documentView.IsLineIndentingInProgress = false;
                            }
                        }
                    }
                    else
                    {
                        // Any other accepted text, including a plain newline, overwrites the
                        // selection.
                        documentView.SelectionManager.SelectedText = text;
                    }

                }
                else //two cases: 1. append to the end of the line; 2. insert in the middle of the text
                {
                    if (c == TABCHAR)
                    {
                        if (PresentationUtilities.IsModifierPressed(ModifierKeys.Shift))
                        {
                            //need to remove any leading spaces/tabs
                            this.ProcessShiftTabHelper(documentView, document, caret, lineInfo);
                        }
                        else if (document.TabEntryBehavior == TabEntryBehavior.Tabwise)
                        {
                            //figure out how many characters to add to reach the next tab break
                            int tabExtent = document.TabExtent;
                            // The position is the character index on the line, not a tab-expanded
                            // column. With TabExtent 4, a caret at 6 gets 4 - 6 % 4 = 2 spaces and
                            // a caret at 0 gets 4; the two branches agree below one tab width.
                            int currentColumn = caret.SnapshotPoint.GetTextLocation().Character;
                            int charsToAdd = 0;
                            if (currentColumn < tabExtent)
                            {
                                charsToAdd = tabExtent - currentColumn;
                            }
                            else
                            {
                                charsToAdd = tabExtent - (currentColumn % tabExtent);
                            }

                            // Inline mode inserts the spaces at the caret; Overtype replaces one
                            // character at the caret with them.
                            if (editor.TextUpdateMode == EditorDocumentViewTextUpdateMode.Inline)
                            {
                                SyntaxEditorUtilities.InsertTextHelper(documentView, document, caret.SnapshotPoint, "".PadRight(charsToAdd), lineInfo.OverallOffset + caretTextLocation.Character);
                            }
                            else
                            {
                                SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "".PadRight(charsToAdd), lineInfo.OverallOffset + caretTextLocation.Character, 1);
                            }
                        }
                        else
                        {
                            // When TabEntryBehavior is not Tabwise, the literal tab character is
                            // inserted or overtyped.
                            if (editor.TextUpdateMode == EditorDocumentViewTextUpdateMode.Inline)
                            {
                                SyntaxEditorUtilities.InsertTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset + caretTextLocation.Character);
                            }
                            else
                            {
                                SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset + caretTextLocation.Character, 1);
                            }
                        }
                    }
                    else if (isEnterWithCtrl || isEnterWithCtrlShift)
                    {
                        // Any selection is cancelled, because this path inserts a line rather than
                        // replacing the selected text.
                        documentView.SelectionManager.CancelCurrentSelection(true);

                        //insert a new line above/below the current line and move to that line
                        if (isEnterWithCtrl)
                        {
                            // Ctrl+Enter inserts the newline at the start of the caret's line. It
                            // then sets the caret to column 0 of the line before the one the caret
                            // reports after the insert, clamped to a valid location.
                            SyntaxEditorUtilities.InsertTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset);
                            TextLocation location = caret.TextLocation;
                            TextLocation newLocation = new TextLocation(location.Line - 1, 0);
                            newLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, newLocation);
                            caret.SetSnapshotPoint(newLocation, true);
                        }
                        else
                        {
                            // Ctrl+Shift+Enter inserts at OverallOffset plus Length. It then
                            // places the caret at column 0 of the line after the one it reports,
                            // clamped to a valid location.
                            SyntaxEditorUtilities.InsertTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset + lineInfo.Length);
                            TextLocation newLocation = new TextLocation(caret.TextLocation.Line + 1, 0);
                            newLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, newLocation);
                            caret.SetSnapshotPoint(newLocation, true);
                        }
                    }
                    else
                    {
                        // Ordinary characters and plain Enter are inserted at the caret in Inline
                        // mode, or replace one character at the caret in Overtype mode.
                        if (editor.TextUpdateMode == EditorDocumentViewTextUpdateMode.Inline)
                        {
                            SyntaxEditorUtilities.InsertTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset + caretTextLocation.Character);
                        }
                        else
                        {
                            SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, text, lineInfo.OverallOffset + caretTextLocation.Character, 1);
                        }
                    }
                }

                //horizontal scrolling might cause us to lose our position, so reset it
                if (isEnterKey)
                {
                    documentView.HorizontalLineOffset = 0;
                }
                // Returned for every accepted character even when no text changed, as with
                // Shift+Tab at column 0.
                return true;
            }
            else if (c == (char)0x0008)
            {
                // No modifier deletes one character back, and Ctrl deletes back to the start of
                // the word; other modifiers delete nothing, but the key still counts as handled.
                if (PresentationUtilities.IsModifierPressed(ModifierKeys.None))
                {
                    documentView.SelectionManager.DeletePreviousCharacter();
                }
                else if (PresentationUtilities.IsModifierPressed(ModifierKeys.Control))
                {
                    documentView.SelectionManager.DeleteToBeginningOfCurrentWord();
                }
                return true;
            }
            else if (c == ESCAPECHAR)
            {
                // Escape first cancels an active drag, and only without one does it cancel the
                // selection; either way this branch falls through to return false.
                if (editor.SelectionDragManager.IsDragInProgress)
                {
                    //we're currently dragging, so cancel it
                    editor.SelectionDragManager.CancelDrag();
                }
                else if (documentView.SelectionManager.SelectionLength > 0)
                {
                    //we have a selection, so cancel it
                    documentView.SelectionManager.CancelCurrentSelection(true);
                }
            }

            // Reached for Escape and for control characters not recognised above, so OnTextInput
            // leaves such input unhandled.
            return false;
        }
        #endregion Private
        #endregion Methods
    }
}
