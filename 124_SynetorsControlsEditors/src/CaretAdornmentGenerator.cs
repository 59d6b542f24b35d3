/*
 * Keeps the caret's visual element placed on the caret adornment layer of an editor document view.
 * The constructor adds the caret presenter to the layer at the caret's current pixel location,
 * then subscribes to caret property changes and view layout changes. Each caret PixelLocation
 * change is copied to the adornment, and each layout change asks the caret to recheck its
 * visibility and position. OnUnloaded detaches both handlers and removes the adornment.
 */
using System;
using Synetors.Windows.Text;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides methods to manage the caret adornment.
    /// </summary>
    internal class CaretAdornmentGenerator : AdornmentGeneratorBase
    {
        #region Member Variables

        private Caret _caret;
        private AdornmentInfo _caretAdornmentInfo;
        private EditorDocumentView _documentView;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentView">The DocumentViewBase object.</param>
        internal CaretAdornmentGenerator(DocumentViewBase documentView)
            : base(documentView, AdornmentLayerInfo.Caret)
        {
            // The view must be an EditorDocumentView: the as-cast yields null otherwise, and the
            // subscription on the next line would then throw.
            this._documentView = documentView as EditorDocumentView;
            this._documentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);

            // Create caret.
            this._caret = this._documentView.Caret;
            // The returned info is kept because caret moves are written into it and OnUnloaded
            // removes it from the layer.
            this._caretAdornmentInfo = this.AdornmentLayer.AddAdornment(this._caret.Presenter, _caret.PixelLocation, null);

            this._caret.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(caret_PropertyChanged);
        }

        #endregion Constructor

        #region Protected/Internal Methods

        #region OnRefreshAdornments

        /// <summary>
        /// Called to indicate that adornments need to be refreshed.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
        } 

        #endregion OnRefreshAdornments 

        #region OnUnloaded

        /// <summary>
        /// Called when when DocumentView is unloaded.
        /// </summary>
        protected internal override void OnUnloaded()
        {
            // A new delegate over the same method and target compares equal to the one subscribed,
            // so this removes the constructor's subscription.
            this._caret.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(caret_PropertyChanged);
            this._documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);

            // The handlers are detached before the info is removed and cleared, since
            // caret_PropertyChanged dereferences _caretAdornmentInfo.
            this.AdornmentLayer.RemoveAdornment(this._caretAdornmentInfo);
            this._caretAdornmentInfo = null;
        }

        #endregion OnUnloaded 

        #endregion Protected/Internal Methods

        #region Private Methods

        #region caret_PropertyChanged

        private void caret_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only PixelLocation is forwarded; other caret property changes leave the adornment
            // where it is.
            if (e.PropertyName == "PixelLocation")
            {
                this._caretAdornmentInfo.PixelLocation = this._caret.PixelLocation;
            }
        }

        #endregion caret_PropertyChanged

        #region _documentView_LayoutChanged

        private void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            Caret caret = ((EditorDocumentView)this.DocumentView).Caret;
            caret.UpdateVisibility();
            caret.VerifyPixelLocation();
        }

        #endregion _documentView_LayoutChanged 

        #endregion Private Methods
    }
}
