using System;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents;

namespace Synetors.Controls.Editors
{
        
    /// <summary>
    /// Represents a changed Document on an <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        #region Member Variables

        /// <summary>
        /// Either document may be null; the constructor stores both as given without validation.
        /// </summary>
        private TextDocument _oldDocument;
        private TextDocument _newDocument;

        #endregion // Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of a 
        /// <see cref="DocumentChangedEventArgs"/>.
        /// </summary>
        /// <param name="oldDocument">The old Document.</param>
        /// <param name="newDocument">The new Document.</param>
        public DocumentChangedEventArgs(TextDocument oldDocument, TextDocument newDocument)
        {
            // Only the references are kept, so handlers see the documents themselves rather than
            // copies made at the time the event was raised.
            _oldDocument = oldDocument;
            _newDocument = newDocument;
        }

        #endregion // Constructors

        #region Public Properties

        #region NewDocument
        /// <summary>
        /// Gets the newly associated <see cref="TextDocument"/>.
        /// </summary>
        public TextDocument NewDocument
        {
            get
            {
                return _newDocument;
            }
        }
        #endregion // NewDocument

        #region OldDocument
        /// <summary>
        /// Gets the previously associated <see cref="TextDocument"/>.
        /// </summary>
        public TextDocument OldDocument
        {
            get
            {
                return _oldDocument;
            }
        }
        #endregion // OldDocument

        #endregion // Public Properties
    }
}
