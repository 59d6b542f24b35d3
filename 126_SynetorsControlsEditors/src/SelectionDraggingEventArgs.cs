using System;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Editors {

    /// <summary>
    /// Represents the <see cref="EditorDocumentView.SelectionDragging"/> event.
    /// </summary>
    public class SelectionDraggingEventArgs : EventArgs {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SelectionDraggingEventArgs"/>.
        /// </summary>
        /// <param name="documentView">
        /// Specifies the <see cref="EditorDocumentView"/> that contains the selection being dragged.
        /// </param>
        /// <param name="dataObject">
        /// Specifies the <see cref="SyntaxEditorDataObject"/> being dragged.
        /// </param>
        public SelectionDraggingEventArgs(EditorDocumentView documentView, SyntaxEditorDataObject dataObject) {

            // Both the view and the data object are required, so handlers can read them without a
            // null check.
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(dataObject, "dataObject");

            this.DocumentView = documentView;
            this.DataObject = dataObject;
        }

        #endregion Constructors

        #region Properties

        #region Public Properties

        #region Cancel
        /// <summary>
        /// Gets or set sa value that indicates whether the dragging operation should be cancelled.
        /// </summary>
        public bool Cancel {
            // This is the only writable property. A handler sets it to true to ask the raiser to
            // stop the drag, and it defaults to false.
            get;
            set;
        }
        #endregion Cancel

        #region DataObject
        /// <summary>
        /// Gets the <see cref="SyntaxEditorDataObject"/> that is being dragged.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This <see cref="SyntaxEditorDataObject"/> will updated to determine how the text should be formatted.
        /// </para>
        /// </remarks>
        public SyntaxEditorDataObject DataObject {
            // The reference cannot be replaced, but the object it points to may still be changed
            // by handlers to affect how the dragged text is formatted.
            get;
            private set;
        }
        #endregion DataObject

        #region DocumentView
        /// <summary>
        /// Gets the <see cref="EditorDocumentView"/> that contains the selection being dragged.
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
