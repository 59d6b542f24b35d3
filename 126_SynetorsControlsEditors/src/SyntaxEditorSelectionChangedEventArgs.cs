using System;
using System.Windows.Controls;

namespace Synetors.Controls.Editors {

    /// <summary>
    /// Represents the selection on an <see cref="XamSyntaxEditor"/> has changed.
    /// </summary>
    public class SyntaxEditorSelectionChangedEventArgs : EventArgs {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SyntaxEditorSelectionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="documentView">
        /// The <see cref="EditorDocumentView"/> associated with the selected text.
        /// </param>
        public SyntaxEditorSelectionChangedEventArgs(EditorDocumentView documentView) {

            // A selection event always names its view, so handlers never have to check for a null
            // view.
            CoreUtilities.ValidateNotNull(documentView, "documentView");

            // The setter is private, so the view cannot be swapped once the event has been raised.
            this.DocumentView = documentView;
        }

        #endregion Constructors

        #region Properties 

        #region Public Properties 

        #region DocumentView
        /// <summary>
        /// Gets the <see cref="EditorDocumentView"/> that contains the selection.
        /// </summary>
        public EditorDocumentView DocumentView {
            get;
            private set;
        }
        #endregion DocumentView
        #endregion Public Properties 

        #endregion Properties
    }
}
