using System;
using Synetors.Undo;
using Synetors.Documents.Parsing;
using Synetors.Documents;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// A transaction used by the <see cref="XamSyntaxEditor"></see> 's <see cref="Document"></see>.
    /// </summary>
    public class EditorUndoTransaction : UndoTransaction
    {
        #region Constructor
        /// <summary>
        /// The base is given null for both arguments. The document and view are held weakly so undo
        /// history does not keep a closed editor alive.
        /// </summary>
        internal EditorUndoTransaction(TextDocument document, EditorDocumentView documentView)
            : base(null, null)
        {
            _document = new WeakReference(document);
            _documentView = new WeakReference(documentView);
        }
        #endregion //Constructor

        #region Base class overrides

        #region CreateExecuteTransaction

        // Must override since this can occur if an undo action is inserted and it is
        // marked as not being a User Action.
        //
        /// <summary>
        /// Creates the undo/redo transaction that should be added to the opposite stack as a result of <see cref="Execute"/> being invoked on this transaction.
        /// </summary>
        /// <param name="executeInfo">An object containing information about the context for the execution of this transaction. If <b>null</b> is returned then this transaction does not output an undo/redo transaction.</param>
        /// <returns>The undo/redo transaction or <b>null</b> if no transaction should be output.</returns>
        protected override UndoTransaction CreateExecuteTransaction(UndoExecuteContext executeInfo)
        {
            EditorDocumentView documentView = CoreUtilities.GetWeakReferenceTargetSafe(_documentView) as EditorDocumentView;

            if (documentView == null)
                return null;

            TextDocument document = CoreUtilities.GetWeakReferenceTargetSafe(_document) as TextDocument;

            if (document == null)
                return null;

            return new EditorUndoTransaction(document, documentView);
        }
        #endregion //CreateExecuteTransaction

        #region Target
        /// <summary>
        /// Indicates the element affected by this transaction.
        /// </summary>
        /// <remarks>
        /// <para class="body">The target is used, along with the <see cref="UndoTransaction.Description"/>, in drop-down lists to describe what an undo or redo action will perform.</para>
        /// </remarks>
        public override object Target
        {
            // Returns the WeakReference itself, not the document it points to.
            get { return this._document; }
        }
        #endregion //Target

        #region Execute
        /// <summary>
        /// Called when the action is invoked by the framework..
        /// </summary>
        protected override bool Execute(UndoExecuteContext executeInfo)
        {
            return base.Execute(executeInfo);
        }
        #endregion //Execute

        #endregion //Base class overrides

        #region Member Variables

        private WeakReference _document;

        private WeakReference _documentView;

        #endregion //Member Variables
    }
}
