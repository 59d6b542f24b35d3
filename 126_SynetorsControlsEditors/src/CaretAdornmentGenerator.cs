/*
 * Keeps the caret's presenter element placed in the Caret adornment layer of an editor document
 * view. The constructor subscribes to the view's layout changes and the caret's property changes,
 * then tries to add the adornment. If the base class has no adornment layer yet,
 * OnTextAreaInitialized retries once the text area exists. Caret PixelLocation changes are copied
 * onto the adornment, layout changes make the caret recheck its visibility and location, and
 * OnUnloaded detaches both handlers and removes the adornment.
 */
namespace Synetors.Controls.Editors
{
	#region Using Directives

	using System;
	using System.Windows.Automation;
	using System.Windows;
    using System.ComponentModel;

	#endregion // Using Directives

    /// <summary>
    /// Generates Caret control adornments.
    /// </summary>
    internal class CaretAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
    {
        #region Member Variables

        /// <summary>
        /// The caret's Presenter is the adornment element, and its PixelLocation change events
        /// drive the adornment's position.
        /// </summary>
        private Caret _caret;
        private AdornmentInfo _caretAdornmentInfo;
        private EditorDocumentView _documentView;

        /// <summary>
        /// Set only after the caret adornment has been added to the layer; the property handler and
        /// OnUnloaded check it so they never touch a null _caretAdornmentInfo.
        /// </summary>
        private bool _adornmentsInitialized;

        #endregion // Member Variables

        #region Constructor

        // Constructor
        internal CaretAdornmentGenerator(DocumentViewBase documentView)
            : base(documentView, AdornmentLayerInfo.Caret)
        {
            // Precondition: documentView must be an EditorDocumentView, otherwise the cast gives
            // null and the next line throws a NullReferenceException.
            _documentView = documentView as EditorDocumentView;
            _documentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(this._documentView_LayoutChanged);
            _caret = _documentView.Caret;
            _caret.PropertyChanged += new PropertyChangedEventHandler(this.caret_PropertyChanged);

            // The base constructor may not have found an adornment layer yet; in that case this
            // returns without adding anything, and OnTextAreaInitialized adds the adornment later.
            InitializeAdornments();
        }

        #endregion // Constructor

        #region Base class overrides

        #region Internal/Protected Members

        #region OnRefreshAdornments
        // The caret adornments don't need to be recreated unless we're totally refreshing.
        // This is mostly due to animations running.
        /// <summary>
        /// Called when the adornments should be refreshed.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
        }
        #endregion // OnRefreshAdornments

        #region OnTextAreaInitialized
        /// <summary>
        /// Called when the TextArea is initialized.
        /// </summary>
        protected internal override void OnTextAreaInitialized()
        {
            // The base call runs first so the adornment layer exists before InitializeAdornments
            // checks it.
            base.OnTextAreaInitialized();
            InitializeAdornments();
        }
        #endregion // OnTextAreaInitialized

        #region OnUnloaded
        /// <summary>
        /// Called when the view is being unloaded.
        /// </summary>
        protected internal override void OnUnloaded()
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            _caret.PropertyChanged -= new PropertyChangedEventHandler(caret_PropertyChanged);
            _documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);
            _documentView = null;

            if (_adornmentsInitialized)
            {
                this.AdornmentLayer.RemoveAdornment(_caretAdornmentInfo);
                _caretAdornmentInfo = null;
                _adornmentsInitialized = false;
            }
        } 
        #endregion // OnUnloaded 

        #endregion // Internal/Protected Members

        #region Private Members

        #region caret_PropertyChanged
        private void caret_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_adornmentsInitialized)
                return;

            // Only PixelLocation is mirrored; other caret property changes are ignored here.
            if (e.PropertyName == "PixelLocation")
            {
                Point location = _caret.PixelLocation;
                // With the current-line highlight visible, a caret at X = 0 is nudged to X = 1, so
                // (0, 40) becomes (1, 40), while (12, 40) passes unchanged.
                if (SyntaxEditor.CurrentLineHighlightVisibility == Visibility.Visible && location.X == 0)
                    location = new Point(1, location.Y);

                _caretAdornmentInfo.PixelLocation = location;
            }
        }
        #endregion // caret_PropertyChanged

        #region _documentView_LayoutChanged
        private void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            // This reads the view through the base DocumentView property rather than the
            // _documentView field, which OnUnloaded sets to null.
            Caret caret = ((EditorDocumentView)this.DocumentView).Caret;
            caret.UpdateVisibility();
            caret.VerifyPixelLocation();
        }
        #endregion // _documentView_LayoutChanged 

        #region InitializeAdornments

        private void InitializeAdornments()
        {
            // Guards against adding twice, and waits while the adornment layer is not yet
            // available.
            if (this._adornmentsInitialized || this.AdornmentLayer == null)
            {
                return;
            }

            // Adds the caret presenter at the caret's current location with null user data; the
            // returned AdornmentInfo is the object that later position updates modify.
            this._caretAdornmentInfo = this.AdornmentLayer.AddAdornment(this._caret.Presenter, this._caret.PixelLocation, null);

            this._adornmentsInitialized = true;
        }

        #endregion // InitializeAdornments 

        #endregion // Private Members

        #endregion // Base class overrides
    }
}
