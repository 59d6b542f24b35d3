using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provide the base implementation for the classes which generate logical content for an <see cref="AdornmentLayer"/> object.
    /// </summary>
    public abstract class AdornmentGeneratorBase
    {
        #region Member Variables

        /// <summary>
        /// The layer info is fixed for the generator's lifetime, and the layer resolved from it in
        /// the constructor is never replaced.
        /// </summary>
        private AdornmentLayerInfo _layerInfo;
        private AdornmentLayer _adornmentLayer;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdornmentGeneratorBase"/> class
        /// </summary>
        /// <param name="documentView">The DocumentViewBase object.</param>
        /// <param name="layerInfo">The information about the layer to be generated.</param>
        public AdornmentGeneratorBase(DocumentViewBase documentView, AdornmentLayerInfo layerInfo)
        {
            // The view is checked before documentView.SyntaxEditor is read on the next line, so
            // the order of these two checks matters.
            Synetors.CoreUtilities.ValidateNotNull(documentView, "documentView");
            Synetors.CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");
            Synetors.CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");

            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;
            this._layerInfo = layerInfo;
            // Generators for the same layer info share one layer: the first creates it and
            // registers it with the text area's layers manager, and later ones reuse it.
            this._adornmentLayer = this.DocumentView.Presenter.TextArea.AdornmentLayersManager.GetAdornmentLayer(this._layerInfo);
            if (this._adornmentLayer == null)
            {
                this._adornmentLayer = new AdornmentLayer(this.DocumentView, this._layerInfo);
                this.DocumentView.Presenter.TextArea.AdornmentLayersManager.AddAdornmentLayer(this._adornmentLayer);
            }
        }

        #endregion Constructor

        #region Protected Properties

        #region AdornmentLayer

        /// <summary>
        /// Gets the AdornmentLayer.
        /// </summary>
        protected internal AdornmentLayer AdornmentLayer
        {
            get
            {
                return this._adornmentLayer;
            }
        }

        #endregion AdornmentLayer

        #region DocumentView

        /// <summary>
        /// Gets the target view.
        /// </summary>
        protected DocumentViewBase DocumentView { get; private set; }

        #endregion DocumentView

        #region SyntaxEditor 

        /// <summary>
        /// Gets the SyntaxEditor.
        /// </summary>
        protected XamSyntaxEditor SyntaxEditor { get; private set; }

        #endregion SyntaxEditor

        #endregion Protected Properties

        #region Internal Properties

        #region LayerInfo

        internal AdornmentLayerInfo LayerInfo
        {
            get
            {
                return this._layerInfo;
            }
        }

        #endregion LayerInfo

        #endregion Internal Properties

        #region Protected Methods

        #region OnRefreshAdornments

        /// <summary>
        /// Called to indicate that adornments need to be refreshed.
        /// </summary>
        protected internal virtual void OnRefreshAdornments()
        {
        }

        #endregion OnRefreshAdornments

        #region OnUnloaded

        /// <summary>
        /// Called when the document view is unloaded.
        /// </summary>
        protected internal virtual void OnUnloaded()
        {
        }

        #endregion OnUnloaded 

        #endregion Protected Methods
    }
}
