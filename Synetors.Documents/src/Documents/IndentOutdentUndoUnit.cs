/*
 * Keeps one indent or outdent over a run of lines as an undo unit that the document can reverse or
 * reapply. The constructor records the document, the first line index, the line count and the
 * direction. The per-line text deltas are supplied afterwards, and only once, through
 * InitailizeLineDeltas. On undo or redo, Execute passes the unit itself back to the document's
 * IndentOutdent, which reads LineIndex, LineCount, IsIndentOperation and LineDeltas to do the
 * work. Units of this kind never merge with their neighbours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Undo;

namespace Synetors.Documents
{
	internal class IndentOutdentUndoUnit : UndoUnit
    {
        #region Member Variables

        private TextDocument _document;
        private int _lineIndex;
        private int _lineCount;
        private bool _isIndentOperation;
        /// <summary>
        /// Null until InitailizeLineDeltas assigns it; after that it is never replaced.
        /// </summary>
        private List<string> _lineDeltas;

        #endregion // Member Variables

        #region Constructor

        internal IndentOutdentUndoUnit(TextDocument document, int lineIndex, int lineCount, bool isIndentOperation)
        {
            _document = document;
            _lineIndex = lineIndex;
            _lineCount = lineCount;
            _isIndentOperation = isIndentOperation;
        }

        #endregion // Constructor

        #region Properties

        public override object Target
        {
            get
            {
                return _document;
            }
        }

        #endregion // Properties

        #region Base Class Overrides

        /// <summary>
        /// The history item type is turned into the change source, so the document can tell an undo
        /// pass from a redo pass. The bool it returns is passed straight back as this unit's
        /// result.
        /// </summary>
        protected override bool Execute(UndoExecuteContext executeInfo)
        {
            return _document.IndentOutdent(this, executeInfo.ExecuteItemType == UndoHistoryItemType.Undo ? TextChangeSource.Undo : TextChangeSource.Redo);
        }

        public override string GetDescription(UndoHistoryItemType itemType, bool detailed)
        {
            // The description depends only on the direction flag, never on how many lines were
            // touched.
            return TextDocumentUtilities.GetString(_isIndentOperation ? "Undo_InsertTab" : "Undo_RemoveTab");
        }

        protected override UndoMergeAction Merge(UndoMergeContext mergeInfo)
        {
            return UndoMergeAction.NotMerged;
        }

        #endregion // Base Class Overrides

        #region Internal Methods

        internal bool IsIndentOperation
        {
            get
            {
                return _isIndentOperation;
            }
        }

        internal int LineCount
        {
            get
            {
                return _lineCount;
            }
        }

        internal string[] LineDeltas
        {
            get
            {
                // ToArray builds a new array on each read, so callers cannot change the stored
                // deltas through it.
                return ((IList<string>)_lineDeltas).ToArray();
            }
        }

        internal int LineIndex
        {
            get
            {
                return _lineIndex;
            }
        }

        /// <summary>
        /// A second call throws, so the deltas are fixed once they are recorded. The incoming array
        /// is copied into a new list, so later changes to the caller's array do not reach this
        /// unit.
        /// </summary>
        internal void InitailizeLineDeltas(string[] lineDeltas)
        {
            if (_lineDeltas != null)
                throw new InvalidOperationException("IndentOutdentUndoUnit already initialized");

            _lineDeltas = new List<string>(lineDeltas);
        }

        #endregion // Internal Methods
    }
}
