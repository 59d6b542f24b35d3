namespace Synetors.Controls.Editors
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.IO;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;

	using Synetors;
	using Synetors.Controls.Editors.Primitives;
	using Synetors.Documents;
	using Synetors.SyntaxParsing;
	using Synetors.Windows.Licensing;

	using SR = global::SR;
	using TextChangedEventArgs = Synetors.Documents.TextChangedEventArgs;

	[Synetors.Windows.Licensing.UltraLicense("XamSyntaxEditor")]
	[LicenseProvider(typeof(Synetors.Windows.Licensing.UltraLicenseProvider))]
	[TemplatePart(Name = EditorViewLayoutPanelName, Type = typeof(EditorViewLayoutPanel))]

	/// <summary>
	/// A control which provides more advanced support for editing of different types of text 
	/// languages.
	/// </summary>
	public class XamSyntaxEditor : Control, ICommandTarget
	{
		#region Member Variables

		private const string EditorViewLayoutPanelName = "EditorViewLayoutPanel";

		/// <summary>
		/// Zoom is limited to 0.2..4.0 and changes in steps of 0.2 per wheel notch.
		/// </summary>
		private const double MIN_ZOOM_LEVEL = 0.2;
		private const double ZOOM_INCREMENT = 0.2;
		private const double MAX_ZOOM_LEVEL = 4.0;

		/// <summary>
		/// These are the keys under which the adornment providers are stored in a language's
		/// ServicesManager.
		/// </summary>
		private const string SERVICEKEY_CARETADORNMENTGENERATOR_PROVIDER = "###CaretAdornmentGeneratorProvider";
		private const string SERVICEKEY_SELECTIONADORNMENTGENERATOR_PROVIDER = "###SelectionAdornmentGeneratorProvider";
		private const string SERVICEKEY_SYNTAXERRORADORNMENTGENERATOR_PROVIDER = "###SyntaxErrorAdornmentGeneratorProvider";

		/// <summary>
		/// These are vertical margins added around each text line.
		/// </summary>
		internal const double LINE_TOP_MARGIN = 1.0;
		internal const double LINE_BOTTOM_MARGIN = 2.0;

		private UltraLicense _license;

		private EditorViewLayoutPanel _editorViewLayoutPanel;

		private CurrentActiveSplitterType _currentActiveSplitterType;

		private bool _splitStatusSetInternally;

		private ObservableCollection<DocumentViewBase> _views;

		private ObservableCollection<MarginBase> _customMargins;

		private DocumentChangeInfo _pendingDocumentChangeInfo;

		private ClipboardManager _clipboardManager;

		private ClassificationAppearanceMap _defaultClassificationAppearanceMap;

		private AmbientPropertyManager _ambientPropertyManager;

		private TextDocumentAppearance _lineNumberMarginAppearance;

		private TextDocumentAppearance _controlAppearance;

		private SelectionDragManager _selectionDragManager;

		private bool _isLoaded;

		private bool _measuredWithInfiniteHeight;
		private bool _measuredWithInfiniteWidth;

		// a strong reference to the shared measure helpers cache
		object _measureHelpers;

		#region Service Event Handlers

		private WeakEventHandler<XamSyntaxEditor, ServicesManager, NonCoreServiceEventArgs> _nonCoreServiceAddedEventHandler;
		private WeakEventHandler<XamSyntaxEditor, ServicesManager, NonCoreServiceEventArgs> _nonCoreServiceRemovedEventHandler;
		private WeakEventHandler<XamSyntaxEditor, ServicesManager, CoreServiceEventArgs> _coreServiceAddedEventHandler;
		private WeakEventHandler<XamSyntaxEditor, ServicesManager, CoreServiceEventArgs> _coreServiceRemovedEventHandler;

		#endregion // Service Event Handlers

		#endregion // Member Variables

		#region Constructor

		static XamSyntaxEditor()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamSyntaxEditor), new FrameworkPropertyMetadata(typeof(XamSyntaxEditor)));
			// These defaults give a fixed-width Consolas font at 12 and allow drops, which
			// dragging selected text needs.
			Control.FontFamilyProperty.OverrideMetadata(typeof(XamSyntaxEditor), new FrameworkPropertyMetadata(new FontFamily("Consolas")));
			Control.FontSizeProperty.OverrideMetadata(typeof(XamSyntaxEditor), new FrameworkPropertyMetadata(12d));
			UIElement.AllowDropProperty.OverrideMetadata(typeof(XamSyntaxEditor), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));
		}

		/// <summary>
		/// Initializes an instance of the <see cref="XamSyntaxEditor"/> class.
		/// </summary>
		public XamSyntaxEditor()
		{
			// A missing license file is swallowed, and _license stays null. Other licensing
			// exceptions are not caught and fail the construction.
			try
			{
				this._license = LicenseManager.Validate(typeof(XamSyntaxEditor), this) as UltraLicense;
			}
			catch (FileNotFoundException)
			{
				// no-op. if the the xml file could not be found
			}
			

			InitializeAppearanceMaps();
			// Registering as a command target makes this editor eligible for SyntaxEditorCommand
			// routing, and CanExecute is refreshed at once.
			InitializeCommanding();

			// Because we currently measure based on the max line length in the document
			// requiring a full parse we need to defer that up until we're loaded otherwise
			// the sizing of the control far exceeds the bounds and takes significant time to 
			// process.
			this.Loaded += new RoutedEventHandler(XamSyntaxEditor_Loaded);

			// Holding the shared cache here keeps it alive for as long as any editor exists.
			this._measureHelpers = TextDocumentAppearance.MeasureHelpersCache;
		}

		#endregion //Constructor

		#region Base class overrides

		#region MeasureOverride
		/// <summary>
		/// Provides the behavior for the Measure pass of layout.   Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the parent layout system.   </param>
		/// <returns>
		/// The size that this object determines that it needs during layout, based 
		/// on its calculations of child object allotted sizes.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// shouldUpdateRanges is true only when a dimension moves from finite to infinite.
			// Repeated infinite measures do not update the scrollbar ranges again.
			bool shouldUpdateRanges = false;

			if (double.IsInfinity(availableSize.Width))
			{
				// Each flag records only the most recent measure. SplitOptionsResolved reads these
				// flags, so which splits are allowed follows the last layout pass.
				shouldUpdateRanges = !this._measuredWithInfiniteWidth;
				this._measuredWithInfiniteWidth = true;
			}
			else
				this._measuredWithInfiniteWidth = false;

			if (double.IsInfinity(availableSize.Height))
			{
				shouldUpdateRanges |= !this._measuredWithInfiniteHeight;
				this._measuredWithInfiniteHeight = true;
			}
			else
				this._measuredWithInfiniteHeight = false;

			// When we are measured with infinity we don't create margin presenters
			// until the next event tick. When that happens we need to update the 
			// scrollbar ranges since otherwise the control wants to keep an unwanted
			// scrollbar or bar too much space at bottom/right (depending upon the 
			// scrollbar).
			//
			if (shouldUpdateRanges)
				this.UpdateScrollbarRangesForAllViews();

			// Every measure gives a deferred document change a chance to run. This covers the case
			// where the template is applied after Loaded has already fired.
			TriggerAsyncDocumentChangeProcessing();

			return base.MeasureOverride(availableSize);
		}
		#endregion //MeasureOverride

		#region OnApplyTemplate

		/// <summary>
		/// Called when the template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this._editorViewLayoutPanel = this.GetTemplateChild(EditorViewLayoutPanelName) as EditorViewLayoutPanel;

			// The template must provide the layout panel, so a template without it fails here
			// rather than later.
			if (this._editorViewLayoutPanel == null)
				throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", EditorViewLayoutPanelName, typeof(EditorViewLayoutPanel).Name, typeof(XamSyntaxEditor).Name));

			VerifySplitterVisibility();

			VerifyMiniSplitterVisibility();

			// The panel is initialised after the splitter visibility is set, so it starts with the
			// right visibilities.
			this._editorViewLayoutPanel.Initialize(this);

			if (this.ActiveDocumentView != null && this.ActiveDocumentView.HasPresenter)
			{
				// remove all the margin presenters, remove the view presenter
				// and then recreate everything
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					foreach (EditorDocumentView view in this.Views)
					{
						if ( view.HasPresenter )
						{
							view.Presenter.RemoveAllMarginPresenters();
							this.EditorViewLayoutPanel.RemoveViewPresenter(view.Presenter);

							// We need to get rid of the old adornments and recreate them but
							// we don't do that in the ClearPresenter method.
							//
							view.ClearPresenter();
							this.EditorViewLayoutPanel.AddViewPresenter(view.Presenter);

							view.Presenter.InvalidateMeasure();
							view.Presenter.UpdateLayout();

							// Focus is restored only to the active view, and only after
							// UpdateLayout, so that the presenter can take keyboard focus.
							if (view.IsActive)
								view.Presenter.Focus();

							view.RecreateAdornmentGenerators();
						}
					}
				}));
			}

			// Before Loaded, split status is verified by the Loaded handler instead, because view
			// creation needs the loaded control.
			if (_isLoaded)
				VerifySplitStatus();

			EnsureVisualStates();
		}
		#endregion //OnApplyTemplate

		#region OnCreateAutomationPeer
		/// <summary>
		/// Returns class-specific <see cref="AutomationPeer"/> subclass to be used for the automation infrastructure.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="AutomationPeer"/>.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new Synetors.AutomationPeers.XamSyntaxEditorAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer

		#region OnDragEnter

		/// <summary>
		/// Invoked when the UIElement receives a drag-and-drop operation.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnDragEnter(DragEventArgs e)
		{
			// Drag positions are relative to the editor, not to a view. SelectionDragManager is
			// created on first use.
			this.SelectionDragManager.OnDragEnter(e.GetPosition(this), Synetors.Controls.Editors.SelectionDragManager.ConvertFromDragDropEffects(e.Effects), SyntaxEditorDataObject.FromDataObject(e.Data));
		}
		#endregion //OnDragEnter

		#region OnDragLeave

		/// <summary>
		/// Invoked when the UIElement receives a drag-and-drop operation.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnDragLeave(DragEventArgs e)
		{
			base.OnDragLeave(e);

			this.SelectionDragManager.OnDragLeave(e.GetPosition(this), Synetors.Controls.Editors.SelectionDragManager.ConvertFromDragDropEffects(e.Effects), SyntaxEditorDataObject.FromDataObject(e.Data));
		}

		#endregion //OnDragLeave

		#region OnDragOver

		/// <summary>
		/// Invoked when the UIElement receives a drag-and-drop operation.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);

			// We need to tell the OS what our preference is for how drag should behave
			// otherwise the OS will use whatever key modifiers are there to determine
			// the default.
			//
			SelectionDragDropEffects actionType = this.SelectionDragManager.OnDragOver(e.GetPosition(this), Synetors.Controls.Editors.SelectionDragManager.ConvertFromDragDropEffects(e.AllowedEffects), SyntaxEditorDataObject.FromDataObject(e.Data));
			e.Effects = Synetors.Controls.Editors.SelectionDragManager.ConvertToDragDropEffects(actionType);
			e.Handled = true;
		}
		#endregion //OnDragOver

		#region OnDrop

		/// <summary>
		/// Invoked when the UIElement receives a drag-and-drop operation.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnDrop(DragEventArgs e)
		{
			// We need to tell the OS what our preference is for how drag should behave
			// otherwise the OS will use whatever key modifiers are there to determine
			// the default.
			//
			SelectionDragDropEffects actionType = this.SelectionDragManager.OnDrop(e.GetPosition(this), Synetors.Controls.Editors.SelectionDragManager.ConvertFromDragDropEffects(e.Effects), SyntaxEditorDataObject.FromDataObject(e.Data));
			e.Effects = Synetors.Controls.Editors.SelectionDragManager.ConvertToDragDropEffects(actionType);
			e.Handled = true;
		}
		#endregion //OnDrop

		#region OnQueryContinueDrag

		/// <summary>
		/// Invoked when the UIElement receives a drag-and-drop operation.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			base.OnQueryContinueDrag(e);

			// Escape cancels only this editor's drag state. The drag itself is ended by WPF.
			if (e.EscapePressed)
			{
				this.SelectionDragManager.CancelDrag();
			}
		}
		#endregion //OnQueryContinueDrag

		#region OnGotFocus
		/// <summary>
		/// Invoked when this element receives keyboard focus.
		/// </summary>
		/// <param name="e">Event arguments for the "GotFocus" event.</param>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			// we should forward the focus to the active view
			SetFocusToActiveViewPresenter();
		}
		#endregion //OnGotFocus

		#region OnGotKeyboardFocus
		/// <summary>
		/// Invoked when this element receives keyboard focus.
		/// </summary>
		/// <param name="e">Event arguments for the "GotFocus" event.</param>
		protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			SetFocusToActiveViewPresenter();
		}
		#endregion //OnGotKeyboardFocus

		#region OnMouseWheel
		/// <summary>
		/// Invoked when the mouse wheel is rotated over the element.
		/// </summary>
		/// <param name="e">Event arguments for the "MouseWheel" event.</param>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			if (this.ShouldZoom())
			{
				// Each wheel notch moves the zoom by 0.2 whatever the size of Delta. The result is
				// clamped to 0.2..4.0. Example: 1.0 becomes 1.2, and 4.0 plus one notch stays at
				// 4.0. base.OnMouseWheel still runs, so the event is not marked handled here.
				if (e.Delta > 0)
					this.ZoomLevel += ZOOM_INCREMENT;
				else
					this.ZoomLevel -= ZOOM_INCREMENT;

				// Clamping here keeps values set by the wheel inside the range. ZoomLevel set from
				// code is not clamped, which is why readers use ZoomLevelResolved.
				this.ZoomLevel = this.GetNormalizeZoomLevelValue(this.ZoomLevel);
			}

			base.OnMouseWheel(e);
		}
		#endregion //OnMouseWheel

		#endregion //Base class overrides

		#region Properties

		#region Public

		#region AcceptsTab

		/// <summary>
		/// Identifies the <see cref="AcceptsTab"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AcceptsTabProperty = DependencyPropertyUtilities.Register("AcceptsTab",
			typeof(bool), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether pressing the tab key inserts a tab into the document.
		/// </summary>
		public bool AcceptsTab
		{
			get { return (bool)this.GetValue(XamSyntaxEditor.AcceptsTabProperty); }
			set { this.SetValue(XamSyntaxEditor.AcceptsTabProperty, value); }
		}

		#endregion //AcceptsTab

		#region ActiveDocumentView

		private static readonly DependencyPropertyKey ActiveDocumentViewPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActiveDocumentView",
			typeof(EditorDocumentView), typeof(XamSyntaxEditor), null, new PropertyChangedCallback(OnActiveDocumentViewPropertyChanged));

		/// <summary>
		/// Identifies the read-only <see cref="ActiveDocumentView"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveDocumentViewProperty = ActiveDocumentViewPropertyKey.DependencyProperty;

		private static void OnActiveDocumentViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;

			EditorDocumentView oldView = e.OldValue as EditorDocumentView;
			EditorDocumentView newView = e.NewValue as EditorDocumentView;

			// The old view is deactivated before the new one is activated, so at no point are two
			// views active at once.
			if (e.OldValue != null)
				oldView.OnDeactivated();

			if (e.NewValue != null)
			{
				newView.OnActivated();
				// The inactive view is recomputed only when a new view becomes active. Clearing
				// the active view leaves InactiveDocumentView unchanged here, and the Views
				// collection handler takes care of it instead.
				editor.VerifyInactiveDocumentView();
			}

			// Focus follows the active view, so activating a view from code also moves keyboard
			// focus into it.
			editor.SetFocusToActiveViewPresenter();
			editor.RaiseActiveDocumentViewChanged(new ActiveDocumentViewChangedEventArgs(e.OldValue as DocumentViewBase, e.NewValue as DocumentViewBase));
		}

		/// <summary>
		/// Returns the view that currently has the input focus.
		/// </summary>
		[Browsable(false)]
		public EditorDocumentView ActiveDocumentView
		{
			get { return (EditorDocumentView)this.GetValue(XamSyntaxEditor.ActiveDocumentViewProperty); }
			internal set { this.SetValue(XamSyntaxEditor.ActiveDocumentViewPropertyKey, value); }
		}

		#endregion //ActiveDocumentView

		#region AllowDrag

		/// <summary>
		/// Identifies the <see cref="AllowDrag"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowDragProperty = DependencyPropertyUtilities.Register("AllowDrag",
			typeof(bool), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether the selected text may be dragged.
		/// </summary>
		public bool AllowDrag
		{
			get { return (bool)this.GetValue(XamSyntaxEditor.AllowDragProperty); }
			set { this.SetValue(XamSyntaxEditor.AllowDragProperty, value); }
		}

		#endregion //AllowDrag

		#region Caret

		private static readonly DependencyPropertyKey CaretPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("Caret",
			typeof(Caret), typeof(XamSyntaxEditor), null, null);

		/// <summary>
		/// Identifies the read-only <see cref="Caret"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CaretProperty = CaretPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the caret of the active view.
		/// </summary>
		[Browsable(false)]
		public Caret Caret
		{
			get { return (Caret)this.GetValue(XamSyntaxEditor.CaretProperty); }
			internal set { this.SetValue(XamSyntaxEditor.CaretPropertyKey, value); }
		}

		#endregion //Caret

		#region CaretBrush

		/// <summary>
		/// Identifies the <see cref="CaretBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CaretBrushProperty = DependencyPropertyUtilities.Register("CaretBrush",
			typeof(Brush), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(new SolidColorBrush(Colors.Black)));

		/// <summary>
		/// Returns or sets the brush used to draw the caret.
		/// </summary>
		public Brush CaretBrush
		{
			get { return (Brush)this.GetValue(XamSyntaxEditor.CaretBrushProperty); }
			set { this.SetValue(XamSyntaxEditor.CaretBrushProperty, value); }
		}

		#endregion //CaretBrush

		#region ClassificationAppearanceMap

		/// <summary>
		/// Identifies the <see cref="ClassificationAppearanceMap"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ClassificationAppearanceMapProperty = DependencyPropertyUtilities.Register("ClassificationAppearanceMap",
			typeof(ClassificationAppearanceMap), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnClassificationAppearanceMapPropertyChanged)));

		private static void OnClassificationAppearanceMapPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			ClassificationAppearanceMap map = e.NewValue as ClassificationAppearanceMap;

			if (map != null)
			{
				// A user map gets the built-in map as its DefaultMap, presumably for lookups of
				// types it does not define. It also gets a back reference to this editor.
				map.DefaultMap = editor.DefaultClassificationAppearanceMap;
				editor.ClassificationAppearanceMapResolved = map;
				map.SyntaxEditor = editor;
			}
			else
				editor.ClassificationAppearanceMapResolved = editor.DefaultClassificationAppearanceMap;

			// A true argument forces the visible lines to be rebuilt, because a different map can
			// change fonts and so line metrics.
			editor.RefreshAllViews(true);
		}

		/// <summary>
		/// Returns or sets the map that defines the appearance of each classification type.
		/// </summary>
		public ClassificationAppearanceMap ClassificationAppearanceMap
		{
			get { return (ClassificationAppearanceMap)this.GetValue(XamSyntaxEditor.ClassificationAppearanceMapProperty); }
			set { this.SetValue(XamSyntaxEditor.ClassificationAppearanceMapProperty, value); }
		}

		#endregion //ClassificationAppearanceMap

		#region ClassificationAppearanceMapResolved

		private static readonly DependencyPropertyKey ClassificationAppearanceMapResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ClassificationAppearanceMapResolved",
			typeof(ClassificationAppearanceMap), typeof(XamSyntaxEditor), null, new PropertyChangedCallback(OnClassificationAppearanceMapResolvedPropertyChanged));

		/// <summary>
		/// Identifies the read-only <see cref="ClassificationAppearanceMapResolved"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ClassificationAppearanceMapResolvedProperty = ClassificationAppearanceMapResolvedPropertyKey.DependencyProperty;

		private static void OnClassificationAppearanceMapResolvedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;

			ClassificationAppearanceMap oldMap = e.OldValue as ClassificationAppearanceMap;

			// The old map is unsubscribed first. Otherwise a map that is no longer in use would
			// keep refreshing this editor's views.
			if (oldMap != null)
				oldMap.MappingsChanged -= new EventHandler<EventArgs>(editor.OnClassificationAppearanceMappingsChanged);

			// Ambient settings are applied to the new resolved map before its change notifications
			// are subscribed. The map is then fully configured before any refresh it triggers.
			editor.UpdateAppearanceMapsWithAmbientPropertySettings();

			ClassificationAppearanceMap newMap = e.NewValue as ClassificationAppearanceMap;

			if (newMap != null)
				newMap.MappingsChanged += new EventHandler<EventArgs>(editor.OnClassificationAppearanceMappingsChanged);
		}

		/// <summary>
		/// Returns the map that is actually used, i.e. the <see cref="ClassificationAppearanceMap"/> or the default map.
		/// </summary>
		public ClassificationAppearanceMap ClassificationAppearanceMapResolved
		{
			get { return (ClassificationAppearanceMap)this.GetValue(XamSyntaxEditor.ClassificationAppearanceMapResolvedProperty); }
			private set { this.SetValue(XamSyntaxEditor.ClassificationAppearanceMapResolvedPropertyKey, value); }
		}

		#endregion //ClassificationAppearanceMapResolved

		#region CustomMargins

		/// <summary>
		/// Returns the collection of custom margins displayed in the views.
		/// </summary>
		public ObservableCollection<MarginBase> CustomMargins
		{
			// The margins collection is created on first use with its change handler already
			// attached.
			get
			{
				if (this._customMargins == null)
				{
					this._customMargins = new ObservableCollection<MarginBase>();
					this._customMargins.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCustomMarginsCollectionChanged);
				}

				return this._customMargins;
			}
		}

		#endregion //CustomMargins

		#region Document

		/// <summary>
		/// Identifies the <see cref="Document"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DocumentProperty = DependencyPropertyUtilities.Register("Document",
			typeof(TextDocument), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnDocumentPropertyChanged)));

		private static void OnDocumentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = d as XamSyntaxEditor;
			DocumentChangeInfo changeInfo = new DocumentChangeInfo(e.OldValue as TextDocument, e.NewValue as TextDocument);

			// without the template we defer the processing until we are measured/loaded
			if (editor._editorViewLayoutPanel != null)
				editor.ProcessDocumentChange(changeInfo);
			else
				editor._pendingDocumentChangeInfo = changeInfo;

			// Commands depend on whether a document is present, so CanExecute is refreshed even
			// when processing is deferred.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
		}

		/// <summary>
		/// Returns or sets the document being edited.
		/// </summary>
		public TextDocument Document
		{
			get { return (TextDocument)this.GetValue(XamSyntaxEditor.DocumentProperty); }
			set { this.SetValue(XamSyntaxEditor.DocumentProperty, value); }
		}

		#endregion //Document

		#region ErrorDisplayMode

		/// <summary>
		/// Identifies the <see cref="ErrorDisplayMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ErrorDisplayModeProperty = DependencyPropertyUtilities.Register("ErrorDisplayMode",
			typeof(SyntaxErrorDisplayMode), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(SyntaxErrorDisplayMode.EditableDocumentsOnly, new PropertyChangedCallback(OnErrorDisplayModePropertyChanged)));

		private static void OnErrorDisplayModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			editor.RefreshAllViews();
		}

		/// <summary>
		/// Returns or sets when syntax errors are displayed.
		/// </summary>
		public SyntaxErrorDisplayMode ErrorDisplayMode
		{
			get { return (SyntaxErrorDisplayMode)this.GetValue(XamSyntaxEditor.ErrorDisplayModeProperty); }
			set { this.SetValue(XamSyntaxEditor.ErrorDisplayModeProperty, value); }
		}

		#endregion //ErrorDisplayMode

		#region InactiveDocumentView

		private static readonly DependencyPropertyKey InactiveDocumentViewPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("InactiveDocumentView",
			typeof(EditorDocumentView), typeof(XamSyntaxEditor), null, null);

		/// <summary>
		/// Identifies the read-only <see cref="InactiveDocumentView"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InactiveDocumentViewProperty = InactiveDocumentViewPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the view that is not active when the editor is split.
		/// </summary>
		[Browsable(false)]
		public EditorDocumentView InactiveDocumentView
		{
			get { return (EditorDocumentView)this.GetValue(XamSyntaxEditor.InactiveDocumentViewProperty); }
			internal set { this.SetValue(XamSyntaxEditor.InactiveDocumentViewPropertyKey, value); }
		}

		#endregion //InactiveDocumentView

		#region IsLineNumberMarginVisible

		/// <summary>
		/// Identifies the <see cref="IsLineNumberMarginVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsLineNumberMarginVisibleProperty = DependencyPropertyUtilities.Register("IsLineNumberMarginVisible",
			typeof(bool), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(OnIsLineNumberMarginVisiblePropertyChanged)));

		private static void OnIsLineNumberMarginVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			// The public bool is mirrored into an internal Visibility that the template binds to.
			editor.LineNumberMarginVisibility = editor.IsLineNumberMarginVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Returns or sets whether the line number margin is displayed.
		/// </summary>
		public bool IsLineNumberMarginVisible
		{
			get { return (bool)this.GetValue(XamSyntaxEditor.IsLineNumberMarginVisibleProperty); }
			set { this.SetValue(XamSyntaxEditor.IsLineNumberMarginVisibleProperty, value); }
		}

		#endregion //IsLineNumberMarginVisible

		#region LineNumberMarginBackground

		/// <summary>
		/// Identifies the <see cref="LineNumberMarginBackground"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LineNumberMarginBackgroundProperty = DependencyPropertyUtilities.Register("LineNumberMarginBackground",
			typeof(Brush), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(new SolidColorBrush(Colors.White), new PropertyChangedCallback(OnLineNumberMarginAppearancePropertyChanged)));

		/// <summary>
		/// Returns or sets the background of the line number margin.
		/// </summary>
		public Brush LineNumberMarginBackground
		{
			get { return (Brush)this.GetValue(XamSyntaxEditor.LineNumberMarginBackgroundProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginBackgroundProperty, value); }
		}

		#endregion //LineNumberMarginBackground

		#region LineNumberMarginForeground

		/// <summary>
		/// Identifies the <see cref="LineNumberMarginForeground"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LineNumberMarginForegroundProperty = DependencyPropertyUtilities.Register("LineNumberMarginForeground",
			typeof(Brush), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(new SolidColorBrush(Color.FromArgb(255, 43, 182, 205)), new PropertyChangedCallback(OnLineNumberMarginAppearancePropertyChanged)));

		/// <summary>
		/// Returns or sets the foreground of the line number margin.
		/// </summary>
		public Brush LineNumberMarginForeground
		{
			get { return (Brush)this.GetValue(XamSyntaxEditor.LineNumberMarginForegroundProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginForegroundProperty, value); }
		}

		#endregion //LineNumberMarginForeground

		#region LineNumberMarginFontFamily

		/// <summary>
		/// Identifies the <see cref="LineNumberMarginFontFamily"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LineNumberMarginFontFamilyProperty = DependencyPropertyUtilities.Register("LineNumberMarginFontFamily",
			typeof(FontFamily), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnLineNumberMarginAppearancePropertyChanged)));

		/// <summary>
		/// Returns or sets the font family of the line number margin. When null the control's font family is used.
		/// </summary>
		public FontFamily LineNumberMarginFontFamily
		{
			get { return (FontFamily)this.GetValue(XamSyntaxEditor.LineNumberMarginFontFamilyProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginFontFamilyProperty, value); }
		}

		#endregion //LineNumberMarginFontFamily

		#region LineNumberMarginFontStyle

		/// <summary>
		/// Identifies the <see cref="LineNumberMarginFontStyle"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LineNumberMarginFontStyleProperty = DependencyPropertyUtilities.Register("LineNumberMarginFontStyle",
			typeof(FontStyle), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(FontStyles.Normal, new PropertyChangedCallback(OnLineNumberMarginAppearancePropertyChanged)));

		/// <summary>
		/// Returns or sets the font style of the line number margin.
		/// </summary>
		public FontStyle LineNumberMarginFontStyle
		{
			get { return (FontStyle)this.GetValue(XamSyntaxEditor.LineNumberMarginFontStyleProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginFontStyleProperty, value); }
		}

		#endregion //LineNumberMarginFontStyle

		#region LineNumberMarginFontWeight

		/// <summary>
		/// Identifies the <see cref="LineNumberMarginFontWeight"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LineNumberMarginFontWeightProperty = DependencyPropertyUtilities.Register("LineNumberMarginFontWeight",
			typeof(FontWeight), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(FontWeights.Normal, new PropertyChangedCallback(OnLineNumberMarginAppearancePropertyChanged)));

		/// <summary>
		/// Returns or sets the font weight of the line number margin.
		/// </summary>
		public FontWeight LineNumberMarginFontWeight
		{
			get { return (FontWeight)this.GetValue(XamSyntaxEditor.LineNumberMarginFontWeightProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginFontWeightProperty, value); }
		}

		#endregion //LineNumberMarginFontWeight

		#region OnLineNumberMarginAppearancePropertyChanged

		private static void OnLineNumberMarginAppearancePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;

			// the appearance is recreated on demand
			editor._lineNumberMarginAppearance = null;
			editor.RefreshAllViews();
		}

		#endregion //OnLineNumberMarginAppearancePropertyChanged

		#region SelectionHighlightActiveBrush

		/// <summary>
		/// Identifies the <see cref="SelectionHighlightActiveBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SelectionHighlightActiveBrushProperty = DependencyPropertyUtilities.Register("SelectionHighlightActiveBrush",
			typeof(Brush), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(new SolidColorBrush(Color.FromArgb(102, 51, 153, 255)), new PropertyChangedCallback(OnSelectionHighlightBrushPropertyChanged)));

		/// <summary>
		/// Returns or sets the brush used to highlight the selection in the active view.
		/// </summary>
		public Brush SelectionHighlightActiveBrush
		{
			get { return (Brush)this.GetValue(XamSyntaxEditor.SelectionHighlightActiveBrushProperty); }
			set { this.SetValue(XamSyntaxEditor.SelectionHighlightActiveBrushProperty, value); }
		}

		#endregion //SelectionHighlightActiveBrush

		#region SelectionHighlightInactiveBrush

		/// <summary>
		/// Identifies the <see cref="SelectionHighlightInactiveBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SelectionHighlightInactiveBrushProperty = DependencyPropertyUtilities.Register("SelectionHighlightInactiveBrush",
			typeof(Brush), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(new SolidColorBrush(Color.FromArgb(255, 221, 238, 247)), new PropertyChangedCallback(OnSelectionHighlightBrushPropertyChanged)));

		/// <summary>
		/// Returns or sets the brush used to highlight the selection in an inactive view.
		/// </summary>
		public Brush SelectionHighlightInactiveBrush
		{
			get { return (Brush)this.GetValue(XamSyntaxEditor.SelectionHighlightInactiveBrushProperty); }
			set { this.SetValue(XamSyntaxEditor.SelectionHighlightInactiveBrushProperty, value); }
		}

		#endregion //SelectionHighlightInactiveBrush

		#region OnSelectionHighlightBrushPropertyChanged

		private static void OnSelectionHighlightBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			// The selection brushes are read during layout, so a new measure pass is enough to
			// apply them.
			editor.InvalidateMeasure();
		}

		#endregion //OnSelectionHighlightBrushPropertyChanged

		#region SplitOptions

		/// <summary>
		/// Identifies the <see cref="SplitOptions"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SplitOptionsProperty = DependencyPropertyUtilities.Register("SplitOptions",
			typeof(EditorDocumentViewSplitOptions), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits, new PropertyChangedCallback(OnSplitOptionsPropertyChanged)));

		private static void OnSplitOptionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			editor.VerifyMiniSplitterVisibility();
			// A change in SplitOptions can enable or disable the split commands.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
		}

		/// <summary>
		/// Returns or sets in which directions the editor may be split.
		/// </summary>
		public EditorDocumentViewSplitOptions SplitOptions
		{
			get { return (EditorDocumentViewSplitOptions)this.GetValue(XamSyntaxEditor.SplitOptionsProperty); }
			set { this.SetValue(XamSyntaxEditor.SplitOptionsProperty, value); }
		}

		#endregion //SplitOptions

		#region SplitStatus

		/// <summary>
		/// Identifies the <see cref="SplitStatus"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SplitStatusProperty = DependencyPropertyUtilities.Register("SplitStatus",
			typeof(EditorDocumentViewSplitStatus), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(EditorDocumentViewSplitStatus.NotSplit, new PropertyChangedCallback(OnSplitStatusPropertyChanged)));

		private static void OnSplitStatusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;

			// Before the template, loading and initialisation are all done, the new status is only
			// stored. The Loaded handler applies it later. SplitStatusChanged is raised only when
			// the change is applied here, so a status set in XAML raises no event.
			bool canVerify = editor._editorViewLayoutPanel != null
				&& editor.IsLoaded
				&& editor.IsInitialized;

			if (canVerify)
			{
				editor.VerifySplitStatus();
				editor.RaiseSplitStatusChanged(new SplitStatusChangedEventArgs((EditorDocumentViewSplitStatus)e.OldValue, (EditorDocumentViewSplitStatus)e.NewValue));
			}
		}

		/// <summary>
		/// Returns or sets whether and how the editor is split.
		/// </summary>
		public EditorDocumentViewSplitStatus SplitStatus
		{
			get { return (EditorDocumentViewSplitStatus)this.GetValue(XamSyntaxEditor.SplitStatusProperty); }
			set { this.SetValue(XamSyntaxEditor.SplitStatusProperty, value); }
		}

		#endregion //SplitStatus

		#region TextUpdateMode

		/// <summary>
		/// Identifies the <see cref="TextUpdateMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty TextUpdateModeProperty = DependencyPropertyUtilities.Register("TextUpdateMode",
			typeof(EditorDocumentViewTextUpdateMode), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(EditorDocumentViewTextUpdateMode.Insert));

		/// <summary>
		/// Returns or sets whether typed text is inserted or overwrites existing text.
		/// </summary>
		public EditorDocumentViewTextUpdateMode TextUpdateMode
		{
			get { return (EditorDocumentViewTextUpdateMode)this.GetValue(XamSyntaxEditor.TextUpdateModeProperty); }
			set { this.SetValue(XamSyntaxEditor.TextUpdateModeProperty, value); }
		}

		#endregion //TextUpdateMode

		#region ZoomLevel

		/// <summary>
		/// Identifies the <see cref="ZoomLevel"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ZoomLevelProperty = DependencyPropertyUtilities.Register("ZoomLevel",
			typeof(double), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(1d, new PropertyChangedCallback(OnZoomLevelPropertyChanged)));

		private static void OnZoomLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSyntaxEditor editor = (XamSyntaxEditor)d;
			// The percentage is truncated, not rounded. Because doubles are binary, 1.2 can become
			// 119 rather than 120. It is also taken from the raw value, so a ZoomLevel outside the
			// allowed range gives a percentage outside 20..400.
			editor.ZoomLevelAsPercentage = (int)((double)e.NewValue * 100d);
		}

		/// <summary>
		/// Returns or sets the zoom factor of the views.
		/// </summary>
		public double ZoomLevel
		{
			get { return (double)this.GetValue(XamSyntaxEditor.ZoomLevelProperty); }
			set { this.SetValue(XamSyntaxEditor.ZoomLevelProperty, value); }
		}

		#endregion //ZoomLevel

		#region ZoomLevelAsPercentage

		private static readonly DependencyPropertyKey ZoomLevelAsPercentagePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ZoomLevelAsPercentage",
			typeof(int), typeof(XamSyntaxEditor), 100, null);

		/// <summary>
		/// Identifies the read-only <see cref="ZoomLevelAsPercentage"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ZoomLevelAsPercentageProperty = ZoomLevelAsPercentagePropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the <see cref="ZoomLevel"/> as a percentage.
		/// </summary>
		public int ZoomLevelAsPercentage
		{
			get { return (int)this.GetValue(XamSyntaxEditor.ZoomLevelAsPercentageProperty); }
			private set { this.SetValue(XamSyntaxEditor.ZoomLevelAsPercentagePropertyKey, value); }
		}

		#endregion //ZoomLevelAsPercentage

		#endregion //Public

		#region Internal

		#region ClipboardManager
		/// <summary>
		/// The clipboard manager is created on first use and kept for the editor's lifetime.
		/// </summary>
		internal ClipboardManager ClipboardManager
		{
			get
			{
				if (this._clipboardManager == null)
					this._clipboardManager = new ClipboardManager();

				return this._clipboardManager;
			}
		}
		#endregion //ClipboardManager

		#region ControlAppearance
		/// <summary>
		/// Created once on first read and cached until an ambient property change clears the field.
		/// </summary>
		internal TextDocumentAppearance ControlAppearance
		{
			get
			{
				if (this._controlAppearance == null)
				{
					TextDocumentAppearance appearance = new TextDocumentAppearance();
					appearance.Foreground = this.Foreground;
					appearance.Background = this.Background;
					appearance.FontFamily = this.FontFamily;
					appearance.FontSize = this.FontSize;
					appearance.FontItalic = TextDocumentAppearance.IsItalicFromFontStyle(this.FontStyle);
					appearance.FontBold = TextDocumentAppearance.IsBoldFromFontWeight(this.FontWeight);
					this._controlAppearance = appearance;
				}

				return this._controlAppearance;
			}
		}
		#endregion //ControlAppearance

		#region CustomMarginVersion

		private static readonly DependencyPropertyKey CustomMarginVersionPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("CustomMarginVersion",
			typeof(int), typeof(XamSyntaxEditor), 0, null);

		internal static readonly DependencyProperty CustomMarginVersionProperty = CustomMarginVersionPropertyKey.DependencyProperty;

		internal int CustomMarginVersion
		{
			get { return (int)this.GetValue(XamSyntaxEditor.CustomMarginVersionProperty); }
			private set { this.SetValue(XamSyntaxEditor.CustomMarginVersionPropertyKey, value); }
		}

		#endregion //CustomMarginVersion

		#region EditorViewLayoutPanel
		internal EditorViewLayoutPanel EditorViewLayoutPanel
		{
			get { return this._editorViewLayoutPanel; }
		}
		#endregion //EditorViewLayoutPanel

		#region HorizontalMiniSplitterVisibility

		internal static readonly DependencyProperty HorizontalMiniSplitterVisibilityProperty = DependencyPropertyUtilities.Register("HorizontalMiniSplitterVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(Visibility.Collapsed));

		internal Visibility HorizontalMiniSplitterVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.HorizontalMiniSplitterVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.HorizontalMiniSplitterVisibilityProperty, value); }
		}

		#endregion //HorizontalMiniSplitterVisibility

		#region HorizontalSplitterVisibility

		internal static readonly DependencyProperty HorizontalSplitterVisibilityProperty = DependencyPropertyUtilities.Register("HorizontalSplitterVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(Visibility.Collapsed));

		internal Visibility HorizontalSplitterVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.HorizontalSplitterVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.HorizontalSplitterVisibilityProperty, value); }
		}

		#endregion //HorizontalSplitterVisibility

		#region IsSplit
		internal bool IsSplit
		{
			// Any status other than the two split values counts as not split.
			get { return this.IsSplitHorizontally || this.IsSplitVertically; }
		}
		#endregion //IsSplit

		#region IsSplitHorizontally
		internal bool IsSplitHorizontally
		{
			get { return this.SplitStatus == EditorDocumentViewSplitStatus.SplitHorizontally; }
		}
		#endregion //IsSplitHorizontally

		#region IsSplitVertically
		internal bool IsSplitVertically
		{
			get { return this.SplitStatus == EditorDocumentViewSplitStatus.SplitVertically; }
		}
		#endregion //IsSplitVertically

		#region LineChangeMarginVisibility

		private static readonly DependencyPropertyKey LineChangeMarginVisibilityPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("LineChangeMarginVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor), KnownBoxes.VisibilityVisibleBox, null);

		internal static readonly DependencyProperty LineChangeMarginVisibilityProperty = LineChangeMarginVisibilityPropertyKey.DependencyProperty;

		internal Visibility LineChangeMarginVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.LineChangeMarginVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.LineChangeMarginVisibilityPropertyKey, value); }
		}

		#endregion //LineChangeMarginVisibility

		#region LineNumberMarginAppearance
		internal TextDocumentAppearance LineNumberMarginAppearance
		{
			get
			{
				if (this._lineNumberMarginAppearance == null)
				{
					TextDocumentAppearance appearance = new TextDocumentAppearance();
					appearance.Foreground = this.LineNumberMarginForeground;
					appearance.Background = this.LineNumberMarginBackground;
					// A null margin font family falls back to the control font. The margin always
					// uses the control's font size.
					appearance.FontFamily = this.LineNumberMarginFontFamily ?? this.FontFamily;
					appearance.FontSize = this.FontSize;
					appearance.FontItalic = TextDocumentAppearance.IsItalicFromFontStyle(this.LineNumberMarginFontStyle);
					appearance.FontBold = TextDocumentAppearance.IsBoldFromFontWeight(this.LineNumberMarginFontWeight);
					this._lineNumberMarginAppearance = appearance;
				}

				return this._lineNumberMarginAppearance;
			}
		}
		#endregion //LineNumberMarginAppearance

		#region LineNumberMarginVisibility

		private static readonly DependencyPropertyKey LineNumberMarginVisibilityPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("LineNumberMarginVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor), KnownBoxes.VisibilityVisibleBox, null);

		internal static readonly DependencyProperty LineNumberMarginVisibilityProperty = LineNumberMarginVisibilityPropertyKey.DependencyProperty;

		internal Visibility LineNumberMarginVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.LineNumberMarginVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.LineNumberMarginVisibilityPropertyKey, value); }
		}

		#endregion //LineNumberMarginVisibility

		#region MeasuredWithInfiniteHeight
		internal bool MeasuredWithInfiniteHeight
		{
			get { return this._measuredWithInfiniteHeight; }
		}
		#endregion //MeasuredWithInfiniteHeight

		#region MeasuredWithInfiniteWidth
		internal bool MeasuredWithInfiniteWidth
		{
			get { return this._measuredWithInfiniteWidth; }
		}
		#endregion //MeasuredWithInfiniteWidth

		#region OutliningMarginVisibility

		private static readonly DependencyPropertyKey OutliningMarginVisibilityPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("OutliningMarginVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor), KnownBoxes.VisibilityVisibleBox, null);

		internal static readonly DependencyProperty OutliningMarginVisibilityProperty = OutliningMarginVisibilityPropertyKey.DependencyProperty;

		internal Visibility OutliningMarginVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.OutliningMarginVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.OutliningMarginVisibilityPropertyKey, value); }
		}

		#endregion //OutliningMarginVisibility

		#region RootPanel
		internal Panel RootPanel
		{
			get { return this.EditorViewLayoutPanel; }
		}
		#endregion //RootPanel

		#region SelectionDragManager
		/// <summary>
		/// The drag manager is created on first use, with this editor as its owner.
		/// </summary>
		internal SelectionDragManager SelectionDragManager
		{
			get
			{
				if (this._selectionDragManager == null)
					this._selectionDragManager = new SelectionDragManager(this);

				return this._selectionDragManager;
			}
		}
		#endregion //SelectionDragManager

		#region ShouldDisplaySyntaxErrors
		internal bool ShouldDisplaySyntaxErrors
		{
			get
			{
				// With no document, errors are never displayed.
				if (this.Document == null)
					return false;

				switch (this.ErrorDisplayMode)
				{
					case SyntaxErrorDisplayMode.Never:
						return false;
					case SyntaxErrorDisplayMode.Always:
						return true;
					case SyntaxErrorDisplayMode.EditableDocumentsOnly:
						// The default mode shows errors only for documents that can be edited.
						return !this.Document.IsReadOnly;
					default:
						return false;
				}
			}
		}
		#endregion //ShouldDisplaySyntaxErrors

		#region SplitOptionsResolved
		internal EditorDocumentViewSplitOptions SplitOptionsResolved
		{
			get
			{
				// a dimension measured with infinity cannot be split
				switch (this.SplitOptions)
				{
					case EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly:
						return this.MeasuredWithInfiniteHeight
							? EditorDocumentViewSplitOptions.SplittingNotAllowed
							: EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly;

					case EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly:
						return this.MeasuredWithInfiniteWidth
							? EditorDocumentViewSplitOptions.SplittingNotAllowed
							: EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly;

					case EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits:
						if (this.MeasuredWithInfiniteWidth)
							return EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly;

						if (this.MeasuredWithInfiniteHeight)
							return EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly;

						return EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits;

					default:
						return EditorDocumentViewSplitOptions.SplittingNotAllowed;
				}
			}
		}
		#endregion //SplitOptionsResolved

		#region SplitStatusInternal
		internal EditorDocumentViewSplitStatus SplitStatusInternal
		{
			get { return this.SplitStatus; }
			set
			{
				if (value != this.SplitStatus)
				{
					// This flag tells VerifySplitStatus that the new status came from a splitter
					// drag. The drag has already placed the splitter, so the position must not be
					// reset to the middle. The flag is set only when the value really changes,
					// because an equal value raises no property-changed callback and the flag
					// would stay set until some later, unrelated change.
					this._splitStatusSetInternally = true;
					this.SplitStatus = value;
				}
			}
		}
		#endregion //SplitStatusInternal

		#region VerticalMiniSplitterVisibility

		internal static readonly DependencyProperty VerticalMiniSplitterVisibilityProperty = DependencyPropertyUtilities.Register("VerticalMiniSplitterVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(Visibility.Collapsed));

		internal Visibility VerticalMiniSplitterVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.VerticalMiniSplitterVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.VerticalMiniSplitterVisibilityProperty, value); }
		}

		#endregion //VerticalMiniSplitterVisibility

		#region VerticalSplitterVisibility

		internal static readonly DependencyProperty VerticalSplitterVisibilityProperty = DependencyPropertyUtilities.Register("VerticalSplitterVisibility",
			typeof(Visibility), typeof(XamSyntaxEditor),
			DependencyPropertyUtilities.CreateMetadata(Visibility.Collapsed));

		internal Visibility VerticalSplitterVisibility
		{
			get { return (Visibility)this.GetValue(XamSyntaxEditor.VerticalSplitterVisibilityProperty); }
			set { this.SetValue(XamSyntaxEditor.VerticalSplitterVisibilityProperty, value); }
		}

		#endregion //VerticalSplitterVisibility

		#region Views
		/// <summary>
		/// Views is created on first use with its change handler already attached, so every change
		/// to the collection is seen.
		/// </summary>
		internal ObservableCollection<DocumentViewBase> Views
		{
			get
			{
				if (this._views == null)
				{
					this._views = new ObservableCollection<DocumentViewBase>();
					this._views.CollectionChanged += new NotifyCollectionChangedEventHandler(_views_CollectionChanged);
				}

				return this._views;
			}
		}
		#endregion //Views

		#region ZoomLevelResolved
		internal double ZoomLevelResolved
		{
			// Readers should use this clamped value rather than ZoomLevel.
			get { return this.GetNormalizeZoomLevelValue(this.ZoomLevel); }
		}
		#endregion //ZoomLevelResolved

		#endregion //Internal

		#region Private

		#region AmbientPropertyManager
		/// <summary>
		/// The manager is created lazily, the first time the resolved map is set in the
		/// constructor.
		/// </summary>
		private AmbientPropertyManager AmbientPropertyManager
		{
			get
			{
				if (this._ambientPropertyManager == null)
				{
					this._ambientPropertyManager = new AmbientPropertyManager(this);
					this._ambientPropertyManager.AmbientPropertyChanged += new EventHandler(OnAmbientPropertyChanged);
				}

				return this._ambientPropertyManager;
			}
		}
		#endregion //AmbientPropertyManager

		#region DefaultClassificationAppearanceMap
		private ClassificationAppearanceMap DefaultClassificationAppearanceMap
		{
			get
			{
				// The map is stored in the field before it is filled. This is the single instance
				// that every resolved map falls back to.
				if (this._defaultClassificationAppearanceMap == null)
				{
					ClassificationAppearanceMap map = new ClassificationAppearanceMap();
					this._defaultClassificationAppearanceMap = map;

					Brush commentBrush = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
					Brush stringBrush = new SolidColorBrush(Color.FromArgb(255, 163, 21, 21));

					Action<ClassificationType, Brush> addEntry = (type, foreground) =>
						map.AddMapEntry(type, new TextDocumentAppearance { Foreground = foreground }, false);

					addEntry(ClassificationType.Comment, commentBrush);
					addEntry(ClassificationType.CompilerError, Brushes.Red);
					addEntry(ClassificationType.DateLiteral, Brushes.Black);
					addEntry(ClassificationType.DocCommentStart, Brushes.Gray);
					addEntry(ClassificationType.DocCommentTag, Brushes.Gray);
					addEntry(ClassificationType.DocCommentText, commentBrush);
					addEntry(ClassificationType.Identifier, Brushes.Black);
					addEntry(ClassificationType.Keyword, Brushes.Blue);
					addEntry(ClassificationType.Number, Brushes.Black);
					addEntry(ClassificationType.NumericLiteral, Brushes.Black);
					addEntry(ClassificationType.Operator, Brushes.Black);
					addEntry(ClassificationType.PreprocessorDirective, Brushes.Blue);
					addEntry(ClassificationType.PreprocessorDirectiveText, Brushes.Black);
					addEntry(ClassificationType.Punctuation, Brushes.Black);
					addEntry(ClassificationType.StringLiteral, stringBrush);
					addEntry(ClassificationType.SyntaxError, Brushes.Red);
					addEntry(ClassificationType.Undefined, Brushes.Black);
					addEntry(ClassificationType.UndefinedError, Brushes.Red);
					addEntry(ClassificationType.Unrecognized, Brushes.Black);
					addEntry(ClassificationType.Warning, Brushes.Red);
					addEntry(ClassificationType.Whitespace, Brushes.Black);

					// The editor back reference is set only after all entries are added.
					map.SyntaxEditor = this;
				}

				return this._defaultClassificationAppearanceMap;
			}
		}
		#endregion //DefaultClassificationAppearanceMap

		#endregion //Private

		#endregion //Properties

		#region Methods

		#region Public

		#region RegisterResources
		/// <summary>
		/// Registers a resource assembly to support localized strings
		/// </summary>
		/// <param name="name">Name for the custom resource set</param>
		/// <param name="assembly">Assembly that contains the resources</param>
		/// <seealso cref="UnregisterResources"/>
		public static void RegisterResources(string name, Assembly assembly)
		{
			// This adds a resource set to the shared string resources used for localized text.
			SR.AddResource(name, assembly);
		} 
		#endregion //RegisterResources

		#region UnregisterResources
		/// <summary>
		/// Unregisters a previously registered resource assembly.
		/// </summary>
		/// <param name="name">Name of the custom resource set to remove.</param> 
		/// <seealso cref="RegisterResources"/> 
		public static void UnregisterResources(string name)
		{
			// This removes a resource set that was added by RegisterResources.
			SR.RemoveResource(name);
		} 
		#endregion //UnregisterResources

		#endregion //Public

		#region Internal

		#region OnSplitOperationEnded
		internal void OnSplitOperationEnded()
		{
			// The active splitter type is cleared before the visibility checks so that they can
			// now collapse the splitter that was being dragged.
			this._currentActiveSplitterType = CurrentActiveSplitterType.None;
			VerifySplitterVisibility();
			VerifyMiniSplitterVisibility();
		}
		#endregion //OnSplitOperationEnded

		#region OnSplitOperationStarted
		internal void OnSplitOperationStarted(bool isMiniSplit)
		{
			// Recording which kind of splitter is being dragged stops the visibility checks from
			// collapsing it mid-drag.
			this._currentActiveSplitterType = isMiniSplit ? CurrentActiveSplitterType.Mini : CurrentActiveSplitterType.Regular;
		} 
		#endregion //OnSplitOperationStarted

		#region ParseDocumentAsync
		internal void ParseDocumentAsync()
		{
			// Parsing starts only when errors would be shown, so Never mode and read-only
			// documents under EditableDocumentsOnly skip the background parse.
			if (this.ShouldDisplaySyntaxErrors)
				this.Document.ParseAsync();
		}
		#endregion //ParseDocumentAsync

		#region RefreshAllViews

		internal void RefreshAllViews()
		{
			this.RefreshAllViews(false);
		}

		internal void RefreshAllViews(bool forceLineRebuild)
		{
			// Each view rebuilds its layers, and with forceLineRebuild its visible lines are also
			// rebuilt on the next layout pass.
			foreach (DocumentViewBase view in this.Views)
			{
				// In order to update the line metrics, we need to notify the visible lines
				// manager to generate new visible lines.
				if (forceLineRebuild)
					view.VisibleLinesManager.ForceVisibleLinesRebuildOnNextLayoutPass();

				view.RefreshLayersLayout();
			}
		}
		#endregion //RefreshAllViews

		#region RefreshLayerInAllViews

		internal void RefreshLayerInAllViews(AdornmentLayerInfo layerInfo)
		{
			foreach (DocumentViewBase view in this.Views)
				view.RefreshLayerLayout(layerInfo);

		}
		#endregion //RefreshLayerInAllViews

		#region ShouldZoom

		internal bool ShouldZoom()
		{
            bool browserHosted = System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted;
            // In a browser-hosted application, Shift plus the wheel zooms. Otherwise Ctrl plus the
            // wheel zooms. Other modifier keys held together with these still count.
            return ((Keyboard.Modifiers & (browserHosted ? ModifierKeys.Shift : ModifierKeys.Control)) > 0);
        }
		#endregion //ShouldZoom

		#region document_PropertyChanged
		private void document_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Language")
			{
				// A language change brings a new ServicesManager. The adornment providers are
				// registered on it again. The service event handlers hooked for the old language
				// are not moved here.
				RegisterLanguageServices(this.Document);
				NotifyViewsOfLanguageChange();
			}
			else if (e.PropertyName == "IsReadOnly")
			{
				// IsReadOnly changes which commands can run and what the views show, so both are
				// refreshed.
				CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));

				// we could let the views know which is technically more efficient, however,
				// the views will read from the document at that time anyway so we need to
				// refresh it all anyway
				this.RefreshAllViews();
			}
			// When the syntax tree is replaced or cleared we need to refresh even if it
			// means removing the styles.
			//
			else if (e.PropertyName == "SyntaxTree")
			{
				// The refresh after a syntax-tree change is posted to the dispatcher. The tree may
				// be replaced by a background parse, and the views must be refreshed on the UI
				// thread.
				this.Dispatcher.BeginInvoke(new Action(() => { this.RefreshAllViews(); }));
			}
		} 
		#endregion //document_PropertyChanged

		#region document_TextChanging
		private void document_TextChanging(object sender, TextChangingEventArgs e)
		{
			// notify the views
			foreach (DocumentViewBase view in this.Views)
			{
				view.OnDocumentTextChanging(sender, e);
			}
		}
		#endregion //document_TextChanging

		#region document_TextChanged

		private void document_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Text edits can change what undo, cut or copy can do, so CanExecute is refreshed on
			// every change.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));

			// notify the views
			foreach (DocumentViewBase view in this.Views)
			{
				view.OnDocumentTextChanged(sender, e);
			}
		}
		#endregion //document_TextChanged

		#region document_TextLoaded
		private void document_TextLoaded(object sender, EventArgs e)
		{
			// parse in the background when the text is loaded.
			this.ParseDocumentAsync();

			// notify the views
			this.NotifyViewsOfDocumentTextLoaded();
		} 
		#endregion //document_TextLoaded

		#endregion //Internal

		#region Private

		#region EnsureCorrectNumberOfViewsForCurrentSplitStatus
		internal void EnsureCorrectNumberOfViewsForCurrentSplitStatus()
		{
			// if there is no doc then ensure we don't have any views
			if (this.Document == null)
			{
				if (this.Views.Count > 0)
					RemoveAllViews();

				return;
			}

			// The split status decides the view count: one view when not split, two when split
			// horizontally or vertically.
			int viewCount = this.IsSplit ? 2 : 1;
			ObservableCollection<DocumentViewBase> viewCache = this.Views;

			if (viewCache.Count > viewCount)
			{
				// remove excess views
				while (viewCache.Count > viewCount)
				{
					// Excess views are removed from index 0. New views are inserted at index 0
					// below, so this removes the newest view first and the longest-lived view
					// stays.
					DocumentViewBase docView = viewCache[0];

					RemoveView(docView);

					// Unload notifications go out after the view has been taken out of the panel
					// and the collection.
					docView.OnUnloaded();
					this.RaiseViewUnloaded(new ViewEventArgs(docView));
				}

				// When no views are left, the active view is cleared.
				if (viewCache.Count == 0)
				{
					this.ActiveDocumentView = null;

				}
				else
				{
					// If the removed view was the active one, the surviving view becomes active.
					// Without this, ActiveDocumentView would still point to a view that is no
					// longer in Views.
					if (!viewCache.Contains(this.ActiveDocumentView))
					{
						this.ActiveDocumentView = viewCache[0] as EditorDocumentView;
					}
				}
			}

			// The loop adds views until the count matches the split status.
			while (viewCache.Count < viewCount)
			{
				EditorDocumentView docView = new EditorDocumentView(this);

				// use the next available position so you'll get the top and bottom when 
				// splitting vertically and left and right when splitting horizontally
				docView.ViewLocation = GetNextViewLocation();

				// the second one will be whichever one wasn't found
				viewCache.Insert(0, docView);

				this.EditorViewLayoutPanel.AddViewPresenter(docView.Presenter);

				// attempt to initilize it from the other view though the view may choose
				// to override it based upon its view location
				if (viewCache.Count > 1)
				{
					docView.InitializeFrom(viewCache[viewCache.Count - 1]);
				}

				// Only the first view created for a document is activated and focused. When a
				// second view is added by a split, the view the user was working in stays active.
				if (viewCache.Count == 1)
					docView.Activate();

				// Layout is run synchronously so the presenter has a size before it takes focus
				// and before ViewLoaded is raised. Handlers of that event can then rely on the
				// view's measurements.
				docView.Presenter.InvalidateMeasure();
				docView.Presenter.UpdateLayout();

				if (viewCache.Count == 1)
					docView.Presenter.Focus();

				docView.OnLoaded();
				this.RaiseViewLoaded(new ViewEventArgs(docView));
			}

			// verify the view locations
			if (viewCache.Count == 1)
			{
				EditorDocumentView docView = viewCache[0] as EditorDocumentView;

				if (docView != null)
					docView.ViewLocation = EditorDocumentViewLocation.Center;
			}
			else if (viewCache.Count > 1)
			{
				EditorDocumentView docView = viewCache[0] as EditorDocumentView;

				if (docView != null)
					docView.ViewLocation = EditorDocumentViewLocation.UpperOrLeft;

				docView = viewCache[1] as EditorDocumentView;

				if (docView != null)
					docView.ViewLocation = EditorDocumentViewLocation.LowerOrRight;
			}
		} 
		#endregion //EnsureCorrectNumberOfViewsForCurrentSplitStatus

		#region EnsureVisualStates
		private void EnsureVisualStates()
		{
			// Note that we don't need visual states because our syntax editor doesn't have 
			// any specific visual states that are applied to the control itself.
		}
		#endregion //EnsureVisualStates

		#region GetNextViewLocation

		private EditorDocumentViewLocation GetNextViewLocation()
		{
			// An unsplit editor has one centred view. A split editor with no views starts
			// upper-left. Otherwise the next view is lower or right.
			if (!this.IsSplit)
				return EditorDocumentViewLocation.Center;

			// if the split is active yet no views have been registered for some reason then 
			// start off with the upper/left view
			if (this.Views.Count == 0)
				return EditorDocumentViewLocation.UpperOrLeft;

			return EditorDocumentViewLocation.LowerOrRight;
		} 
		#endregion //GetNextViewLocation

		#region GetNormalizeZoomLevelValue

		private double GetNormalizeZoomLevelValue(double zoomValue)
		{
			// Values are clamped to 0.2 through 4.0. Example: 5 gives 4.0, 0 gives 0.2, and 1.3
			// stays 1.3. NaN is not clamped by these calls.
			return Math.Min(XamSyntaxEditor.MAX_ZOOM_LEVEL, Math.Max(XamSyntaxEditor.MIN_ZOOM_LEVEL, zoomValue));
		} 
		#endregion //GetNormalizeZoomLevelValue

		#region HookDocumentEvents

		private void HookDocumentEvents(TextDocument document)
		{
			// Events are hooked only for a non-null document.
			if (document != null)
			{
				document.PropertyChanged += new PropertyChangedEventHandler(document_PropertyChanged);
				document.TextChanged += new EventHandler<TextChangedEventArgs>(document_TextChanged);
				document.TextChanging += new EventHandler<TextChangingEventArgs>(document_TextChanging);
				document.TextLoaded += new EventHandler<EventArgs>(document_TextLoaded);
			}
		} 
		#endregion //HookDocumentEvents

		#region HookLanguageServicesEvents

		private void HookLanguageServicesEvents(TextDocument document)
		{
			if (document != null)
			{
				// Weak handlers keep the language's ServicesManager, which may outlive this
				// editor, from holding the editor alive. The last argument tells each weak handler
				// how to unsubscribe itself from its source.
				this._nonCoreServiceAddedEventHandler = new WeakEventHandler<XamSyntaxEditor, ServicesManager, NonCoreServiceEventArgs>(this, document.Language.ServicesManager, (instance, s, e) => instance.ServicesManager_NonCoreServiceAdded(s, e), (weakHandler, eventSource) => eventSource.NonCoreServiceAdded -= weakHandler.OnEvent);

				document.Language.ServicesManager.NonCoreServiceAdded += this._nonCoreServiceAddedEventHandler.OnEvent;

				this._nonCoreServiceRemovedEventHandler = new WeakEventHandler<XamSyntaxEditor, ServicesManager, NonCoreServiceEventArgs>(this, document.Language.ServicesManager, (instance, s, e) => instance.ServicesManager_NonCoreServiceRemoved(s, e), (weakHandler, eventSource) => eventSource.NonCoreServiceRemoved -= weakHandler.OnEvent);
				document.Language.ServicesManager.NonCoreServiceRemoved += this._nonCoreServiceRemovedEventHandler.OnEvent;

				this._coreServiceAddedEventHandler = new WeakEventHandler<XamSyntaxEditor, ServicesManager, CoreServiceEventArgs>(this, document.Language.ServicesManager, (instance, s, e) => instance.ServicesManager_CoreServiceAdded(s, e), (weakHandler, eventSource) => eventSource.CoreServiceAdded -= weakHandler.OnEvent);
				document.Language.ServicesManager.CoreServiceAdded += this._coreServiceAddedEventHandler.OnEvent;

				this._coreServiceRemovedEventHandler = new WeakEventHandler<XamSyntaxEditor, ServicesManager, CoreServiceEventArgs>(this, document.Language.ServicesManager, (instance, s, e) => instance.ServicesManager_CoreServiceRemoved(s, e), (weakHandler, eventSource) => eventSource.CoreServiceRemoved -= weakHandler.OnEvent);
				document.Language.ServicesManager.CoreServiceRemoved += this._coreServiceRemovedEventHandler.OnEvent;
			}
		}
		#endregion //HookLanguageServicesEvents

		#region InitializeAppearanceMaps

		private void InitializeAppearanceMaps()
		{
			// The resolved map is set in the constructor so that it is not null before any
			// ClassificationAppearanceMap is assigned. This also sets up the ambient-property
			// manager through the resolved-map callback.
			this.ClassificationAppearanceMapResolved = this.DefaultClassificationAppearanceMap;
		} 
		#endregion //InitializeAppearanceMaps

		#region InitializeCommanding

		private void InitializeCommanding()
		{
			CommandSourceManager.RegisterCommandTarget(this);
			// CanExecute is refreshed straight after registration, so command sources update for
			// the new target.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
		} 
		#endregion //InitializeCommanding

		#region NotifyViewsOfAmbientPropertyChange

		private void NotifyViewsOfAmbientPropertyChange()
		{
			foreach (DocumentViewBase view in this.Views)
				view.OnAmbientPropertyChanged();
		}
		#endregion //NotifyViewsOfAmbientPropertyChange

		#region NotifyViewsOfDocumentChange
		private void NotifyViewsOfDocumentChange(TextDocument oldDocument, TextDocument newDocument)
		{
			foreach (DocumentViewBase view in this.Views)
				view.OnDocumentChanged(oldDocument, newDocument);
		} 
		#endregion //NotifyViewsOfDocumentChange

		#region NotifyViewsOfDocumentTextLoaded

		private void NotifyViewsOfDocumentTextLoaded()
		{
			foreach (DocumentViewBase view in this.Views)
				view.OnDocumentTextLoaded();
		} 
		#endregion //NotifyViewsOfDocumentTextLoaded

		#region NotifyViewsOfLanguageChange
		private void NotifyViewsOfLanguageChange()
		{
			foreach (DocumentViewBase view in this.Views)
			{
				view.OnLanguageChanged();
			}
		}
		#endregion //NotifyViewsOfLanguageChange

		#region NotifyViewsOfServiceAdded

		private void NotifyViewsOfServiceAdded(object service)
		{
			foreach (DocumentViewBase view in this.Views)
				view.OnServiceAdded(service);
		} 
		#endregion //NotifyViewsOfServiceAdded

		#region NotifyViewsOfServiceRemoved

		private void NotifyViewsOfServiceRemoved(object service)
		{
			foreach (DocumentViewBase view in this.Views)
				view.OnServiceRemoved(service);
		} 
		#endregion //NotifyViewsOfServiceRemoved

		#region UpdateAppearanceMapsWithAmbientPropertySettings

		private void UpdateAppearanceMapsWithAmbientPropertySettings()
		{
			if (this.ClassificationAppearanceMapResolved != null)
				this.ClassificationAppearanceMapResolved.OnAmbientPropertyChanged(this.AmbientPropertyManager);

			// Views are notified even when the resolved map is null.
			this.NotifyViewsOfAmbientPropertyChange();
		} 
		#endregion //UpdateAppearanceMapsWithAmbientPropertySettings

		#region OnAmbientPropertyChanged
		private void OnAmbientPropertyChanged(object sender, EventArgs e)
		{
			// ensure we recreate the control appearance
			this._controlAppearance = null;

			UpdateAppearanceMapsWithAmbientPropertySettings();
		} 
		#endregion //OnAmbientPropertyChanged

		#region OnClassificationAppearanceMappingsChanged
		private void OnClassificationAppearanceMappingsChanged(object sender, EventArgs e)
		{
			this.RefreshAllViews(true);
		}
		#endregion //OnClassificationAppearanceMappingsChanged

		#region OnCustomMarginsCollectionChanged
		private void OnCustomMarginsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The views use a local custom margins cache for performance so we'll need to know if
			// the collection changes.
			//
			this.CustomMarginVersion++;
		} 
		#endregion //OnCustomMarginsCollectionChanged

		#region ProcessDocumentChange
		private void ProcessDocumentChange(DocumentChangeInfo documentChangeInfo)
		{
			// The views must exist and have a presenter before they are told about the new
			// document, so the view count is settled first.
			EnsureCorrectNumberOfViewsForCurrentSplitStatus();

			NotifyViewsOfDocumentChange(documentChangeInfo.OldDocument, documentChangeInfo.NewDocument);

			// Services are unregistered while the old document's language is still reachable and
			// its weak handlers are still attached. The removal notifications therefore still
			// reach the views before the handlers are detached.
			UnregisterLanguageServices(documentChangeInfo.OldDocument);
			UnhookLanguageServicesEvents(documentChangeInfo.OldDocument);

			// The service handlers for the new document are hooked before its adornment providers
			// are registered. The registrations below then raise service-added notifications that
			// the views receive.
			HookLanguageServicesEvents(documentChangeInfo.NewDocument);
			UnhookDocumentEvents(documentChangeInfo.OldDocument);
			HookDocumentEvents(documentChangeInfo.NewDocument);
			RegisterLanguageServices(documentChangeInfo.NewDocument);

			RaiseDocumentChanged(new DocumentChangedEventArgs(documentChangeInfo.OldDocument, documentChangeInfo.NewDocument));

			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));

			// Initialize the caret location of each view now that the
			// document has changed.
			//
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				foreach (EditorDocumentView view in this.Views)
				{
					view.Caret.InitializeLocation();
				}
			}));
		} 
		#endregion //ProcessDocumentChange

		#region RegisterCaretAdornmentGeneratorProviderService
		private void RegisterCaretAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				// A provider is registered only if the language has none under that key, so a
				// provider already registered, for example by another editor sharing the language,
				// is kept.
				if (document.Language.ServicesManager.GetService(SERVICEKEY_CARETADORNMENTGENERATOR_PROVIDER) == null)
				{
					document.Language.ServicesManager.RegisterService(SERVICEKEY_CARETADORNMENTGENERATOR_PROVIDER, new CaretAdornmentGeneratorProvider());
				}
			}
		}
		#endregion //RegisterCaretAdornmentGeneratorProviderService
	
		#region RegisterLanguageServices
		private void RegisterLanguageServices(TextDocument document)
		{
			RegisterCaretAdornmentGeneratorProviderService(document);
			RegisterSelectionAdornmentGeneratorProviderService(document);
			RegisterSyntaxErrorAdornmentGeneratorProviderService(document);
		}
		#endregion //RegisterLanguageServices

		#region RegisterSelectionAdornmentGeneratorProviderService
		private void RegisterSelectionAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				if (document.Language.ServicesManager.GetService(SERVICEKEY_SELECTIONADORNMENTGENERATOR_PROVIDER) == null)
				{
					document.Language.ServicesManager.RegisterService(SERVICEKEY_SELECTIONADORNMENTGENERATOR_PROVIDER, new SelectionAdornmentGeneratorProvider());
				}
			}
		}
		#endregion //RegisterSelectionAdornmentGeneratorProviderService
	
		#region RegisterSyntaxErrorAdornmentGeneratorProviderService

		private void RegisterSyntaxErrorAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				if (document.Language.ServicesManager.GetService(SERVICEKEY_SYNTAXERRORADORNMENTGENERATOR_PROVIDER) == null)
				{
					document.Language.ServicesManager.RegisterService(SERVICEKEY_SYNTAXERRORADORNMENTGENERATOR_PROVIDER, new SyntaxErrorAdornmentGeneratorProvider());
				}
			}
		}
		#endregion //RegisterSyntaxErrorAdornmentGeneratorProviderService

		#region RemoveAllViews

		private void RemoveAllViews()
		{
			ObservableCollection<DocumentViewBase> viewCache = this.Views;

			// The loop runs backwards because RemoveView shrinks the collection. Views are only
			// removed here. OnUnloaded and ViewUnloaded are not raised on this path.
			for (int i = viewCache.Count - 1; i > -1; i--)
			{
				this.RemoveView(viewCache[i]);
			}
		} 
		#endregion //RemoveAllViews

		#region RemoveView
		private void RemoveView(DocumentViewBase view)
		{
			// ensure we remove the presenters first (in case they'd like to do something in 
			// their disposal code that requires the links to still be in place)
			view.Presenter.RemoveAllMarginPresenters();

			this.EditorViewLayoutPanel.RemoveViewPresenter(view.Presenter);
			// Removing from Views raises the collection-changed handler, which recomputes
			// InactiveDocumentView.
			this.Views.Remove(view);
		}
		#endregion //RemoveView

		#region ServicesManager_CoreServiceAdded

		private void ServicesManager_CoreServiceAdded(object sender, CoreServiceEventArgs e)
		{
			this.NotifyViewsOfServiceAdded(e.Service);
		} 
		#endregion //ServicesManager_CoreServiceAdded

		#region ServicesManager_CoreServiceRemoved

		private void ServicesManager_CoreServiceRemoved(object sender, CoreServiceEventArgs e)
		{
			this.NotifyViewsOfServiceRemoved(e.Service);
		} 
		#endregion //ServicesManager_CoreServiceRemoved

		#region ServicesManager_NonCoreServiceAdded

		private void ServicesManager_NonCoreServiceAdded(object sender, NonCoreServiceEventArgs e)
		{
			this.NotifyViewsOfServiceAdded(e.Service);
		} 
		#endregion //ServicesManager_NonCoreServiceAdded

		#region ServicesManager_NonCoreServiceRemoved

		private void ServicesManager_NonCoreServiceRemoved(object sender, NonCoreServiceEventArgs e)
		{
			this.NotifyViewsOfServiceRemoved(e.Service);
		} 
		#endregion //ServicesManager_NonCoreServiceRemoved

		#region SetFocusToActiveViewPresenter
		private void SetFocusToActiveViewPresenter()
		{
			if (this.ActiveDocumentView != null && this.ActiveDocumentView.Presenter != null)
			{
				Keyboard.Focus(this.ActiveDocumentView.Presenter);
			}
		}
		#endregion //SetFocusToActiveViewPresenter

		#region TriggerAsyncDocumentChangeProcessing
		private void TriggerAsyncDocumentChangeProcessing()
		{
			if (this._pendingDocumentChangeInfo != null)
			{
				// The pending change is re-checked inside the queued action because several
				// measure passes can each queue an action before the first one runs. The first
				// action to run processes the change and clears the field, so the later ones find
				// null and do nothing. This keeps one Document assignment from being processed
				// twice.
				this.Dispatcher.BeginInvoke(new Action(() =>
					{
						if (this._pendingDocumentChangeInfo != null)
						{
							this.ProcessDocumentChange(this._pendingDocumentChangeInfo);
							// The field is cleared only after processing. If ProcessDocumentChange
							// throws, the change stays pending and the next measure or load tries
							// it again.
							this._pendingDocumentChangeInfo = null;
						}
					}
				));
			}
		}
		#endregion //TriggerAsyncDocumentChangeProcessing
	
		#region UnhookDocumentEvents

		private void UnhookDocumentEvents(TextDocument document)
		{
			// Events are unhooked only from a non-null document.
			if (document != null)
			{
				document.PropertyChanged -= new PropertyChangedEventHandler(document_PropertyChanged);
				document.TextChanged -= new EventHandler<TextChangedEventArgs>(document_TextChanged);
				document.TextChanging -= new EventHandler<TextChangingEventArgs>(document_TextChanging);
				document.TextLoaded -= new EventHandler<EventArgs>(document_TextLoaded);
			}
		} 
		#endregion //UnhookDocumentEvents

		#region UnhookLanguageServicesEvents

		private void UnhookLanguageServicesEvents(TextDocument document)
		{
			if (document != null)
			{
				// Handlers are detached only when the old document is not null. A handler hooked
				// for a document stays attached until that document is replaced by another one.
				if (this._nonCoreServiceAddedEventHandler != null)
				{
					this._nonCoreServiceAddedEventHandler.Detach();
					this._nonCoreServiceAddedEventHandler = null;
				}

				if (this._nonCoreServiceRemovedEventHandler != null)
				{
					this._nonCoreServiceRemovedEventHandler.Detach();
					this._nonCoreServiceRemovedEventHandler = null;
				}

				if (this._coreServiceAddedEventHandler != null)
				{
					this._coreServiceAddedEventHandler.Detach();
					this._coreServiceAddedEventHandler = null;
				}

				if (this._coreServiceRemovedEventHandler != null)
				{
					this._coreServiceRemovedEventHandler.Detach();
					this._coreServiceRemovedEventHandler = null;
				}
			}
		}
		#endregion //UnhookLanguageServicesEvents

		#region UnregisterCaretAdornmentGeneratorProviderService

		private void UnregisterCaretAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				// Unregistration removes the key unconditionally, including a provider that was
				// registered by someone else under the same key.
				document.Language.ServicesManager.UnregisterService(SERVICEKEY_CARETADORNMENTGENERATOR_PROVIDER);
			}
		}
		#endregion //UnregisterCaretAdornmentGeneratorProviderService

		#region UnregisterLanguageServices

		private void UnregisterLanguageServices(TextDocument document)
		{
			UnregisterCaretAdornmentGeneratorProviderService(document);
			UnregisterSelectionAdornmentGeneratorProviderService(document);

			UnregisterSyntaxErrorAdornmentGeneratorProviderService(document);
		} 
		#endregion //UnregisterLanguageServices

		#region UnregisterSelectionAdornmentGeneratorProviderService

		private void UnregisterSelectionAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				document.Language.ServicesManager.UnregisterService(SERVICEKEY_SELECTIONADORNMENTGENERATOR_PROVIDER);
			}
		}
		#endregion //UnregisterSelectionAdornmentGeneratorProviderService

		#region UnregisterSyntaxErrorAdornmentGeneratorProviderService

		private void UnregisterSyntaxErrorAdornmentGeneratorProviderService(TextDocument document)
		{
			if (document != null && document.Language != null)
			{
				document.Language.ServicesManager.UnregisterService(SERVICEKEY_SYNTAXERRORADORNMENTGENERATOR_PROVIDER);
			}
		}
		#endregion //UnregisterSyntaxErrorAdornmentGeneratorProviderService

		#region UpdateScrollbarRangesForAllViews
		private void UpdateScrollbarRangesForAllViews()
		{
			// Views are cast to EditorDocumentView by the foreach. Any other DocumentViewBase in
			// Views would throw here.
			foreach (EditorDocumentView view in this.Views)
				view.ScrollManager.UpdateScrollBarRanges();
		}
		#endregion //UpdateScrollbarRangesForAllViews
	
		#region VerifyInactiveDocumentView
		private void VerifyInactiveDocumentView()
		{
			ObservableCollection<DocumentViewBase> views = this.Views;

			if (views.Count > 1)
			{
				// With two views, the inactive view is whichever one is not active. If neither
				// view is the active one, for example during a swap, the first view is taken. If
				// both entries are the same object, the result is null.
				if (views[0] != this.ActiveDocumentView)
					this.InactiveDocumentView = views[0] as EditorDocumentView;
				else if (views[1] != this.ActiveDocumentView)
					this.InactiveDocumentView = views[1] as EditorDocumentView;
				else
					this.InactiveDocumentView = null;
			}
			else
			{
				// with a single view there is no inactive view
				this.InactiveDocumentView = null;
			}
		}
		#endregion //VerifyInactiveDocumentView

		#region VerifyMiniSplitterVisibility

		private void VerifyMiniSplitterVisibility()
		{
			// the minisplitter typically is active when we're allowed to split but not
			// if the status says we're already split (unless the mini splitter is actively
			// doing some work in which case we will leave it alone)
			if (this.SplitOptionsResolved == EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly
				|| this.SplitOptionsResolved == EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits)
			{
				if (this.IsSplit)
				{
					// During a mini-splitter drag the split status may already have changed. The
					// splitter is not hidden while the drag is still running, and
					// OnSplitOperationEnded re-runs this check once the drag ends.
					if (this._currentActiveSplitterType != CurrentActiveSplitterType.Mini)
						this.HorizontalMiniSplitterVisibility = Visibility.Collapsed;
				}
				else
					this.HorizontalMiniSplitterVisibility = Visibility.Visible;
			}
			else if (this._currentActiveSplitterType != CurrentActiveSplitterType.Mini)
			{
				this.HorizontalMiniSplitterVisibility = Visibility.Collapsed;
			}

			if (this.SplitOptionsResolved == EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly
				|| this.SplitOptionsResolved == EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits)
			{
				if (this.IsSplit)
				{
					if (this._currentActiveSplitterType != CurrentActiveSplitterType.Mini)
						this.VerticalMiniSplitterVisibility = Visibility.Collapsed;
				}
				else
					this.VerticalMiniSplitterVisibility = Visibility.Visible;
			}
			else if (this._currentActiveSplitterType != CurrentActiveSplitterType.Mini)
			{
				this.VerticalMiniSplitterVisibility = Visibility.Collapsed;
			}
		} 
		#endregion //VerifyMiniSplitterVisibility

		#region VerifySplitStatus
		private void VerifySplitStatus()
		{
			if (this._editorViewLayoutPanel == null)
				return;

			if (this.IsInitialized == false)
				return;

			// A SplitStatus set from code or XAML has no splitter position of its own, so the
			// splitter is centred at 0.5. A status set by the user dragging a splitter keeps the
			// position the drag left.
			if (this._splitStatusSetInternally == false)
			{
				// if the split status was set using the property then we need to ensure the editor is configured to split appropriatey
				if (this.SplitStatus == EditorDocumentViewSplitStatus.SplitHorizontally)
					this.EditorViewLayoutPanel.HorizontalSplitterPosition = 0.5;
				else if (this.SplitStatus == EditorDocumentViewSplitStatus.SplitVertically)
					this.EditorViewLayoutPanel.VerticalSplitterPosition = 0.5;
			}

			// The flag is cleared here on every pass, so it only applies to the one status change
			// that set it.
			this._splitStatusSetInternally = false;

			VerifySplitterVisibility();
			VerifyMiniSplitterVisibility();
			// The view count is fixed after the splitter visibilities are set.
			EnsureCorrectNumberOfViewsForCurrentSplitStatus();
			// Split commands depend on the new status.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
		} 
		#endregion //VerifySplitStatus

		#region VerifySplitterVisibility

		private void VerifySplitterVisibility()
		{
			if (this.SplitStatus == EditorDocumentViewSplitStatus.SplitHorizontally)
				this.HorizontalSplitterVisibility = Visibility.Visible;
			else if (this._currentActiveSplitterType != CurrentActiveSplitterType.Regular)
				this.HorizontalSplitterVisibility = Visibility.Collapsed;

			if (this.SplitStatus == EditorDocumentViewSplitStatus.SplitVertically)
				this.VerticalSplitterVisibility = Visibility.Visible;
			else if (this._currentActiveSplitterType != CurrentActiveSplitterType.Regular)
				this.VerticalSplitterVisibility = Visibility.Collapsed;
		} 
		#endregion //VerifySplitterVisibility

		#region _views_CollectionChanged

		private void _views_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Every add or remove of a view recomputes the inactive view, so InactiveDocumentView
			// never names a view that has been removed.
			VerifyInactiveDocumentView();
		}
		#endregion //_views_CollectionChanged

		#region XamSyntaxEditor_Loaded
		private void XamSyntaxEditor_Loaded(object sender, RoutedEventArgs e)
		{
			// _isLoaded lets later template re-applications verify the split status. The handler
			// removes itself at the end, so the deferred work runs only on the first Loaded.
			this._isLoaded = true;
			// Split status is applied before the pending document change, so that change creates
			// the right number of views.
			VerifySplitStatus();

			// now that the control is loaded we need to process the pending doc changes
			//
			TriggerAsyncDocumentChangeProcessing();

			// Unsubscribing means this handler never runs again, even if the control is unloaded
			// and loaded a second time.
			this.Loaded -= new RoutedEventHandler(XamSyntaxEditor_Loaded);
		}
		#endregion //XamSyntaxEditor_Loaded

		#endregion //Private

		#endregion //Methods

		#region Events

		#region ActiveDocumentViewChanged

		/// <summary>
		/// Raises the <see cref="ActiveDocumentViewChanged"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnActiveDocumentViewChanged(ActiveDocumentViewChangedEventArgs args)
		{
			// The delegate is copied first, so a handler removed on another thread cannot cause a
			// null call.
			EventHandler<ActiveDocumentViewChangedEventArgs> d = this.ActiveDocumentViewChanged;

			if(d != null)
				d(this, args);
		}

		/// <summary>
		/// The Raise methods let other editor classes fire the events while subclasses can still
		/// override the protected On methods.
		/// </summary>
		internal void RaiseActiveDocumentViewChanged(ActiveDocumentViewChangedEventArgs args)
		{
			this.OnActiveDocumentViewChanged(args);
		}

		/// <summary>
		/// Occurs when the active document view has changed
		/// </summary>
		public event EventHandler<ActiveDocumentViewChangedEventArgs> ActiveDocumentViewChanged;

		#endregion //ActiveDocumentViewChanged

		#region DocumentChanged

		/// <summary>
		/// Raises the <see cref="DocumentChanged"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnDocumentChanged(DocumentChangedEventArgs args)
		{
			EventHandler<DocumentChangedEventArgs> d = this.DocumentChanged;

			if(d != null)
				d(this, args);
		}

		internal void RaiseDocumentChanged(DocumentChangedEventArgs args)
		{
			this.OnDocumentChanged(args);
		}

		/// <summary>
		/// Occurs when the Document property has changed.
		/// </summary>
		public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

		#endregion //DocumentChanged

		#region SelectionChanged

		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnSelectionChanged(SelectionChangedEventArgs args)
		{
			EventHandler<SelectionChangedEventArgs> d = this.SelectionChanged;

			if(d != null)
				d(this, args);
		}

		internal void RaiseSelectionChanged(SelectionChangedEventArgs args)
		{
			// The caret is moved to the selection end before handlers run, so a SelectionChanged
			// handler that reads the caret sees it already at the end the user was extending. The
			// second argument is passed as false, and no other caret work happens here.
			args.DocumentView.Caret.SetSnapshotPoint(args.DocumentView.SelectionManager.SelectionEnd.GetTextLocation(), false);
			this.OnSelectionChanged(args);
		}

		/// <summary>
		/// Occurs when the selection within a view has changed.
		/// </summary>
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		#endregion //SelectionChanged

		#region SelectionDragging

		/// <summary>
		/// Raises the <see cref="SelectionDragging"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnSelectionDragging(SelectionDraggingEventArgs args)
		{
			EventHandler<SelectionDraggingEventArgs> d = this.SelectionDragging;

			if(d != null)
				d(this, args);
		}

		internal void RaiseSelectionDragging(SelectionDraggingEventArgs args)
		{
			this.OnSelectionDragging(args);
		}

		/// <summary>
		/// Occurs while the mouse is draging a selection.
		/// </summary>
		public event EventHandler<SelectionDraggingEventArgs> SelectionDragging;

		#endregion //SelectionDragging

		#region SelectionDropping

		/// <summary>
		/// Raises the <see cref="SelectionDropping"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnSelectionDropping(SelectionDroppingEventArgs args)
		{
			EventHandler<SelectionDroppingEventArgs> d = this.SelectionDropping;

			if(d != null)
				d(this, args);
		}

		internal void RaiseSelectionDropping(SelectionDroppingEventArgs args)
		{
			this.OnSelectionDropping(args);
		}

		/// <summary>
		/// Occurs when a drag in the view has ended with the selection being dropped.
		/// </summary>
		public event EventHandler<SelectionDroppingEventArgs> SelectionDropping;

		#endregion //SelectionDropping

		#region SplitStatusChanged

		/// <summary>
		/// Raises the <see cref="SplitStatusChanged"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnSplitStatusChanged(SplitStatusChangedEventArgs args)
		{
			EventHandler<SplitStatusChangedEventArgs> d = this.SplitStatusChanged;

			if(d != null)
				d(this, args);
		}

		internal void RaiseSplitStatusChanged(SplitStatusChangedEventArgs args)
		{
			this.OnSplitStatusChanged(args);
		}

		/// <summary>
		/// Occurs after the split status has changed.
		/// </summary>
		public event EventHandler<SplitStatusChangedEventArgs> SplitStatusChanged;

		#endregion //SplitStatusChanged

		#region ViewLoaded

		/// <summary>
		/// Raises the <see cref="ViewLoaded"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnViewLoaded(ViewEventArgs args)
		{
			EventHandler<ViewEventArgs> d = this.ViewLoaded;

			if(d != null)
				d(this, args);
		}

		internal void RaiseViewLoaded(ViewEventArgs args)
		{
			this.OnViewLoaded(args);
		}

		/// <summary>
		/// Occurs after a view has been loaded and initialized.
		/// </summary>
		public event EventHandler<ViewEventArgs> ViewLoaded;

		#endregion //ViewLoaded

		#region ViewUnloaded

		/// <summary>
		/// Raises the <see cref="ViewUnloaded"/> event.
		/// </summary>
		/// <param name="args">Arguments associated with the event.</param>
		protected virtual void OnViewUnloaded(ViewEventArgs args)
		{
			EventHandler<ViewEventArgs> d = this.ViewUnloaded;

			if(d != null)
				d(this, args);
		}

		internal void RaiseViewUnloaded(ViewEventArgs args)
		{
			this.OnViewUnloaded(args);
		}

		/// <summary>
		/// Occurs when a view is about to be unloaded.
		/// </summary>
		public event EventHandler<ViewEventArgs> ViewUnloaded;

		#endregion //ViewUnloaded

		#endregion //Events

		#region Nested Types

		#region CurrentActiveSplitterType
		/// <summary>
		/// This records which kind of splitter, if any, the user is dragging right now.
		/// </summary>
		private enum CurrentActiveSplitterType
		{
			None,
			Regular,
			Mini,
		} 
		#endregion //CurrentActiveSplitterType

		#region DocumentChangeInfo

		/// <summary>
		/// Helper class that stores the original and new document so we can process it from a synchronous call.
		/// </summary>
		private class DocumentChangeInfo
		{
			#region Constructor
			internal DocumentChangeInfo(TextDocument oldDocument, TextDocument newDocument)
			{
				this.OldDocument = oldDocument;
				this.NewDocument = newDocument;
			} 
			#endregion //Contructor

			#region Properties
			internal TextDocument OldDocument { get; set; }
			internal TextDocument NewDocument { get; set; }
			#endregion //Properties
		}

		#endregion //DocumentChangeInfo
	
		#endregion //Nested Types

		#region ICommandTarget Members

		object ICommandTarget.GetParameter(CommandSource source)
		{
			// The editor is passed as the parameter only to its own commands.
			if (source.Command is SyntaxEditorCommand)
				return this;

			return null;
		}

		bool ICommandTarget.SupportsCommand(System.Windows.Input.ICommand command)
		{
			CommandBase cb = command as CommandBase;
			if (cb != null && cb.CommandSource != null && cb.CommandSource.Parameter != null)
			{
				// the command must be associated explicitly since that means it is from a control
				return cb.CommandSource.Parameter == this;
			}

			return command is SyntaxEditorCommand;
		}

		#endregion
	}
}
