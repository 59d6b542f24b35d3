using System;
using Synetors.Documents;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Editors {

    /// <summary>
    /// Represents the <see cref="EditorDocumentView.SelectionDropping"/> event.
    /// </summary>
    public class SelectionDroppingEventArgs : EventArgs {

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="SelectionDroppingEventArgs"/>.
        /// </summary>
        public SelectionDroppingEventArgs(
            EditorDocumentView documentView, 
            SyntaxEditorDataObject dataObject, 
            SnapshotPoint dropPoint, 
            bool isDragSourceExternal, 
            bool isOperationMove) {

            // Only the view and the data object are reference types.
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(dataObject, "dataObject");
            // SnapshotPoint and the two booleans are passed as values, so these checks can never
            // fail for them.
            CoreUtilities.ValidateNotNull(dropPoint, "dropPoint");
            CoreUtilities.ValidateNotNull(isDragSourceExternal, "isDragSourceExternal");
            CoreUtilities.ValidateNotNull(isOperationMove, "isOperationMove");

            // Apart from Cancel, every value is fixed at construction, so handlers see the drop
            // exactly as it was proposed.
            this.DocumentView = documentView;
            this.DataObject = dataObject;
            this.DropPoint = dropPoint;
            this.IsDragSourceExternal = isDragSourceExternal;
            this.IsOperationMove = isOperationMove;
        }

        #endregion Constructors

        #region Properties

        #region Public Properties

        #region Cancel
        /// <summary>
        /// Gets or set sa value that indicates whether the drop operation should be cancelled.
        /// </summary>
        public bool Cancel {
            // Defaults to false. Setting it to true asks the raiser not to perform the drop.
            get;
            set;
        }
        #endregion Cancel

        #region DataObject
        /// <summary>
        /// Gets the <see cref="SyntaxEditorDataObject"/> being dragged.
        /// </summary>
        public SyntaxEditorDataObject DataObject {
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

        #region DropPoint
        /// <summary>
        /// Gets the position where the <see cref="SyntaxEditorDataObject"/> is being dropped.
        /// </summary>
        public SnapshotPoint DropPoint {
            get;
            private set;
        }
        #endregion DropPoint

        #region IsDragSourceExternal
        /// <summary>
        /// Gets whether the drag source originates outside of the current <see cref="XamSyntaxEditor"/>.
        /// </summary>
        public bool IsDragSourceExternal {
            // Combined with IsOperationMove, this lets a handler tell an internal move apart from
            // text brought in from outside the editor.
            get;
            private set;
        }
        #endregion IsDragSourceExternal

        #region IsOperationMove
        /// <summary>
        /// Gets whether the drag operation is a Move operation.
        /// </summary>
        public bool IsOperationMove {
            get;
            private set;
        }
        #endregion IsOperationMove


        #endregion Public Properties 

        #endregion Properties
    }
}
