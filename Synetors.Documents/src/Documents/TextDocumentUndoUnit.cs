/*
 * Wraps one text change (an insert, delete or replace) as an undo unit, and applies its inverse to
 * the document when run. Execute derives a change source from the history item type, then calls
 * the document's Delete, Insert or Replace, and on success calls the optional ExecuteAction
 * callback. GetDescription builds a label, swapping the meaning of inserts and deletes when the
 * item is shown as a redo. Merge joins adjacent single-character or whitespace insertions into
 * this unit, so a run of typing undoes as a single step.
 */
using System;
using System.Text;
using Synetors.SyntaxParsing;
using Synetors.Undo;

namespace Synetors.Documents
{
    internal class TextDocumentUndoUnit : UndoUnit
    {
        #region Member Variables

        private TextDocument                    _document;
        private ITextChange                     _change;
        /// <summary>
        /// Marks changes made by automatic indentation. They get their own description whatever the
        /// text is.
        /// </summary>
        private bool                            _isAutoIndent;

        #endregion // Member Variables

        #region Constructor

        internal TextDocumentUndoUnit(TextDocument document, ITextChange change, bool isAutoIndent)
        {
            _document = document;
            _change = change;
            _isAutoIndent = isAutoIndent;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Optional callback, called only after the document reports that the inverse change
        /// succeeded.
        /// </summary>
        public System.Action<TextDocumentUndoUnit, UndoExecuteContext> ExecuteAction { get; set; }

        public override object Target
        {
            get
            {
                return _document;
            }
        }

        #endregion // Properties

        #region Base Class Overrides

        protected override bool Execute(UndoExecuteContext executeInfo)
        {
            bool executed = false;

            // The same inverse operation runs for undo and for redo. Only the change source passed
            // to the document differs.
            TextChangeSource changeSource = executeInfo.ExecuteItemType == UndoHistoryItemType.Undo ? TextChangeSource.Undo : TextChangeSource.Redo;

            switch (_change.ChangeType)
            {
                case TextChangeType.Insert:
                    // An insertion is reversed by deleting as many characters as it inserted, at
                    // the same offset. For example, "abc" inserted at 10 is reversed by deleting 3
                    // characters from 10.
                    executed = _document.Delete(_change.Offset, _change.NewText.Length, changeSource, _isAutoIndent);
                    break;

                case TextChangeType.Delete:
                    executed = _document.Insert(_change.Offset, _change.OldText, changeSource, _isAutoIndent);
                    break;

                case TextChangeType.Replace:
                    // The text the change put in is replaced with the text it removed, and the
                    // span length is taken from NewText.
                    executed = _document.Replace(_change.OldText, _change.Offset, _change.NewText.Length, changeSource, _isAutoIndent);
                    break;
            }

            if (executed && this.ExecuteAction != null)
                this.ExecuteAction(this, executeInfo);

            return executed;
        }

        public override string GetDescription(UndoHistoryItemType itemType, bool detailed)
        {
            string description;

            // Auto-indent changes return early, before any text inspection or truncation.
            if (_isAutoIndent)
                return TextDocumentUtilities.GetString("Undo_AutoIndent");

            String oldText = _change.OldText;
            String newText = _change.NewText;

            TextChangeType changeType = _change.ChangeType;

            // As a redo, an insertion reads as a deletion of its inserted text, and a deletion
            // reads as an insertion. Old and new text swap to match. For example, an insert with
            // NewText "a" is described as a delete of "a". Replace keeps its texts.
            if (itemType == UndoHistoryItemType.Redo)
            {
                switch (changeType)
                {
                    case TextChangeType.Insert:
                        {
                            changeType = TextChangeType.Delete;
                            newText = oldText;
                            oldText = _change.NewText;
                        }
                        break;

                    case TextChangeType.Delete:
                        {
                            changeType = TextChangeType.Insert;
                            newText = oldText;
                            oldText = _change.NewText;
                        }
                        break;
                }
            }

            // Truncation is applied only for the detailed form, before the newline and tab checks
            // below.
            if (detailed)
            {
                newText = TextDocumentUtilities.GetTruncatedDescription(newText);
                oldText = TextDocumentUtilities.GetTruncatedDescription(oldText);
            }

            switch (changeType)
            {
                case TextChangeType.Delete:
                    {
                        if (TextDocumentUtilities.IsNewLine(oldText))
                            description = TextDocumentUtilities.GetString("Undo_RemoveLine");
                        else if (TextDocumentUtilities.IsTab(oldText))
                            description = TextDocumentUtilities.GetString("Undo_RemoveTab");
                        else if (detailed)
                            description = TextDocumentUtilities.GetString("Undo_InsertTextDetailed", oldText);
                        else
                            description = TextDocumentUtilities.GetString("Undo_DeleteText");
                        break;
                    }

                case TextChangeType.Replace:
                    {
                        // Newline and tab texts are replaced with readable labels by
                        // GetTextToDisplay, so the detailed replace label does not show raw
                        // control characters.
                        if (detailed)
                            description = TextDocumentUtilities.GetString("Undo_ReplaceTextDetailed", GetTextToDisplay(oldText), GetTextToDisplay(newText));
                        else
                            description = TextDocumentUtilities.GetString("Undo_ReplaceText");
                        break;
                    }

                case TextChangeType.Insert:
                default:
                    {
                        if (TextDocumentUtilities.IsNewLine(newText))
                            description = TextDocumentUtilities.GetString("Undo_InsertNewLine");
                        else if (TextDocumentUtilities.IsTab(newText))
                            description = TextDocumentUtilities.GetString("Undo_InsertTab");
                        else if (detailed)
                            description = TextDocumentUtilities.GetString("Undo_InsertTextDetailed", newText);
                        else
                            description = TextDocumentUtilities.GetString("Undo_InsertText");
                        break;
                    }
            }

            return description;
        }

        protected override UndoMergeAction Merge(UndoMergeContext mergeInfo)
        {
            // Tries to fold the unit being added into this one. Every check below that fails
            // returns NotMerged and leaves both units unchanged.
            TextDocumentUndoUnit unitBeingAdded = mergeInfo.UnitBeingAdded as TextDocumentUndoUnit;

            if (unitBeingAdded == null ||
                unitBeingAdded.Target != Target ||
                mergeInfo.UndoManager != _document.UndoManager)
            {
                return UndoMergeAction.NotMerged;
            }

            // Only insert-after-insert can merge. Deletes and replaces always stay separate units.
            if (_change.ChangeType != TextChangeType.Insert || 
                unitBeingAdded._change.ChangeType != TextChangeType.Insert)
            {
                return UndoMergeAction.NotMerged;
            }

            string thisText      = _change.NewText;
            string unitBeingAddedText = unitBeingAdded._change.NewText;

            // The new insert must start exactly where this one ends. For example, "ab" inserted at
            // 10 accepts only an insert at 12.
            if (unitBeingAdded._change.Offset != (_change.Offset + thisText.Length))
                return UndoMergeAction.NotMerged;

            if (TextDocumentUtilities.IsNewLine(thisText) || TextDocumentUtilities.IsNewLine(unitBeingAddedText))
                return UndoMergeAction.NotMerged;

            // The incoming text must be one character or entirely whitespace. Because && binds
            // tighter than ||, a single non-space character passes, and so does a run of spaces.
            if (unitBeingAddedText == null || unitBeingAddedText.Length != 1 && !string.IsNullOrWhiteSpace(unitBeingAddedText))
                return UndoMergeAction.NotMerged;

            if (TextDocumentUtilities.IsTab(thisText) || TextDocumentUtilities.IsTab(unitBeingAddedText))
                return UndoMergeAction.NotMerged;

            // Tokens are looked up in the document's current snapshot at both offsets, and used to
            // tell whether the two inserts fall inside the same token.
            Token token1 = _document.CurrentSnapshot.TokenFromOffset( _change.Offset );
            Token token2 = _document.CurrentSnapshot.TokenFromOffset( unitBeingAdded._change.Offset );
            // When the offsets fall in different tokens, the merge happens only if both texts are
            // whitespace. Text within the same token merges whatever it contains.
            if ( token1 != token2 )
            {
                bool textIsWhiteSpace0 = string.IsNullOrWhiteSpace( thisText );
                bool textIsWhiteSpace1 = string.IsNullOrWhiteSpace( unitBeingAddedText );
                if ( textIsWhiteSpace0 != textIsWhiteSpace1 )
                    return UndoMergeAction.NotMerged;
                else if ( !textIsWhiteSpace0 )
                    return UndoMergeAction.NotMerged;
            }

            // The stored change becomes a single insert of the combined text at the original
            // offset. For example, "a" at 10 plus "b" at 11 becomes "ab" at 10, which is later
            // undone by deleting 2 characters.
            _change = new TextChangeInsert(thisText + unitBeingAddedText, _change.Offset);

            return UndoMergeAction.Merged;
        }

        #endregion // Base Class Overrides

        #region Private Methods

        /// <summary>
        /// Returns a label string for a newline or a tab, and the text itself otherwise.
        /// </summary>
        private static string GetTextToDisplay(string text)
        {
            if (TextDocumentUtilities.IsNewLine(text))
                return TextDocumentUtilities.GetString("Undo_NewLineLiteral");
            else if (TextDocumentUtilities.IsTab(text))
                return TextDocumentUtilities.GetString("Undo_TabLiteral");
            else
                return text;
        }

        #endregion
    }
}
