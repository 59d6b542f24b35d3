/*
 * Records a completed replace-all so the document can reverse or repeat it as one undo step. The
 * constructor takes the find results and stores an offset plus the original matched text for each
 * hit, together with the replacement text and the search pattern, which is used only for the
 * description. Execute hands the unit back to the document's UndoRedoReplaceAll with an Undo or
 * Redo source, and the document reads ReplacementText and TextFoundCollection to do the work.
 * Units of this kind never merge.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Synetors.Undo;

namespace Synetors.Documents
{
    internal class ReplaceAllUndoUnit : UndoUnit
    {
        #region Nested Data Structures

        /// <summary>
        /// One replaced occurrence, given by its snapshot offset and the text that was there before
        /// the replacement. Equality and the hash use both offset and text, while ordering compares
        /// offsets only.
        /// </summary>
        internal struct TextFound : IEquatable<TextFound>, IComparable<TextFound>
        {
            private int _offset;
            private string _text;

            internal TextFound(int offset, string text)
            {
                _offset = offset;
                _text = text;
            }

            public override int GetHashCode()
            {
                // Combines both fields with XOR, so the hash matches the == operator, which also
                // compares both.
                return _offset.GetHashCode() ^ _text.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return obj is TextFound && this == (TextFound)obj;
            }

            public static bool operator >(TextFound span, TextFound other)
            {
                return ((IComparable<TextFound>)span).CompareTo(other) > 0;
            }

            public static bool operator <(TextFound span, TextFound other)
            {
                return ((IComparable<TextFound>)span).CompareTo(other) < 0;
            }

            public static bool operator ==(TextFound span1, TextFound span2)
            {
                return span1._offset == span2._offset &&
                    span1._text == span2._text;
            }

            public static bool operator !=(TextFound span1, TextFound span2)
            {
                return !(span1 == span2);
            }

            public override string ToString()
            {
                return string.Format("TextFound Offset = {0}; Text = {1}", _offset, _text);
            }

            internal int Offset
            {
                get
                {
                    return _offset;
                }
            }

            internal string Text
            {
                get
                {
                    return _text;
                }
            }

            bool IEquatable<TextFound>.Equals(TextFound other)
            {
                return this == other;
            }

            int IComparable<TextFound>.CompareTo(TextFound other)
            {
                // Only the offset decides order. For example, entries at 5 and 9 compare as -1,
                // and two entries at 5 compare as 0 whatever their text.
                if (_offset < other._offset)
                    return -1;
                else if (_offset > other._offset)
                    return 1;
                else
                    return 0;
            }
        }

        #endregion // Nested Data Structures

        #region Class Variables

        private TextDocument _document;
        private string _replacementText;
        private string _searchPattern;
        private ReadOnlyCollection<TextFound> _textFoundCollection;

        #endregion //Class Variables

        #region Constructor

        internal ReplaceAllUndoUnit(TextDocument document, TextSearchResultInfo findResults, string replacementText)
        {
            _document = document;
            _replacementText = replacementText;

            // The literal text is preferred. The regex pattern is used only when the criteria were
            // built from a pattern, where TextToFind is null or empty.
            if (!string.IsNullOrEmpty(findResults.Criteria.TextToFind))
                _searchPattern = findResults.Criteria.TextToFind;
            else
                _searchPattern = findResults.Criteria.RegexPattern;

            // Store the original spans that were found and replaced - these
            // should be unique
            List<TextFound> textFoundCollection = new List<TextFound>(findResults.Results.Count + 1);
            // Maps each distinct matched text to a single string instance. Repeated hits share
            // that instance, so 50 matches of the same word keep one string instead of 50 copies.
            Dictionary<string, string> uniqueStrings = new Dictionary<string, string>( );
            foreach ( TextSearchResult result in findResults.Results )
            {
                SnapshotSpan spanFound = result.SpanFound;
                // The text is read from the snapshot the search ran on, so it is the text as it
                // was before the replacement.
                string spanText = spanFound.Snapshot.GetText( spanFound );
                if ( uniqueStrings.ContainsKey( spanText ) )
                    spanText = uniqueStrings[ spanText ];
                else
                    uniqueStrings.Add( spanText, spanText );

                // The offset comes from the span found, in the coordinates of the snapshot that
                // was searched.
                textFoundCollection.Add( new TextFound( spanFound.Offset, spanText ) );
            }

            // The read-only wrapper keeps callers of TextFoundCollection from adding or removing
            // entries.
            _textFoundCollection = new ReadOnlyCollection<TextFound>( textFoundCollection );
        }

        #endregion //Constructor

        #region Base Class Overrides

        public override object Target
        {
            get
            {
                return _document;
            }
        }

        /// <summary>
        /// The history item type is mapped to the change source. The document's result becomes this
        /// unit's result.
        /// </summary>
        protected override bool Execute(UndoExecuteContext executeInfo)
        {
            return _document.UndoRedoReplaceAll(this, executeInfo.ExecuteItemType == UndoHistoryItemType.Undo ? TextChangeSource.Undo : TextChangeSource.Redo);
        }

        public override string GetDescription(UndoHistoryItemType itemType, bool detailed)
        {
            string description = null;

            // The detailed form shows a shortened search pattern and replacement. The short form
            // shows only a fixed label.
            if (detailed)
            {
                string replacementText        = TextDocumentUtilities.GetTruncatedDescription(_replacementText);
                string searchPattern          = TextDocumentUtilities.GetTruncatedDescription(_searchPattern);

                description = TextDocumentUtilities.GetString("Undo_ReplaceAllDetailed", searchPattern, replacementText);
            }
            else
            {
                description = TextDocumentUtilities.GetString("Undo_ReplaceAll");
            }

            return description;
        }

        protected override UndoMergeAction Merge(UndoMergeContext mergeInfo)
        {
            return UndoMergeAction.NotMerged;
        }

        #endregion // Base Class Overrides

        #region Internal Properties

        internal string ReplacementText
        {
            get
            {
                return _replacementText;
            }
        }

        /// <summary>
        /// Exposed as IList, but it is the read-only wrapper, so any attempt to modify it throws.
        /// </summary>
        internal IList<TextFound> TextFoundCollection
        {
            get 
            { 
                return _textFoundCollection; 
            }
        }

        #endregion // Internal Properties
    }
}
