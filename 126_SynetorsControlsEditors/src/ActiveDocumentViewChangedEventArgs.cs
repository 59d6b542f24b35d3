using System;
using System.Windows;
using Synetors.Documents.Text;
using Synetors.Controls.Editors.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Automation;
namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Arguments for the <see cref="XamSyntaxEditor.ActiveDocumentViewChanged"/> event.
    /// </summary>
    public class ActiveDocumentViewChangedEventArgs : EventArgs
    {
        #region Member Variables

        /// <summary>
        /// Both views are fixed at construction because the properties have no setters.
        /// </summary>
        private DocumentViewBase _oldDocumentView;
        private DocumentViewBase _newDocumentView;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="ActiveDocumentViewChangedEventArgs"/> instance.
        /// </summary>
        /// <param name="oldDocumentView">The old <see cref="DocumentViewBase"/> that was displayed in the <see cref="XamSyntaxEditor"/>.</param>
        /// <param name="newDocumentView">The new <see cref="DocumentViewBase"/> that is now displayed in the <see cref="XamSyntaxEditor"/>.</param>
        public ActiveDocumentViewChangedEventArgs(DocumentViewBase oldDocumentView, DocumentViewBase newDocumentView)
        {
            // Neither view is checked, so either property returns null if null was passed by
            // whoever raises the event.
            _oldDocumentView = oldDocumentView;
            _newDocumentView = newDocumentView;
        }

        #endregion Constructor	
    
        #region Public Properties

        /// <summary>
        /// Returns the <see cref="DocumentViewBase"/> that is now currently displayed in the <see cref="XamSyntaxEditor"/>.
        /// </summary>
        public DocumentViewBase NewDocumentView
        {
            get { return _newDocumentView; }
        }

        /// <summary>
        /// Returns the <see cref="DocumentViewBase"/> that was previously displayed in the <see cref="XamSyntaxEditor"/>.
        /// </summary>
        public DocumentViewBase OldDocumentView
        {
            get { return _oldDocumentView; }
        }

        #endregion Public Properties
    }
}
