using System;
using System.Windows.Controls;

namespace Synetors.Controls.Editors {

    /// <summary>
    /// Represents an event that takes place in regards to a <see cref="DocumentViewBase"/>.
    /// </summary>
    public class ViewEventArgs : EventArgs {

        #region Constructors
        /// <summary>
        /// Ininitializes a new instance of <see cref="ViewEventArgs"/>.
        /// </summary>
        /// <param name="documentView">
        /// The <see cref="DocumentViewBase"/> associated with this event.
        /// </param>
        public ViewEventArgs(DocumentViewBase documentView) {
            // The view is required, so every event raised with these arguments names a document
            // view.
            CoreUtilities.ValidateNotNull(documentView, "documentView");

            // Derived argument types inherit this non-null, read-only view.
            this.DocumentView = documentView;
        }
        #endregion Constructors

        #region Properties 

        #region Public Properties 

        #region DocumentView
        /// <summary>
        /// Gets the <see cref="DocumentViewBase"/> associated with this event.
        /// </summary>
        public DocumentViewBase DocumentView {
            get;
            private set;
        }
        #endregion DocumentView
        #endregion Public Properties 
        #endregion Properties



    }
}
