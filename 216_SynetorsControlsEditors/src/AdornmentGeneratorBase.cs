using System.Linq;
using System.Windows;
using Synetors.Controls.Editors.Primitives;
using Synetors.Windows.Documents.RichText;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Provides an abstract base class that can be derived from when implementing an adornment generator.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// This class implements elementry infrastructure including properties that may be required to support any <see cref="AdornmentGeneratorBase"/>.
	/// The class defines virtual methods implemented as empty methods and members which provide support needed to implement your own <see cref="AdornmentGeneratorBase"/>.
	/// </para>
	/// <para class="body">
	/// To properly support adornment generation such methods as <see cref="OnRefreshAdornments"/> and <see cref="OnTextAreaInitialized"/> should be overridden.
	/// </para>
	/// </remarks>
	public abstract class AdornmentGeneratorBase
	{
		#region private members

		private AdornmentLayerInfo _layerInfo;
		private AdornmentLayer _adornmentLayer;

		/// <summary>
		/// Set only after a layer has been found or created, so a failed early attempt leaves the
		/// generator free to try again.
		/// </summary>
		bool _adornmentLayerInitialized = false;

		#endregion //private members

		#region constructor

		/// <summary>
		/// Initializes a new instance of a <see cref="AdornmentGeneratorBase"/>.
		/// </summary>
		/// <param name="documentView">The <see cref="RichDocumentView"/> for which adorners are generated.</param>
		/// <param name="layerInfo">The information about the adornment layer for the type of adorners this generator can generate.</param>
		/// <remarks>
		/// <para class="body">Upon construction, the <see cref="DocumentView"/>, <see cref="RichTextEditor"/> and <see cref="LayerInfo"/> are initialized.</para>
		/// </remarks>
		public AdornmentGeneratorBase(RichDocumentView documentView, AdornmentLayerInfo layerInfo)
		{
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			// The editor is read from the view once here and kept, so a view without an editor is
			// rejected up front rather than failing later.
			CoreUtilities.ValidateNotNull(documentView.RichTextEditor, "documentView.RichTextEditor");
			CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");
			
			this.DocumentView = documentView;
			this.RichTextEditor = documentView.RichTextEditor;
			this._layerInfo = layerInfo;

			// The layer can only be set up once the view has a presenter and text area; if they do
			// not exist yet this call returns without effect and OnTextAreaInitialized retries
			// later.
			this.InitializeAdornmentLayer();
		}

		#endregion //consturctor

		#region public members

		#region DocumentView

		/// <summary>
		/// Gets the instance of <see cref="RichDocumentView"/> for which adorners are generated.
		/// </summary>
		/// <value>Instance of <see cref="RichDocumentView"/> for which adorners are generated.</value>
		protected RichDocumentView DocumentView
		{
			get;
			private set;
		}

		#endregion //DocumentView

		#region RichTextEditor

		/// <summary>
		/// Gets the instance of <see cref="RichDocumentView.RichTextEditor"/> for <see cref="DocumentView"/>.
		/// </summary>
		/// <value>Instance of <see cref="RichDocumentView.RichTextEditor"/> for <see cref="DocumentView"/>.</value>
		protected XamRichTextEditor RichTextEditor
		{
			get;
            private set;
		}

		#endregion //RichTextEditor

		#endregion //public members

		#region internal members

		#region AdornmentLayer

		/// <summary>
		/// Gets the instance of <see cref="AdornmentLayer"/> adornment adorners are added to.
		/// </summary>
		/// <value>Instance of <see cref="AdornmentLayer"/> used by this generator.</value>
		protected internal AdornmentLayer AdornmentLayer
		{
			// Null until the text area exists and the layer has been initialized.
			get { return this._adornmentLayer; }
		}

		#endregion //AdornmentLayer

		#region LayerInfo

		internal AdornmentLayerInfo LayerInfo
		{
			get { return this._layerInfo; }
		}

		#endregion //LayerInfo

		#endregion //internal members

		#region protected members

		#region OnRefreshAdornments

		/// <summary>
		/// Called when the owning <see cref="AdornmentLayersManager"/> wants to have the <see cref="AdornmentGeneratorBase"/> update its state because the visible range of the document has changed.
		/// </summary>
		protected internal virtual void OnRefreshAdornments()
		{
		}

		#endregion //OnRefreshAdornments

		#region OnTextAreaInitialized

		/// <summary>
		/// Called after the <see cref="XamRichTextEditor"/> has its text area created.
		/// </summary>
		/// <remarks>
		/// <para class="body">The adornment layer of this <see cref="AdornmentGeneratorBase"/> is initialized here if it could not be initialized upon construction.</para>
		/// </remarks>
		protected internal virtual void OnTextAreaInitialized()
		{
			// Overrides should call this base method, or a generator built before the text area
			// existed never gets its adornment layer.
			this.InitializeAdornmentLayer();
		}

		#endregion //OnTextAreaInitialized

		#region OnUnloaded

		/// <summary>
		/// Called when the owning <see cref="XamRichTextEditor"/> is unloaded.
		/// </summary>
		protected internal virtual void OnUnloaded()
		{
		}

		#endregion //OnUnloaded

		#endregion //protected members

		#region private methods

		#region InitializeAdornmentLayer

		/// <summary>
		/// Safe to call more than once: after the first success every later call returns at once,
		/// so the manager never gets a second layer from this generator.
		/// </summary>
		private void InitializeAdornmentLayer()
		{
			if (_adornmentLayerInitialized)
				return;

			// Any missing link in the chain from view to text area means the layer manager cannot
			// be reached yet; the flag stays false so a later call can finish the job.
			if (this.DocumentView == null || this.DocumentView.Presenter == null || this.DocumentView.Presenter.TextArea == null)
				return;

			AdornmentLayersManager manager = this.DocumentView.Presenter.TextArea.AdornmentLayersManager;
			// Generators that share the same layer info reuse one layer from the manager rather
			// than each adding their own.
			this._adornmentLayer = manager.GetAdornmentLayer(_layerInfo);

			if (_adornmentLayer == null)
			{
				// No layer exists for this layer info yet, so this generator creates one and
				// registers it for the others to find.
				this._adornmentLayer = new AdornmentLayer(this.DocumentView, _layerInfo);
				manager.AddAdornmentLayer(_adornmentLayer);
			}

			_adornmentLayerInitialized = true;
		}

		#endregion //InitializeAdornmentLayer

		#endregion //private methods
	}
}
