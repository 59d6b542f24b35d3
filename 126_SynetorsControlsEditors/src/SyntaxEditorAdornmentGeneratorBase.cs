namespace Synetors.Controls.Editors
{
	#region Using Directives

	using System.Linq;
	using Synetors.Controls.Editors.Primitives;

	#endregion // Using Directives

	/// <summary>
    /// Base class for adornment generators which use the adornments layers mechanism to
    /// create XamSyntaxEditor adornments.
	/// </summary>
    public abstract class SyntaxEditorAdornmentGeneratorBase
	{
		#region Private Members

        // Keep track of the adornment layer info
        private AdornmentLayerInfo _layerInfo;

        // The adornment layer used by the generator.
        private AdornmentLayer _adornmentLayer;

        // Whether the adornment layer has been initialized
        private bool _adornmentLayerInitialized;

		#endregion // Private Members

		#region Constructor

		// Constructor
        /// <summary>
        /// Initializes a new instance of the AdornmentGeneratorBase class.
        /// </summary>
        /// <param name="documentView">The document view for which the generator is being created.</param>
        /// <param name="layerInfo">Information about the adorner layer implemented by the derived class.</param>
        public SyntaxEditorAdornmentGeneratorBase( DocumentViewBase documentView,
            AdornmentLayerInfo layerInfo )
		{
			// The constructor needs both the view and its editor; only the presenter may be
			// missing at this point.
			Synetors.CoreUtilities.ValidateNotNull( documentView, "documentView" );
			Synetors.CoreUtilities.ValidateNotNull( documentView.SyntaxEditor, "documentView.SyntaxEditor" );
            Synetors.CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;
            _layerInfo = layerInfo;

            // This may run before the text area exists, in which case it leaves the layer null.
            // OnTextAreaInitialized retries, so derived classes must check AdornmentLayer for null
            // before using it.
            this.InitializeAdornmentLayer();
		}

		#endregion // Constructor

        #region Base class overrides

        #region Internal/Protected Members

        #region AdornmentLayer
        /// <summary>
        /// Returns the adornment layer used by the generator.
        /// </summary>
        protected internal AdornmentLayer AdornmentLayer
        {
            // This is null until both the presenter and its text area exist.
            get { return _adornmentLayer; }
        }

        #endregion // AdornmentLayer

        #region DocumentView
        /// <summary>
        /// Returns the DocumentView in which the adornment generator is working.
        /// </summary>
        protected DocumentViewBase DocumentView { get; private set; }

        #endregion // DocumentView

        #region SyntaxEditor
        /// <summary>
        /// Returns the Editor in which the adornment generator is working.
        /// </summary>
        protected XamSyntaxEditor SyntaxEditor { get; private set; }

        #endregion // SyntaxEditor

        #region LayerInfo
        internal AdornmentLayerInfo LayerInfo
        {
            get { return _layerInfo; }
        }
        #endregion // LayerInfo

        #region OnRefreshAdornments
        /// <summary>
        /// Called when the adornments should be refreshed.
        /// </summary>
        protected internal virtual void OnRefreshAdornments()
        {
        }
        #endregion // OnRefreshAdornments

        #region OnTextAreaInitialized
        /// <summary>
        /// Called when the text area has been initialized.
        /// </summary>
        protected internal virtual void OnTextAreaInitialized()
        {
            // Derived classes that override this must call the base version first, so the layer
            // exists before they add any adornments.
            this.InitializeAdornmentLayer();
        }
        #endregion // OnTextAreaInitialized

        #region OnUnloaded
        /// <summary>
        /// Called when the view is being unloaded.
        /// </summary>
        protected internal virtual void OnUnloaded()
        {
        } 
        #endregion // OnUnloaded 

        #endregion // Internal/Protected Members

        #region Private Members

        #region InitializeAdornmentLayer
        private void InitializeAdornmentLayer()
        {
            // After the first success the layer is never looked up again, even if the text area is
            // later replaced.
            if (_adornmentLayerInitialized)
                return;

            // This method gets called from the constructor, when the presenter or its text area
            // may not be available yet.
            if (DocumentView == null || DocumentView.Presenter == null || DocumentView.Presenter.TextArea == null)
                return;

            AdornmentLayersManager adornersManager = DocumentView.Presenter.TextArea.AdornmentLayersManager;
            // Layers are shared by key, so generators that use the same layer info reuse one layer
            // instead of each adding their own.
            _adornmentLayer = adornersManager.GetAdornmentLayer(_layerInfo);

            if (null == _adornmentLayer)
            {
                _adornmentLayer = new AdornmentLayer(DocumentView, _layerInfo);
                adornersManager.AddAdornmentLayer(_adornmentLayer);
            }

            _adornmentLayerInitialized = true;
        }
        #endregion // InitializeAdornmentLayer

        #endregion // Private Members 

        #endregion // Base class overrides
	}
}
