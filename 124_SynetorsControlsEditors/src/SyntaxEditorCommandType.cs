namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the commands that may be invoked by using the <see cref="XamSyntaxEditor.ExecuteCommand"/> method.
    /// </summary>
    public enum SyntaxEditorCommandType
    {
        /// <summary>
        /// Cuts the selected text from the document.
        /// </summary>
        Cut,

        /// <summary>
        /// Copies the selected text in a document to an internal clipboard.
        /// </summary>
        Copy,

        /// <summary>
        /// Pastes the contents of the internal clipboard to the document.
        /// </summary>
        Paste,

        /// <summary>
        /// Reverses the last user action.
        /// </summary>
        Undo,

        /// <summary>
        /// Reapplies the last user action that was reversed.
        /// </summary>
        Redo,

        /// <summary>
        /// Splits the <see cref="EditorDocumentView">document view</see> with the focus vertically.
        /// </summary>
        SplitEditAreaVertically,

        /// <summary>
        /// Splits the <see cref="EditorDocumentView">document view</see> with the focus horizontally.
        /// </summary>
        SplitEditAreaHorizontally,

        /// <summary>
        /// Removes the current editor area split on the <see cref="EditorDocumentView"/> with the focus.
        /// </summary>
        RemoveSplitFromEditArea,

        /// <summary>
        /// Sets the <see cref="EditorDocumentView.SplitOptions"/> property to <see cref="EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly"/>.
        /// </summary>
        AllowEditAreaVerticalSplits,

        /// <summary>
        /// Sets the <see cref="EditorDocumentView.SplitOptions"/> property to <see cref="EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly"/>.
        /// </summary>
        AllowEditAreaHorizontalSplits,

        /// <summary>
        /// Sets the <see cref="EditorDocumentView.SplitOptions"/> property to <see cref="EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits"/>.
        /// </summary>
        AllowEditAreaVerticalAndHorizontalSplits,

        /// <summary>
        /// Sets the <see cref="EditorDocumentView.SplitOptions"/> property to <see cref="EditorDocumentViewSplitOptions.SplittingNotAllowed"/>.
        /// </summary>
        DoNotAllowEditAreaSplitting,

        /// <summary>
        /// Increases the indentation for each selected line.
        /// </summary>
        IncreaseIndent,

        /// <summary>
        /// Decreases the indentation for each selected line.
        /// </summary>
        DecreaseIndent,

        /// <summary>
        /// Converts the currently selected text to lowercase.
        /// </summary>
        ConvertToLowercase,

        /// <summary>
        /// Converts the currently selected text to uppercase.
        /// </summary>
        ConvertToUppercase,

        /// <summary>
        /// Deletes the character after the caret.
        /// </summary>
        DeleteCurrentCharacter,

        /// <summary>
        /// Deletes the character before the caret.
        /// </summary>
        DeletePreviousCharacter,

        /// <summary>
        /// Deletes the characters from the caret to the beginning of the current word.
        /// </summary>
        DeleteToBeginningOfCurrentWord,

        /// <summary>
        /// Deletes the characters from the caret to the end of the current word.
        /// </summary>
        DeleteToEndOfCurrentWord,

        /// <summary>
        /// Moves the caret to the next <see cref="TextViewLineRange"/> below the one the caret is currently on.
        /// </summary>
        MoveDown,

        /// <summary>
        /// Moves the caret to a <see cref="TextViewLineRange"/> on the last "page" below the one the caret is currently on.
        /// </summary>
        MovePageDown,

        /// <summary>
        /// Moves the caret to a <see cref="TextViewLineRange"/> on the first "page" above the one the caret is currently on.
        /// </summary>
        MovePageUp,

        /// <summary>
        /// Moves the caret to the <see cref="TextViewLineRange"/> at the bottom boundary of the visible "page."
        /// </summary>
        MoveToBottomOfPage,

        /// <summary>
        /// Moves the caret to the next character.
        /// </summary>
        MoveToNextCharacter,

        /// <summary>
        /// Moves the caret to the next word.
        /// </summary>
        MoveToNextWord,

        /// <summary>
        /// Moves the caret to the previous character.
        /// </summary>
        MoveToPreviousCharacter,

        /// <summary>
        /// Moves the caret to the previous word.
        /// </summary>
        MoveToPreviousWord,

        /// <summary>
        /// Moves the caret to the end of the document.
        /// </summary>
        MoveToEndOfDocument,

        /// <summary>
        /// Moves the caret to the end of the current <see cref="TextViewLineRange"/>.
        /// </summary>
        MoveToEndOfLine,

        /// <summary>
        /// Moves the caret to the first non-whitespace character on the current <see cref="TextViewLineRange"/>, or if limited by the IndentStaticEnabled property, to the first character after the indentation point.
        /// </summary>
        MoveToFirstNonWhitespaceOnLine,

        /// <summary>
        /// Moves the caret to the beginning of the document.
        /// </summary>
        MoveToStartOfDocument,

        /// <summary>
        /// Moves the caret to the start of the current <see cref="TextViewLineRange"/>.
        /// </summary>
        MoveToStartOfLine,

        /// <summary>
        /// Moves the caret to the <see cref="TextViewLineRange"/> at the upper boundary of the visible "page."
        /// </summary>
        MoveToTopOfPage,

        /// <summary>
        /// Moves the caret to the previous <see cref="TextViewLineRange"/> above the one the caret is currently on.
        /// </summary>
        MoveUp,

        /// <summary>
        /// Extends the selection to the next <see cref="TextViewLineRange"/> below the one that contains the caret.
        /// </summary>
        SelectDown,

        /// <summary>
        /// Extends the selection to the next character.
        /// </summary>
        SelectNextCharacter,

        /// <summary>
        /// Extends the selection to the next word.
        /// </summary>
        SelectNextWord,

        /// <summary>
        /// Extends the selection to a <see cref="TextViewLineRange"/> on the last "page" below the one the caret is currently on.
        /// </summary>
        SelectPageDown,

        /// <summary>
        /// Extends the selection to a <see cref="TextViewLineRange"/> on the first "page" above the one the caret is currently on.
        /// </summary>
        SelectPageUp,

        /// <summary>
        /// Extends the selection to the previous character.
        /// </summary>
        SelectPreviousCharacter,

        /// <summary>
        /// Extends the selection to the previous word.
        /// </summary>
        SelectPreviousWord,

        /// <summary>
        /// Extends the selection to the <see cref="TextViewLineRange"/> at the bottom boundary.
        /// </summary>
        SelectToBottomOfPage,

        /// <summary>
        /// Extends the selection to the end of the document.
        /// </summary>
        SelectToEndOfDocument,

        /// <summary>
        /// Extends the selection to the end of the current <see cref="TextViewLineRange"/>.
        /// </summary>
        SelectToEndOfLine,

        /// <summary>
        /// Extends the selection to the first non-whitespace character on the current <see cref="TextViewLineRange"/>, or if limited by the <see cref="XamSyntaxEditor.IndentStaticEnabled"/> property, to the first character after the indentation point.
        /// </summary>
        SelectToFirstNonWhitespaceOnLine,

        /// <summary>
        /// Extends the selection to the beginning of the document.
        /// </summary>
        SelectToStartOfDocument,

        /// <summary>
        /// Extends the selection to the start of the current <see cref="TextViewLineRange"/>.
        /// </summary>
        SelectToStartOfLine,

        /// <summary>
        /// Extends the selection to the <see cref="TextViewLineRange"/> at the upper boundary.
        /// </summary>
        SelectToTopOfPage,

        /// <summary>
        /// Expands the selection to the <see cref="TextViewLineRange"/> above the one that contains the one that contains the caret.
        /// </summary>
        SelectUp
    }
}
