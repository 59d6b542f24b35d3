/*
 * Draws a rectangle behind the text of the line that holds the caret, in the TextBackground
 * adornment layer. The constructor hooks the editor's SelectionChanged and the view's
 * LayoutChanged events, and adds the rectangle at (0, 0) if the adornment layer exists; otherwise
 * OnTextAreaInitialized adds it later. Both events run UpdateHighlight. It hides the rectangle
 * when the highlight setting is off, the view is inactive, or the caret lies vertically outside
 * the text area. Otherwise it refreshes the rectangle's brushes, then moves and sizes it to the
 * caret's view line. OnUnloaded detaches both handlers and removes the rectangle.
 */
namespace Synetors.Controls.Editors
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Windows.Shapes;
	using System.Windows.Media;
	using System.Windows.Automation;
	using System.Windows;

	#endregion // Using Directives

    #region CurrentLineHighlightAdornmentGenerator class
    internal class CurrentLineHighlightAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
    {
        #region Member Variables

        /// <summary>
        /// Typed view used for SyntaxEditor, TextAreaBounds, IsActive and the line lookup; the
        /// constructor assumes documentView is an EditorDocumentView, otherwise the cast yields
        /// null and the subscription line throws.
        /// </summary>
        private EditorDocumentView _documentView;
        private AdornmentInfo _highlightAdornmentInfo;

        private static readonly Color HIGHLIGHT_COLOR = Color.FromArgb(0x66, 0x33, 0x99, 0xFF);
        /// <summary>
        /// True once the rectangle is in the layer; both event handlers return early until then
        /// because HighlightElement dereferences _highlightAdornmentInfo.
        /// </summary>
        private bool _adornmentsInitialized;

        #endregion // Member Variables

        #region Base class overrides

        #region Internal/Protected Members

        #region OnRefreshAdornments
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
            _documentView.SyntaxEditor.SelectionChanged -= new EventHandler<SyntaxEditorSelectionChangedEventArgs>(SyntaxEditor_SelectionChanged);
            _documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);
            _documentView = null;

            if (_adornmentsInitialized)
            {
                this.AdornmentLayer.RemoveAdornment(_highlightAdornmentInfo);
                _highlightAdornmentInfo = null;
                _adornmentsInitialized = false;
            }
        }
        #endregion // OnUnloaded 

        #endregion // Internal/Protected Members

        #region Private Members

        #region HighlightElement

        /// <summary>
        /// Casts the adornment's Element back to the Rectangle built by CreateHighlightRectangle;
        /// only usable after InitializeAdornments has succeeded.
        /// </summary>
        private Rectangle HighlightElement
        {
            get
            {
                return _highlightAdornmentInfo.Element as Rectangle;
            }
        }

        #endregion // HighlightElement

        #region CreateHighlightRectangle
        private Rectangle CreateHighlightRectangle()
        {
            Rectangle highlightRectangle = new Rectangle();
            // These brushes are only the starting values; UpdateHighlight re-reads both from the
            // editor on every visible update, so later brush changes take effect.
            highlightRectangle.Fill = SyntaxEditor.CurrentLineHighlightBackgroundBrush;
            highlightRectangle.Stroke = SyntaxEditor.CurrentLineHighlightBorderBrush;
            // The automation ID lets UI Automation clients locate the highlight rectangle.
            highlightRectangle.SetValue(AutomationProperties.AutomationIdProperty, "currentLineHighlightRectangle");
            return highlightRectangle;
        }
        #endregion // CreateHighlightRectangle

        #region DocumentView_LayoutChanged
        private void DocumentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            if (!_adornmentsInitialized)
                return;

            UpdateHighlight();
        }
        #endregion // DocumentView_LayoutChanged 

        #region InitializeAdornments

        private void InitializeAdornments()
        {
            if (this._adornmentsInitialized || this.AdornmentLayer == null)
            {
                return;
            }

            // Starts at (0, 0) with no explicit size; the next selection or layout change runs
            // UpdateHighlight, which positions and sizes it.
            this._highlightAdornmentInfo = this.AdornmentLayer.AddAdornment(this.CreateHighlightRectangle(), new Point(0, 0), null);

            this._adornmentsInitialized = true;
        }

        #endregion // InitializeAdornments 

        #region SyntaxEditor_SelectionChanged
        void SyntaxEditor_SelectionChanged(object sender, SyntaxEditorSelectionChangedEventArgs e)
        {
            if (!this._adornmentsInitialized)
                return;

            UpdateHighlight();
        }
        #endregion // SyntaxEditor_SelectionChanged 

        #region UpdateHighlight
        private void UpdateHighlight()
        {
            // When the setting is off or the view is inactive, the rectangle is collapsed and its
            // last position and size are left as they were.
            if (SyntaxEditor.CurrentLineHighlightVisibility != Visibility.Visible
                || !_documentView.IsActive)
            {
                HighlightElement.Visibility = Visibility.Collapsed;
                return;
            }

            Caret caret = _documentView.SyntaxEditor.Caret;

            DocumentViewLine containerLine;

            // Ensure the caret is within the TextAreaBounds limits (between 0 and container height)
            // If it is not then we are either above or below the TextArea and the caret is invisible.
            // In this case the Current Line Highlight Brush should also be invisible (collapsed)
            if (caret.PixelLocation.Y < 0 || caret.PixelLocation.Y > _documentView.TextAreaBounds.Bottom)
            {
                HighlightElement.Visibility = Visibility.Collapsed;
                return;
            }

            HighlightElement.Visibility = Visibility.Visible;
            HighlightElement.Fill = SyntaxEditor.CurrentLineHighlightBackgroundBrush;
            HighlightElement.Stroke = SyntaxEditor.CurrentLineHighlightBorderBrush;

            // Get the ViewLine from the vertical offset
            containerLine = _documentView.ViewLineFromVerticalOffset(caret.PixelLocation.Y);

            // When no view line is found, the rectangle stays visible with refreshed brushes but
            // keeps its previous position and size.
            if (containerLine != null)
            {
                // X is the line's left edge plus HorizontalLineOffset and Y is the line's top; for
                // example, a line with Left 4, Top 48 and Height 16 and an offset of 10 gives a
                // rectangle at (14, 48), 16 high and as wide as the whole text area.
                _highlightAdornmentInfo.PixelLocation = new Point(containerLine.Bounds.Left + _documentView.HorizontalLineOffset, containerLine.Bounds.Top);
                HighlightElement.Width = _documentView.TextAreaBounds.Width;
                HighlightElement.Height = containerLine.Bounds.Height;
            }
        }
        #endregion // UpdateHighlight

        #endregion // Private Members

        #region Constructor

        // Constructor
        internal CurrentLineHighlightAdornmentGenerator(DocumentViewBase documentView)
            : base(documentView, AdornmentLayerInfo.TextBackground)
        {
            _documentView = documentView as EditorDocumentView;

            _documentView.SyntaxEditor.SelectionChanged += new EventHandler<SyntaxEditorSelectionChangedEventArgs>(SyntaxEditor_SelectionChanged);
            _documentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);

            // Returns without adding when the base constructor found no adornment layer yet.
            InitializeAdornments();
        }

        #endregion // Constructor

        #endregion // Base class overrides
    }

    #endregion // CurrentLineHighlightAdornmentGenerator class
}
