/*
 * Hosts a document view inside a templated control and routes input and IME calls to it.
 * OnApplyTemplate finds the named template parts and throws if a required one is missing, then
 * syncs the zoom, builds presenters for built-in and custom margins in the four margin panels, and
 * orders them. Keyboard, text and mouse events are forwarded to the EditorDocumentView's handlers
 * when the view is of that type. Two property trackers on the owning editor re-run margin building
 * and zoom sync when its CustomMarginVersion or ZoomLevel changes. As an IImeEditor it keeps an
 * ImeEditorHelper only while IME is enabled and the document is writable. It opens an undo
 * transaction when a composition starts and commits it or rolls it back when the composition ends.
 */
using Synetors.Windows.Ime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;


namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// OnApplyTemplate throws InvalidOperationException for every part listed here except the host
	/// grid, so a custom template must supply all the others with these names and types.
	/// </summary>
	[TemplatePart(Name = TextAreaName, Type = typeof(EditorDocumentViewTextArea))]
	[TemplatePart(Name = BottomMarginAreaName, Type = typeof(EditorDocumentViewMarginPanel))]
	[TemplatePart(Name = TextAreaScaleTransformName, Type = typeof(ScaleTransform))]
	[TemplatePart(Name = TextAreaLayoutTransformerName, Type = typeof(Controls.Primitives.LayoutTransformer))]
	[TemplatePart(Name = TextAreaHostGridName, Type = typeof(Grid))]
	[TemplatePart(Name = VerticalScrollBarAreaName, Type = typeof(EditorDocumentViewScrollBarArea))]
	[TemplatePart(Name = HorizontalScrollBarAreaName, Type = typeof(EditorDocumentViewScrollBarArea))]
	[TemplatePart(Name = LeftMarginAreaName, Type = typeof(EditorDocumentViewMarginPanel))]
	[TemplatePart(Name = TopMarginAreaName, Type = typeof(EditorDocumentViewMarginPanel))]
	[TemplatePart(Name = RightMarginAreaName, Type = typeof(EditorDocumentViewMarginPanel))]
	public class EditorDocumentViewPresenter : Control, IImeEditor
	{
		/// <summary>
		/// Each name is passed to GetTemplateChild and must match the x:Name used in the control
		/// template exactly.
		/// </summary>
		private const string TextAreaName = "TextArea";
		private const string TextAreaHostGridName = "TextAreaHostGrid";
		private const string VerticalScrollBarAreaName = "VerticalScrollBarArea";
		private const string HorizontalScrollBarAreaName = "HorizontalScrollBarArea";
		private const string LeftMarginAreaName = "LeftMarginArea";
		private const string TopMarginAreaName = "TopMarginArea";
		private const string RightMarginAreaName = "RightMarginArea";
		private const string BottomMarginAreaName = "BottomMarginArea";
		private const string TextAreaLayoutTransformerName = "TextAreaLayoutTransformer";
		private const string TextAreaScaleTransformName = "TextAreaScaleTransform";

		/// <summary>
		/// These part fields stay null until OnApplyTemplate runs, and the margin and zoom members
		/// read them without null checks, so those members may only be called after the template is
		/// applied.
		/// </summary>
		private EditorDocumentViewTextArea _textArea;
		private Grid _textAreaHostGrid;
		private EditorDocumentViewScrollBarArea _verticalScrollBarArea;
		private EditorDocumentViewScrollBarArea _horizontalScrollBarArea;
		private EditorDocumentViewMarginPanel _leftMarginArea;
		private EditorDocumentViewMarginPanel _topMarginArea;
		private EditorDocumentViewMarginPanel _rightMarginArea;
		private EditorDocumentViewMarginPanel _bottomMarginArea;
		/// <summary>
		/// Created in the constructor, each tracker watches one property of the owning editor and
		/// calls back into this presenter when that property changes.
		/// </summary>
		private Windows.Internal.PropertyValueTracker _customMarginVersionTracker;
		private Windows.Internal.PropertyValueTracker _zoomLevelTracker;
		private ScaleTransform _textAreaScaleTransform;
		private Controls.Primitives.LayoutTransformer _textAreaLayoutTransformer;
		/// <summary>
		/// Set in OnGotFocus and cleared in OnLostFocus; it is only one of the inputs
		/// HasFocusResolved combines.
		/// </summary>
		private bool _hasFocus;
		/// <summary>
		/// Non-null only while IME is enabled on the editor and the document is writable;
		/// UpdateImeEditorHelperStatus creates and disposes it, and OnUnloaded also disposes it.
		/// </summary>
		private ImeEditorHelper _imeEditorHelper;
		/// <summary>
		/// Holds the undo transaction opened by OnCompositionStarting; OnCompositionEnding closes
		/// it if it is still open and then resets this field to null.
		/// </summary>
		private EditorUndoTransaction _currentCompositionTransaction;
		/// <summary>
		/// Environment.TickCount at the most recent GotFocus; it is an int millisecond count that
		/// can wrap, so compare values by difference rather than by order.
		/// </summary>
		private int _lastGotFocusTickCount;

		#region ctor
		/// <summary>
		/// The default style key lets the theme style for this exact type apply, and the sealed
		/// empty Style replaces the focus visual so no focus rectangle is drawn around the
		/// presenter; sealing makes the shared default immutable.
		/// </summary>
		static EditorDocumentViewPresenter()
		{
			Type forType = typeof(EditorDocumentViewPresenter);
			DefaultStyleKeyProperty.OverrideMetadata(forType, new FrameworkPropertyMetadata(forType));

			Style emptyFocusStyle = new Style();
			emptyFocusStyle.Seal();

			FocusVisualStyleProperty.OverrideMetadata(forType, new FrameworkPropertyMetadata(emptyFocusStyle));
		}

		/// <summary>
		/// DocumentView and SyntaxEditor must be assigned before the trackers and
		/// UpdateImeEditorHelperStatus run, because both read them; the helper update also reads
		/// DocumentView.Document.IsReadOnly.
		/// </summary>
		internal EditorDocumentViewPresenter(DocumentViewBase documentView)
		{
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;

			this._customMarginVersionTracker = new Windows.Internal.PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.CustomMarginVersionProperty), this.OnCustomMarginVersionChanged);
			this._zoomLevelTracker = new Windows.Internal.PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.ZoomLevelProperty), this.OnZoomLevelChanged);


			this.UpdateImeEditorHelperStatus();

			this.BindImeAttachedPropertiesToSyntaxEditor();
		}

		/// <summary>
		/// The IME counts as enabled only when it is enabled on the owning editor and not suspended
		/// there; the presenter's own attached values are not consulted.
		/// </summary>
		private bool GetIsImeEnabledOnControl()
		{
			return !InputMethod.GetIsInputMethodSuspended(this.SyntaxEditor) && InputMethod.GetIsInputMethodEnabled(this.SyntaxEditor);
		}

		/// <summary>
		/// One-way bindings copy the editor's input language and preferred IME state onto this
		/// element, which is the one that takes keyboard focus, so settings made on the editor also
		/// apply while typing here.
		/// </summary>
		private void BindImeAttachedPropertiesToSyntaxEditor()
		{
			Binding binding = new Binding();
			binding.Path = new PropertyPath(InputLanguageManager.InputLanguageProperty);
			binding.Source = this.DocumentView.SyntaxEditor;
			binding.Mode = BindingMode.OneWay;
			this.SetBinding(InputLanguageManager.InputLanguageProperty, binding);

			binding = new Binding();
			binding.Path = new PropertyPath(InputMethod.PreferredImeStateProperty);
			binding.Source = this.DocumentView.SyntaxEditor;
			binding.Mode = BindingMode.OneWay;
			this.SetBinding(InputMethod.PreferredImeStateProperty, binding);
		}
		#endregion ctor

		#region Base Overrides

		/// <summary>
		/// This runs on every arrange pass, before the base arrange, so the presenter always shows
		/// the editor's current background.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Reset Text Area to XSE's Background, which may have changed if the theme was switched.
			this.Background = this.SyntaxEditor.Background;
			return base.ArrangeOverride(finalSize);
		}

		#region OnApplyTemplate
		/// <summary>
		/// The order matters: the text area is initialized with the view first, all parts are
		/// resolved before SyncZoomLevel and the margin steps that use them, and built-in margins
		/// are created before custom ones so that the later sort covers both.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			if (this.DocumentView != null)
			{
				this.DocumentView.CreateAdornmentGeneratorsIfNecessary();
			}

			this._textArea = this.GetTemplateChild(TextAreaName) as EditorDocumentViewTextArea;
			if (this._textArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", TextAreaName, typeof(EditorDocumentViewTextArea).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			// Provide this presenter to the view.

			this._textArea.Initialize(this.DocumentView);

			// Host Grid.

			this._textAreaHostGrid = this.GetTemplateChild(TextAreaHostGridName) as Grid;
			// The host grid is optional; when present, ClipToBounds keeps scaled or scrolled text
			// area content from painting outside the grid.
			if (this._textAreaHostGrid != null)
			{
				this._textAreaHostGrid.ClipToBounds = true;
			}

			// Scroll Bars

			this._verticalScrollBarArea = this.GetTemplateChild(VerticalScrollBarAreaName) as EditorDocumentViewScrollBarArea;
			// Every required part follows the same pattern: a missing element or one of the wrong
			// type yields null from the 'as' cast, which raises the localized missing-part error
			// naming the part, its expected type and this control.
			if (this._verticalScrollBarArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", VerticalScrollBarAreaName, typeof(EditorDocumentViewScrollBarArea).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			this._horizontalScrollBarArea = this.GetTemplateChild(HorizontalScrollBarAreaName) as EditorDocumentViewScrollBarArea;
			if (this._horizontalScrollBarArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", HorizontalScrollBarAreaName, typeof(EditorDocumentViewScrollBarArea).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			// Margins

			this._leftMarginArea = this.GetTemplateChild(LeftMarginAreaName) as EditorDocumentViewMarginPanel;
			if (this._leftMarginArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", LeftMarginAreaName, typeof(EditorDocumentViewMarginPanel).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			this._topMarginArea = this.GetTemplateChild(TopMarginAreaName) as EditorDocumentViewMarginPanel;
			if (this._topMarginArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", TopMarginAreaName, typeof(EditorDocumentViewMarginPanel).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			this._rightMarginArea = this.GetTemplateChild(RightMarginAreaName) as EditorDocumentViewMarginPanel;
			if (this._rightMarginArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", RightMarginAreaName, typeof(EditorDocumentViewMarginPanel).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			this._bottomMarginArea = this.GetTemplateChild(BottomMarginAreaName) as EditorDocumentViewMarginPanel;
			if (this._bottomMarginArea == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", BottomMarginAreaName, typeof(EditorDocumentViewMarginPanel).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			// Layout Transformer

			this._textAreaLayoutTransformer = this.GetTemplateChild(TextAreaLayoutTransformerName) as Controls.Primitives.LayoutTransformer;
			if (this._textAreaLayoutTransformer == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", TextAreaLayoutTransformerName, typeof(Controls.Primitives.LayoutTransformer).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			// Scale Transform

			this._textAreaScaleTransform = this.GetTemplateChild(TextAreaScaleTransformName) as ScaleTransform;
			if (this._textAreaScaleTransform == null)
			{
				throw new InvalidOperationException(
					SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", TextAreaScaleTransformName, typeof(ScaleTransform).Name, typeof(EditorDocumentViewPresenter).Name));
			}

			// Update state.

			this.SyncZoomLevel();

			// Create margins.

			this.CreateBuiltInMargins();
			// VerifyCustomMargins removes only non-built-in presenters, so the built-in margins
			// just added stay in place and are re-sorted together with the custom ones.
			this.VerifyCustomMargins();

			// Initialize visual state.
			this.EnsureVisualStates();
		}
		#endregion // OnApplyTemplate

		#region OnGotFocus
		/// <summary>
		/// The focus flag and tick count are updated before the caret and adornment refreshes, so
		/// anything those refreshes read through HasFocusResolved already sees the new state.
		/// </summary>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);

			// Recorded on every GotFocus, including a refocus of an already focused presenter.
			this._lastGotFocusTickCount = Environment.TickCount;

			this._hasFocus = true;

			// Update carets

			var documentView = this.DocumentView as EditorDocumentView;
			if (documentView != null)
			{
				documentView.Caret.UpdateVisibility();
			}

			// Update adornments

			if (this.TextArea != null)
			{
				this.TextArea.AdornmentLayersManager.InvalidateAllLayers();
			}

		}
		#endregion // OnGotFocus	

		#region OnKeyDown
		/// <summary>
		/// The args are passed by ref, so the keyboard handler may replace the object;
		/// base.OnKeyDown then receives whatever e refers to afterwards.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).KeyboardHandler.OnKeyDown(ref e);
			}

			base.OnKeyDown(e);
		}
		#endregion // OnKeyDown

		#region OnLostFocus
		/// <summary>
		/// Mirrors OnGotFocus: the flag is cleared first, then caret visibility and all adornment
		/// layers are refreshed.
		/// </summary>
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);

			this._hasFocus = false;

			// Update carets

			var documentView = this.DocumentView as EditorDocumentView;
			if (documentView != null)
			{
				documentView.Caret.UpdateVisibility();
			}

			// Update adornments

			if (this.TextArea != null)
			{
				this.TextArea.AdornmentLayersManager.InvalidateAllLayers();
			}
		}
		#endregion // OnLostFocus

		#region OnMouseEnter
		/// <summary>
		/// Enter and leave are forwarded before the base call and are never marked handled here.
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).MouseHandler.OnMouseEnter(e);
			}

			base.OnMouseEnter(e);
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).MouseHandler.OnMouseLeave(e);
			}

			base.OnMouseLeave(e);
		}
		#endregion // OnMouseLeave

		#region OnMouseLeftButtonDown
		/// <summary>
		/// Only a ClickCount of exactly 2 is treated as a double click, which skips activation and
		/// focusing; a single or triple click activates the view, takes focus and starts the normal
		/// button-down handling.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			EditorDocumentView editorDocumentView = this.DocumentView as EditorDocumentView;
			if (editorDocumentView != null)
			{
				if (e.ClickCount == 2)
				{
					editorDocumentView.MouseHandler.OnMouseDoubleClick(e);
				}
				else
				{
					editorDocumentView.Activate();

					// This is a bit of a hack.  We want to ensure the DocumentViewPresenter has focus.  It turns out that focus
					// isn't always set if the we click in the XSE but it's really focus isn't set on this control in klasslib.
					// This usually happens before the first control is visualized and focusable and for some reason this is the first
					// control that gets focus.  As a result, we don't see the DocumentViewPresenter get focus so when the user tries
					// to interact with it we set focus then.
					this.Focus();
					// Both logical and keyboard focus are requested here, so keyboard input
					// arrives at this presenter even when earlier focus handling did not move
					// focus here.
					Keyboard.Focus(this);

					editorDocumentView.MouseHandler.OnMouseLeftButtonDown(e, false);
				}

				// The event is marked handled only when the view is an EditorDocumentView; the
				// base method is still called in every case.
				e.Handled = true;
			}

			base.OnMouseLeftButtonDown(e);
		}
		#endregion // OnMouseLeftButtonDown

		#region OnMouseLeftButtonUp
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).MouseHandler.OnMouseLeftButtonUp(e);
			}

			base.OnMouseLeftButtonUp(e);
		}
		#endregion // OnMouseLeftButtonUp

		#region OnMouseMove
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).MouseHandler.OnMouseMove(e);
			}

			base.OnMouseMove(e);
		}
		#endregion // OnMouseMove

		#region OnMouseWheel
		/// <summary>
		/// When the editor reports that the wheel should zoom, the event is not forwarded, so the
		/// view does not scroll for that wheel turn.
		/// </summary>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				if (!this.SyntaxEditor.ShouldZoom())
				{
					(this.DocumentView as EditorDocumentView).MouseHandler.OnMouseWheel(e);
				}
			}

			base.OnMouseWheel(e);
		}
		#endregion // OnMouseWheel

		#region OnTextInput
		/// <summary>
		/// Text input is passed by ref like key down, so the base call sees any replacement the
		/// keyboard handler makes.
		/// </summary>
		protected override void OnTextInput(TextCompositionEventArgs e)
		{
			if (this.DocumentView is EditorDocumentView)
			{
				(this.DocumentView as EditorDocumentView).KeyboardHandler.OnTextInput(ref e);
			}
			base.OnTextInput(e);
		}
		#endregion // OnTextInput
		#endregion // Base Overrides

		#region Internal Methods

		#region ForceImeCompositionEnd
		/// <summary>
		/// Nothing happens without a helper or outside a composition; the direct cast to
		/// EditorDocumentView is only evaluated once a helper exists.
		/// </summary>
		internal void ForceImeCompositionEnd()
		{
			if (this._imeEditorHelper != null && ((EditorDocumentView)this.DocumentView).ImeEditorHelperState.IsInComposition)
			{
				this._imeEditorHelper.CompleteComposition(false);
			}
		}
		#endregion // ForceImeCompositionEnd

		#region GetMarginAreaHeight
		/// <summary>
		/// Returns the laid-out ActualHeight of the panel for the given location, or 0 for any
		/// value that is not one of the four locations; the panels must already exist.
		/// </summary>
		internal double GetMarginAreaHeight(EditorDocumentViewMarginLocation marginLocation)
		{
			switch (marginLocation)
			{
				case EditorDocumentViewMarginLocation.Left: return this._leftMarginArea.ActualHeight;
				case EditorDocumentViewMarginLocation.Top: return this._topMarginArea.ActualHeight;
				case EditorDocumentViewMarginLocation.Right: return this._rightMarginArea.ActualHeight;
				case EditorDocumentViewMarginLocation.Bottom: return this._bottomMarginArea.ActualHeight;
				default: return 0d;
			}
		}
		#endregion // GetMarginAreaHeight

		#region GetMarginAreaWidth
		/// <summary>
		/// Same lookup as GetMarginAreaHeight but returns ActualWidth, again 0 for an unknown
		/// location.
		/// </summary>
		internal double GetMarginAreaWidth(EditorDocumentViewMarginLocation marginLocation)
		{
			switch (marginLocation)
			{
				case EditorDocumentViewMarginLocation.Left: return this._leftMarginArea.ActualWidth;
				case EditorDocumentViewMarginLocation.Top: return this._topMarginArea.ActualWidth;
				case EditorDocumentViewMarginLocation.Right: return this._rightMarginArea.ActualWidth;
				case EditorDocumentViewMarginLocation.Bottom: return this._bottomMarginArea.ActualWidth;
				default: return 0d;
			}
		}
		#endregion // GetMarginAreaWidth

		#region OnUnloaded
		/// <summary>
		/// The disposed helper is not recreated on a later load; a new one appears only when
		/// UpdateImeEditorHelperStatus runs again, through the IME state or read-only
		/// notifications.
		/// </summary>
		internal void OnUnloaded()
		{
			if (this._imeEditorHelper != null)
			{
				this._imeEditorHelper.Dispose();
				this._imeEditorHelper = null;
			}
		}
		#endregion // OnUnloaded

		#region GetMarginDefinition (static)
		/// <summary>
		/// Reads the MarginBase stored on a presenter by AddMarginToPanel; an element that never
		/// received it returns the property's null default.
		/// </summary>
		internal static MarginBase GetMarginDefinition(DependencyObject d)
		{
			return (MarginBase)d.GetValue(MarginDefinitionProperty);
		}
		#endregion // GetMarginDefinition (static)

		#region GetMarginPosition (static)
		/// <summary>
		/// Reads the index that SortMarginPositionsInLocation wrote, or the default of 0 if the
		/// presenter was never sorted.
		/// </summary>
		internal static Int32 GetMarginPosition(DependencyObject d)
		{
			return (Int32)d.GetValue(MarginPositionProperty);
		}
		#endregion // GetMarginPostion (static)

		#region OnDocumentReadOnlyStatusChange
		/// <summary>
		/// Making the document read-only disposes the IME helper, and making it writable again
		/// creates a new one if IME is enabled.
		/// </summary>
		internal void OnDocumentReadOnlyStatusChange()
		{
			this.UpdateImeEditorHelperStatus();
		}
		#endregion // OnDocumentReadOnlyStatusChange

		#region RemoveAllMarginPresenters
		/// <summary>
		/// Unlike VerifyCustomMargins this also removes built-in presenters, and every removed
		/// margin receives OnPresenterDiscarded.
		/// </summary>
		internal void RemoveAllMarginPresenters()
		{
			this.RemoveMarginPresentersFromMarginPanel(this._leftMarginArea, true);
			this.RemoveMarginPresentersFromMarginPanel(this._topMarginArea, true);
			this.RemoveMarginPresentersFromMarginPanel(this._rightMarginArea, true);
			this.RemoveMarginPresentersFromMarginPanel(this._bottomMarginArea, true);
		}
		#endregion // RemoveAllMarginPresenters

		#region OnImeStateChanged
		/// <summary>
		/// Re-evaluates IME enablement, creating or disposing the helper to match.
		/// </summary>
		internal void OnImeStateChanged()
		{
			this.UpdateImeEditorHelperStatus();
		}
		#endregion // OnImeStateChanged

		#endregion // Internal Methods

		#region Internal Properties

		#region DocumentView
		/// <summary>
		/// Gets the <see cref="DocumentViewBase"/> that displays the document.
		/// </summary>
		/// <value>The <see cref="DocumentViewBase"/> that displays the document.</value>
		internal DocumentViewBase DocumentView
		{
			get;
			private set;
		}
		#endregion // DocumentView	

		#region HasFocusResolved
		/// <summary>
		/// True only when the presenter regards itself as focused and the editor still holds
		/// keyboard focus somewhere inside it; for example, _hasFocus may still be true while focus
		/// has left the editor, and the result is then false.
		/// </summary>
		internal bool HasFocusResolved
		{
			get
			{
				// This property is on the presenter and not the textarea because it is the
				// presenter that decides whether to set focus or not (the primary place for translation of
				// focus state, e.g., like how the up and down arrow key will move the caret instead of
				// having focus move off to the ScrollbarArea as it would if the presenter did not
				// consider itself as "Having Focus".

				return (this._hasFocus || this.IsFocused || this.IsKeyboardFocusWithin) && this.DocumentView.SyntaxEditor.IsKeyboardFocusWithin;

			}
		}
		#endregion // HasFocusResolved	

		#region HorizontalScrollBarArea
		/// <summary>
		/// Gets the <see cref="EditorDocumentViewScrollBarArea"/> that hosts the horizontal scroll bar.
		/// </summary>
		/// <value>The <see cref="EditorDocumentViewScrollBarArea"/> that hosts the horizontal scroll bar.</value>
		internal EditorDocumentViewScrollBarArea HorizontalScrollBarArea
		{
			get
			{
				return this._horizontalScrollBarArea;
			}
		}
		#endregion // HorizontalScrollBarArea	

		#region SyntaxEditor
		/// <summary>
		/// Gets the <see cref="XamSyntaxEditor"/> that owns this document view presenter.
		/// </summary>
		/// <value>The <see cref="XamSyntaxEditor"/> that owns this document view presenter.</value>
		internal XamSyntaxEditor SyntaxEditor
		{
			get;
			private set;
		}
		#endregion // SyntaxEditor

		#region TextArea
		/// <summary>
		/// Gets the text area <see cref="EditorDocumentViewTextArea"/> defined by the template.
		/// </summary>
		/// <value>The text area <see cref="EditorDocumentViewTextArea"/> defined by the control template.</value>
		internal EditorDocumentViewTextArea TextArea
		{
			get
			{
				return this._textArea;
			}
		}
		#endregion // TextArea

		#region VerticalScrollBarArea
		/// <summary>
		/// Gets the <see cref="EditorDocumentViewScrollBarArea"/> that hosts the vertical scroll bar.
		/// </summary>
		/// <value>The <see cref="EditorDocumentViewScrollBarArea"/> that hosts the vertical scroll bar.</value>
		internal EditorDocumentViewScrollBarArea VerticalScrollBarArea
		{
			get
			{
				return this._verticalScrollBarArea;
			}
		}
		#endregion // VerticalScrollBarArea	

		#region LastGotFocusTickCount
		/// <summary>
		/// Stays 0 until the presenter first receives focus.
		/// </summary>
		internal int LastGotFocusTickCount
		{
			get
			{
				return this._lastGotFocusTickCount;
			}
		}
		#endregion //LastGotFocusTickCount

		#endregion // Internal Properties

		#region MarginDefinition

		/// <summary>
		/// Attached and read-only, so only code holding the key can set it; AddMarginToPanel stores
		/// the MarginBase each presenter displays, with a null default.
		/// </summary>
		internal static readonly DependencyPropertyKey MarginDefinitionPropertyKey = DependencyPropertyUtilities.RegisterAttachedReadOnly(
			"MarginDefinition",
			typeof(MarginBase), typeof(EditorDocumentViewPresenter),
			null, null);

		internal static readonly DependencyProperty MarginDefinitionProperty = MarginDefinitionPropertyKey.DependencyProperty;

		#endregion // MarginDefinition

		#region MarginPosition

		/// <summary>
		/// Read-only attached property holding a presenter's index in its panel's sorted margin
		/// order, with a default of 0.
		/// </summary>
		internal static readonly DependencyPropertyKey MarginPositionPropertyKey = DependencyPropertyUtilities.RegisterAttachedReadOnly(
			"MarginPosition",
			typeof(Int32), typeof(EditorDocumentViewPresenter),
			0, null);

		internal static readonly DependencyProperty MarginPositionProperty = MarginPositionPropertyKey.DependencyProperty;

		#endregion // MarginPosition

		#region Private Methods

		#region VerifyCustomMargins
		/// <summary>
		/// Every change of the custom margin version rebuilds all custom presenters: existing ones
		/// are discarded, one new presenter is created for each non-built-in margin in
		/// CustomMargins, and all four panels are re-sorted.
		/// </summary>
		private void VerifyCustomMargins()
		{
			// Reset any prior to placing them again.

			this.RemoveMarginPresentersFromMarginPanel(this._leftMarginArea, false);
			this.RemoveMarginPresentersFromMarginPanel(this._topMarginArea, false);
			this.RemoveMarginPresentersFromMarginPanel(this._rightMarginArea, false);
			this.RemoveMarginPresentersFromMarginPanel(this._bottomMarginArea, false);

			ObservableCollection<MarginBase> customMargins = this.SyntaxEditor.CustomMargins;
			foreach (MarginBase marginBase in customMargins)
			{
				// Built-in margins found in CustomMargins are skipped, because their presenters
				// come from the document view's BuiltInMargins in CreateBuiltInMargins.
				if (!marginBase.IsBuiltInMargin)
				{
					FrameworkElement marginPresenter = marginBase.CreatePresenter(this.DocumentView);

					this.AddMarginToPanel(marginBase, marginPresenter);
				}
			}
			this.SortAllMarginPositions();
		}
		#endregion // VerifyCustomMargins

		#region OnCustomMarginVersionChanged
		private void OnCustomMarginVersionChanged()
		{
			this.VerifyCustomMargins();
		}
		#endregion // OnCustomMarginVersionChanged

		#region OnZoomLevelChanged
		private void OnZoomLevelChanged()
		{
			this.SyncZoomLevel();
		}
		#endregion // OnZoomLevelChanged

		#region RemoveMarginPresentersFromMarginPanel
		/// <summary>
		/// Walks the children from the end so RemoveAt does not shift unvisited indexes; for
		/// example, with [A custom, B built-in, C custom] and the flag false, C is removed, B kept
		/// and A removed, leaving [B].
		/// </summary>
		private void RemoveMarginPresentersFromMarginPanel(EditorDocumentViewMarginPanel marginPanel, bool includeBuiltInMarginPresenters)
		{
			UIElementCollection marginPresentersInPanel = marginPanel.Children;

			for (int c = marginPresentersInPanel.Count - 1; c > -1; c--)
			{
				UIElement marginPresenter = marginPresentersInPanel[c];

				MarginBase marginBase = EditorDocumentViewPresenter.GetMarginDefinition(marginPresenter);

				// Custom presenters are always removed, and built-in ones only when
				// includeBuiltInMarginPresenters is true.
				bool removeMargin = (marginBase.IsBuiltInMargin ? includeBuiltInMarginPresenters : true);

				if (removeMargin)
				{
					// The margin is told its presenter is discarded before the presenter leaves
					// the panel.
					marginBase.OnPresenterDiscarded(marginPresenter as FrameworkElement);

					marginPresentersInPanel.RemoveAt(c);
				}
			}
		}
		#endregion // RemoveMarginPresentersFromMarginPanel

		#region EnsureVisualStates
		private void EnsureVisualStates()
		{
		}
		#endregion // EnsureVisualStates	

		#region SortAllMarginPositions
		/// <summary>
		/// Sorts each of the four panels independently, so positions are relative to one location
		/// only.
		/// </summary>
		private void SortAllMarginPositions()
		{
			this.SortMarginPositionsInLocation(this._leftMarginArea);
			this.SortMarginPositionsInLocation(this._topMarginArea);
			this.SortMarginPositionsInLocation(this._rightMarginArea);
			this.SortMarginPositionsInLocation(this._bottomMarginArea);
		}
		#endregion // SortAllMarginPositions

		#region SortMarginPositionsInLocation
		/// <summary>
		/// Collects each child's margin definition, lets PositionSorter reorder that list, then
		/// writes every child's index in the sorted list to MarginPosition without changing the
		/// order of Children itself; for example, children [X, Y] sorted to [Y, X] give X position
		/// 1 and Y position 0.
		/// </summary>
		private void SortMarginPositionsInLocation(EditorDocumentViewMarginPanel marginPanel)
		{
			UIElementCollection marginPresentersInPanel = marginPanel.Children;

			int marginCount = marginPresentersInPanel.Count;
			List<Synetors.ISupportPositioning> marginDefinitions = new List<ISupportPositioning>(marginCount);

			for (int c = 0; c < marginCount; c++)
			{
				MarginBase marginDefinition = GetMarginDefinition(marginPresentersInPanel[c]);

				// Children without a definition are left out of the sort, so IndexOf later gives
				// them -1 as their position.
				if (marginDefinition != null)
				{
					marginDefinitions.Add(marginDefinition);
				}
			}

			bool validHeaders;
			PositionSorter.Sort(marginDefinitions, out validHeaders, null);
			// Invalid positioning info is only logged; the sorter's result is still applied.
			if (!validHeaders)
			{
				SyntaxEditorUtilities.LogDebuggerError(DebugErrorEventID.Layout, "Layout",
					"Invalid ISupportPositioning info specified for one or more Margins.  Margin order will be undefined.");
			}

			// Sync up the actual positions into the Children collection
			for (int c = 0; c < marginCount; c++)
			{
				MarginBase marginDefinition = GetMarginDefinition(marginPresentersInPanel[c]);

				int sortedPosition = marginDefinitions.IndexOf(marginDefinition);

				FrameworkElement marginPresenter = marginPresentersInPanel[c] as FrameworkElement;

				marginPresenter.SetValue(MarginPositionPropertyKey, sortedPosition);
			}
		}
		#endregion // SortMarginPositionsInLocation

		#region BindBuiltInMarginVisibility
		/// <summary>
		/// Binds the presenter's Visibility one-way to the editor property with the given name, so
		/// changing that property on the editor shows or hides the margin.
		/// </summary>
		private void BindBuiltInMarginVisibility(FrameworkElement marginPresenter, DependencyProperty property)
		{
			Binding binding = new Binding(DependencyPropertyUtilities.GetName(property));
			binding.Source = this.SyntaxEditor;
			binding.Mode = BindingMode.OneWay;

			marginPresenter.SetBinding(VisibilityProperty, binding);
		}
		#endregion // BindBuiltInMarginVisibility

		#region CreateBuiltInMargins
		/// <summary>
		/// Only an EditorDocumentView supplies built-in margins; for any other view this just sorts
		/// the panels, which are still empty.
		/// </summary>
		private void CreateBuiltInMargins()
		{
			var documentView = this.DocumentView as EditorDocumentView;

			if (documentView != null)
			{
				ObservableCollection<MarginBase> builtInMargins = documentView.BuiltInMargins;

				foreach (MarginBase margin in builtInMargins)
				{
					FrameworkElement marginPresenter = margin.CreatePresenter(this.DocumentView);

					// Only the line number and ruler margins get their visibility from editor
					// properties; other built-in margins keep whatever visibility their presenter
					// sets.
					if (margin is LineNumberMargin)
					{
						this.BindBuiltInMarginVisibility(marginPresenter, XamSyntaxEditor.LineNumberMarginVisibilityProperty);
					}

					if (margin is RulerMargin)
					{
						this.BindBuiltInMarginVisibility(marginPresenter, XamSyntaxEditor.RulerMarginVisibilityProperty);
					}

					this.AddMarginToPanel(margin, marginPresenter);
				}
			}

			this.SortAllMarginPositions();
		}
		#endregion // CreateBuiltInMargins

		#region AddMarginToPanel
		/// <summary>
		/// The definition is attached before the presenter is added, because sorting and removal
		/// look it up on every child; a location outside the four known values adds the presenter
		/// to no panel.
		/// </summary>
		private void AddMarginToPanel(MarginBase margin, FrameworkElement marginPresenter)
		{
			marginPresenter.SetValue(MarginDefinitionPropertyKey, margin);

			switch (margin.Location)
			{
				case EditorDocumentViewMarginLocation.Left: this._leftMarginArea.Children.Add(marginPresenter); break;
				case EditorDocumentViewMarginLocation.Top: this._topMarginArea.Children.Add(marginPresenter); break;
				case EditorDocumentViewMarginLocation.Right: this._rightMarginArea.Children.Add(marginPresenter); break;
				case EditorDocumentViewMarginLocation.Bottom: this._bottomMarginArea.Children.Add(marginPresenter); break;
			}
		}
		#endregion // AddMarginToPanel

		#region SyncZoomLevel
		/// <summary>
		/// Both axes use the same resolved zoom, so scaling is uniform, with 2 doubling width and
		/// height; ApplyLayoutTransform then makes the layout transformer apply the new scale to
		/// layout.
		/// </summary>
		private void SyncZoomLevel()
		{
			this._textAreaScaleTransform.ScaleX = this.SyntaxEditor.ZoomLevelResolved;
			this._textAreaScaleTransform.ScaleY = this.SyntaxEditor.ZoomLevelResolved;

			this._textAreaLayoutTransformer.ApplyLayoutTransform();
		}
		#endregion // SyncZoomLevel	

		#region UpdateImeEditorHelperStatus
		/// <summary>
		/// With IME enabled and a writable document, an existing helper is kept and a missing one
		/// is created; in every other case any helper is disposed and cleared, so repeated calls
		/// with the same state change nothing.
		/// </summary>
		private void UpdateImeEditorHelperStatus()
		{
			bool isImeEnabled = this.GetIsImeEnabledOnControl();
			bool isDocumentReadOnly = this.DocumentView.Document.IsReadOnly;

			if (isImeEnabled && !isDocumentReadOnly)
			{
				if (this._imeEditorHelper == null)
				{
					this._imeEditorHelper = new ImeEditorHelper(this);
				}
			}
			else if (this._imeEditorHelper != null)
			{
				this._imeEditorHelper.Dispose();
				this._imeEditorHelper = null;
			}
		}
		#endregion // UpdateImeEditorHelperStatus	

		#endregion // Private Methods

		#region IImeEditor Members

		#region DebugId
		/// <summary>
		/// Label passed with every IME debug message written by this class.
		/// </summary>
		string IImeEditor.DebugId
		{
			get { return "XamSyntaxEditor"; }
		}
		#endregion //DebugId

		#region EditorElement
		FrameworkElement IImeEditor.EditorElement
		{
			get { return this; }
		}
		#endregion //EditorElement

		#region ImeMessageHookMode
		ImeMessageHookMode IImeEditor.ImeMessageHookMode
		{
			// Asks the IME layer to hook messages automatically whenever this element has keyboard
			// focus.
			get { return ImeMessageHookMode.ImeMessageHookModeAutomaticOnKeyboardFocus; }
		}
		#endregion //ImeMessageHookMode

		#region ImeEditorHelperState
		ImeEditorHelperState IImeEditor.ImeEditorHelperState
		{
			get
			{
				// The IME state lives on the EditorDocumentView, so the presenter only hands it
				// through.
				return (this.DocumentView as EditorDocumentView).ImeEditorHelperState;
			}
		}
		#endregion //ImeEditorHelperState

		#region PreferredCompositionWindowRect
		Rect IImeEditor.PreferredCompositionWindowRect
		{
			get { return this.GetPreferredCompositionWindowRect(); }
		}

		/// <summary>
		/// Starts from a 100 by 100 rectangle at the caret's pixel location, treated as being in
		/// this presenter's coordinates, moves its origin into root visual coordinates and then
		/// scales it to device pixels; at a device transform of 1.5 the size becomes 150 by 150.
		/// </summary>
		[SecuritySafeCritical]
		private Rect GetPreferredCompositionWindowRect()
		{
			Point topLeft = this.SyntaxEditor.Caret.PixelLocation;
			Point bottomRight = new Point(topLeft.X, topLeft.Y);
			Rect windowRect = new Rect(bottomRight.X, bottomRight.Y, 100, 100);

			PresentationSource presentationSource = PresentationSource.FromVisual(this);
			Visual rootVisual = presentationSource.RootVisual;
			if (rootVisual != null)
			{
				// Calculate the proper screen position given this frameworkelements position
				GeneralTransform transform = this.TransformToAncestor(rootVisual);
				Point mouseDownRootVisualPoint = transform.Transform(new Point(windowRect.Left, windowRect.Top));
				windowRect = new Rect(mouseDownRootVisualPoint.X, mouseDownRootVisualPoint.Y, windowRect.Width, windowRect.Height);

				Matrix m = presentationSource.CompositionTarget.TransformToDevice;
				windowRect.Transform(m);
				return windowRect;
			}

			return windowRect;
		}
		#endregion //PreferredCompositionWindowRect

		#region SelectionLength
		int IImeEditor.SelectionLength
		{
			get
			{
				return (this.DocumentView as EditorDocumentView).SelectionManager.SelectionLength;
			}
		}
		#endregion //SelectionLength

		#region SelectionStart
		int IImeEditor.SelectionStart
		{
			get
			{
				return (int)(this.DocumentView as EditorDocumentView).SelectionManager.SelectionStart;
			}
		}
		#endregion //SelectionStart

		#region SelectionEnd
		int IImeEditor.SelectionEnd
		{
			get
			{
				return (int)(this.DocumentView as EditorDocumentView).SelectionManager.SelectionEnd;
			}
		}
		#endregion //SelectionEnd

		#region DeleteRange
		void IImeEditor.DeleteRange(int start, int length)
		{
			EditorDocumentView editorDocumentView = (this.DocumentView as EditorDocumentView);
			Caret caret = this.SyntaxEditor.Caret;

			SyntaxEditorUtilities.ReplaceTextHelper(editorDocumentView, editorDocumentView.Document, caret.SnapshotPoint, string.Empty, start, length);

			ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.DeleteRange Start= '" + start + "', Length='" + length + "'", ((IImeEditor)this).DebugId);
		}
		#endregion //DeleteRange

		#region EnsureCaretIsVisible
		void IImeEditor.EnsureCaretIsVisible()
		{
			EditorDocumentView editorDocumentView = (this.DocumentView as EditorDocumentView);
			editorDocumentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();

			ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.EnsureCaretIsVisible", ((IImeEditor)this).DebugId);
		}
		#endregion //EnsureCaretIsVisible

		#region GetCandidateWindowExclusionRect

		/// <summary>
		/// Transforms both corners to root visual coordinates and then to device pixels, enforcing
		/// a minimum of 100 by 30; for example, device corners (10,20) and (40,35) give a width of
		/// max(100,30)=100 and a height of max(30,15)=30.
		/// </summary>
		[SecuritySafeCritical]
		private Rect GetTransformedRectFromTextAreaPoints(Point topLeft, Point bottomRight, Rect defaultRect)
		{
			Rect rect = defaultRect;

			PresentationSource presentationSource = PresentationSource.FromVisual(this);
			// Without a presentation source or root visual the default rectangle is returned
			// unchanged.
			if (presentationSource != null)
			{
				Visual visual = presentationSource.RootVisual;
				if (visual != null)
				{
					GeneralTransform transform = this.TransformToAncestor(visual);
					transform.TryTransform(topLeft, out topLeft);
					transform.TryTransform(bottomRight, out bottomRight);

					HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
					Matrix m = hwndSource.CompositionTarget.TransformToDevice;

					topLeft = m.Transform(topLeft);
					bottomRight = hwndSource.CompositionTarget.TransformToDevice.Transform(bottomRight);

					rect.X = topLeft.X;
					rect.Y = topLeft.Y;
					rect.Width = Math.Max(100, bottomRight.X - topLeft.X);
					rect.Height = Math.Max(30, bottomRight.Y - topLeft.Y);
				}
			}

			return rect;
		}

		/// <summary>
		/// Maps the composition's start and end offsets to snapshot points, then to line and
		/// character locations, then to view points, so the candidate window can avoid the composed
		/// text.
		/// </summary>
		Rect IImeEditor.GetCandidateWindowExclusionRect(int compositionStartOffset, int compositionEndOffset)
		{
			EditorDocumentView editorDocumentView = this.DocumentView as EditorDocumentView;

			Synetors.Documents.TextDocumentSnapshot currentSnapshot = editorDocumentView.CurrentSnapshot;
			// This 100 by 30 rectangle at the origin is the fallback returned whenever the lines
			// are not available.
			Rect rect = new Rect(new Size(100, 30));
			Synetors.Documents.SnapshotPoint startSnapshotPoint = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(new Synetors.Documents.SnapshotPoint(currentSnapshot, compositionStartOffset));
			Synetors.Documents.SnapshotPoint endSnapshotPoint = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(new Synetors.Documents.SnapshotPoint(currentSnapshot, compositionEndOffset));

			Synetors.Documents.Parsing.TextLocation startLocation = startSnapshotPoint.GetTextLocation();
			Synetors.Documents.Parsing.TextLocation endLocation = endSnapshotPoint.GetTextLocation();

			DocumentViewLine startViewLine = editorDocumentView.ViewLineFromLineIndex(startLocation.Line);
			DocumentViewLine endViewLine = editorDocumentView.ViewLineFromLineIndex(endLocation.Line);
			// Possible to hit some periods of time where this info is not available, just return a standard...
			if (startViewLine == null || endViewLine == null)
			{
				return rect;
			}

			Point topLeft = editorDocumentView.ViewPointFromTextAreaPoint(startViewLine.PointFromCharacterIndex(startLocation.Character));
			Point bottomRight = editorDocumentView.ViewPointFromTextAreaPoint(endViewLine.PointFromCharacterIndex(endLocation.Character));
			// The bottom edge is moved down by the end line's height, so the rectangle covers the
			// whole last line rather than its top.
			bottomRight.Y += endViewLine.Bounds.Height;

			// Since we are only giving the editor position, we need to move that around
			topLeft.X = Math.Max(0, topLeft.X - editorDocumentView.HorizontalLineOffset);
			bottomRight.X = Math.Max(0, bottomRight.X - editorDocumentView.HorizontalLineOffset);

			rect = GetTransformedRectFromTextAreaPoints(topLeft, bottomRight, rect);
			return rect;
		}
		#endregion //GetCandidateWindowExclusionRect

		#region InsertText
		/// <summary>
		/// An insert at the selection start goes through the keyboard handler exactly like typed
		/// text; any other offset inserts directly at that offset. advanceCaret and adornmentStyle
		/// are only logged.
		/// </summary>
		void IImeEditor.InsertText(int offset, string text, bool advanceCaret, ImeClauseAdornmentStyle adornmentStyle)
		{
			EditorDocumentView editorDocumentView = this.DocumentView as EditorDocumentView;

			Synetors.Documents.TextDocument document = editorDocumentView.Document;

			int selectionStart = (int)editorDocumentView.SelectionManager.SelectionStart;
			if (offset == selectionStart)
			{
				editorDocumentView.KeyboardHandler.OnTextInput(text);
			}
			else
			{
				// Note: should not be called, but we do have the insert text path hooked up.
				SyntaxEditorUtilities.InsertTextHelper(editorDocumentView, document, new Synetors.Documents.SnapshotPoint(document.CurrentSnapshot, offset), text, offset);
			}


			ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.InsertText Offset= '" + offset + "', Text='" + text + ", Style: '" + Enum.GetName(typeof(ImeClauseAdornmentStyle), adornmentStyle) + "', AdvanceCaret='" + advanceCaret + "'", ((IImeEditor)this).DebugId);
		}
		#endregion //InsertText

		#region OnCompositionStarting
		/// <summary>
		/// Opens an undo transaction for the document so the edits made during the composition are
		/// grouped together until OnCompositionEnding commits them or rolls them back.
		/// </summary>
		void IImeEditor.OnCompositionStarting()
		{
			EditorDocumentView editorDocumentView = this.DocumentView as EditorDocumentView;

			Synetors.Documents.TextDocument document = editorDocumentView.Document;
			this._currentCompositionTransaction = new EditorUndoTransaction(document, editorDocumentView);

			ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.OnCompositionStarting - Starting Transaction'", ((IImeEditor)this).DebugId);
			document.UndoManager.StartTransaction(this._currentCompositionTransaction);
		}
		#endregion //OnCompositionStarting

		#region OnCompositionEnding
		/// <summary>
		/// A transaction that was already closed is left alone, and the field is cleared in both
		/// cases so the next composition starts fresh.
		/// </summary>
		void IImeEditor.OnCompositionEnding(bool compositionDiscarded)
		{
			// If there was a transaction, and we haven't already closed it (due to selection change),
			// then either roll it back or commit it.
			if (this._currentCompositionTransaction != null)
			{
				if (!this._currentCompositionTransaction.IsClosed)
				{
					if (compositionDiscarded)
					{
						ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.OnCompositionEnding - Rolling Back Transaction'", ((IImeEditor)this).DebugId);
						this._currentCompositionTransaction.Rollback();
					}
					else
					{
						ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.OnCompositionEnding - Committing Transaction'", ((IImeEditor)this).DebugId);
						this._currentCompositionTransaction.Commit();
					}
				}

				this._currentCompositionTransaction = null;
			}
		}
		#endregion //OnCompositionEnding	

		#region SetSelection
		/// <summary>
		/// Sets the start, then an end of start plus length, and returns the start and length read
		/// back from the selection manager rather than the requested values; start 5 and length 3
		/// give an end of 8 and, unadjusted, return (5, 3).
		/// </summary>
		Tuple<int, int> IImeEditor.SetSelection(int start, int length)
		{
			EditorDocumentView editorDocumentView = this.DocumentView as EditorDocumentView;

			ViewSelectionManager selectionManager = editorDocumentView.SelectionManager;
			Synetors.Documents.TextDocument document = editorDocumentView.Document;

			selectionManager.SelectionStart = new Synetors.Documents.SnapshotPoint(document.CurrentSnapshot, start);
			selectionManager.SelectionEnd = new Synetors.Documents.SnapshotPoint(document.CurrentSnapshot, start + length);

			ImeDebugHelpers.WriteImeDebugMessage("@@@@   IImeEditor.SetSelection Start= '" + start + "', Length='" + length + "'", ((IImeEditor)this).DebugId);

			return new Tuple<int, int>((int)selectionManager.SelectionStart, selectionManager.SelectionLength);
		}
		#endregion //SetSelection

		#endregion
	}
}
