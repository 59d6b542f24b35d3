using System;

namespace Synetors.Controls.Editors {

    /// <summary>
    /// Represents a change in the <see cref="EditorDocumentViewSplitStatus"/> on an <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class SplitStatusChangedEventArgs : EventArgs {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SplitStatusChangedEventArgs"/>.
        /// </summary>
        /// <param name="oldSplitStatus">
        /// The <see cref="EditorDocumentViewSplitStatus"/> of the document whose split state changed before the change.
        /// </param>
        /// <param name="newSplitStatus">
        /// The <see cref="EditorDocumentViewSplitStatus"/> of the document whose split state changed after the change.
        /// </param>
        public SplitStatusChangedEventArgs(EditorDocumentViewSplitStatus oldSplitStatus, EditorDocumentViewSplitStatus newSplitStatus) {

            // EditorDocumentViewSplitStatus is a value type, so these checks only have an effect
            // if that type is a reference type.
            CoreUtilities.ValidateNotNull(oldSplitStatus, "oldSplitStatus");
            CoreUtilities.ValidateNotNull(newSplitStatus, "newSplitStatus");

            // The old and new values are stored as given, and nothing checks that they differ.
            this.OldSplitStatus = oldSplitStatus;
            this.NewSplitStatus = newSplitStatus;
        }
        #endregion Constructors

        #region Properties

        #region Public Properties

        #region NewSplitStatus
        /// <summary>
        /// Gets the <see cref="EditorDocumentViewSplitStatus"/> of the document whose split state changed after the change.
        /// </summary>
        public EditorDocumentViewSplitStatus NewSplitStatus {
            get;
            private set;
        }
        #endregion NewSplitStatus

        #region OldSplitStatus
        /// <summary>
        /// Gets the <see cref="EditorDocumentViewSplitStatus"/> of the document whose split state changed before the change.
        /// </summary>
        public EditorDocumentViewSplitStatus OldSplitStatus {
            get;
            private set;
        }
        #endregion OldSplitStatus

        #endregion Public Properties

        #endregion Properties
    }
}
