/*
 * Draws the text selection of an editor document view as a filled path on the selection adornment
 * layer. The constructor wraps one Path in a Canvas placed at the layer origin and subscribes to
 * layout, activation and selection-manager property changes. When SelectionEnd changes, an empty
 * selection collapses the path; otherwise the brush and geometry are rebuilt and the path is
 * shown. The geometry is one rectangle per visible selected line. The fill switches between the
 * editor's active and inactive highlight brushes depending on activation and focus. OnUnloaded
 * undoes every subscription and removes the adornment.
 */
using System;
using System.Linq;
using Synetors.Controls.Editors.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using Synetors.Documents;
using Synetors.SyntaxParsing;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides methods to manage the selection adornment
    /// </summary>
    internal class SelectionAdornmentGenerator : AdornmentGeneratorBase
    {
        #region Member Variables

        /// <summary>
        /// Width in layout units given to a selected line whose only token is a newline or end of
        /// stream, so that a selected empty line does not draw as a zero-width rectangle.
        /// </summary>
        private const double MIN_LINE_SELECTION_WIDTH = 6;
        private Canvas _selectionPathCanvas;
        private Path _selectionPath;
        private AdornmentInfo _selectionAdornmentInfo;
        private EditorDocumentView _documentView;
        private ViewSelectionManager _selectionManager;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentView">The DocumentViewBase object.</param>
        internal SelectionAdornmentGenerator(EditorDocumentView documentView)
            : base(documentView, AdornmentLayerInfo.Selection)
        {
            Synetors.CoreUtilities.ValidateNotNull(documentView, "documentView");
            Synetors.CoreUtilities.ValidateNotNull(documentView.SelectionManager, "documentView.SelectionManager");

            this._documentView = documentView;
            this._selectionManager = documentView.SelectionManager;

            documentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);
            this._documentView.Activated += new EventHandler<EventArgs>(_documentView_ActivationChanged);
            this._documentView.Deactivated += new EventHandler<EventArgs>(_documentView_ActivationChanged);
            _selectionManager.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_selectionManager_PropertyChanged);

            _selectionPathCanvas = new Canvas();
            _selectionPath = new Path();
            // The canvas is the adornment and sits at (0,0); the path inside it is what the other
            // methods fill, reshape and hide.
            _selectionPathCanvas.Children.Add(_selectionPath);
            _selectionAdornmentInfo = this.AdornmentLayer.AddAdornment(_selectionPathCanvas, new Point(0, 0), null);
        }

        #endregion Constructor

        #region Protected/Internal Methods

        #region OnRefreshAdornments

        /// <summary>
        /// Called to indicate that adornments need to be refreshed.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
            // An empty selection leaves the path's existing geometry and visibility untouched.
            if (this._selectionManager.SelectionStart != this._selectionManager.SelectionEnd)
            {
                this.UpdateSelectionPathGeometry(); 
            }
        }

        #endregion OnRefreshAdornments 

        #region OnUnloaded

        /// <summary>
        /// Called when the DocumentView is unloaded.
        /// </summary>
        protected internal override void OnUnloaded()
        {
            // New delegates over the same methods and target compare equal to those subscribed in
            // the constructor, so each line removes its matching handler.
            this._documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);
            this._documentView.Activated -= new EventHandler<EventArgs>(_documentView_ActivationChanged);
            this._documentView.Deactivated -= new EventHandler<EventArgs>(_documentView_ActivationChanged);
            _selectionManager.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_selectionManager_PropertyChanged);

            this.AdornmentLayer.RemoveAdornment(this._selectionAdornmentInfo);
            this._selectionAdornmentInfo = null;
            this._selectionPathCanvas = null;
        }

        #endregion OnUnloaded 

        #endregion Protected/Internal Methods

        #region Private Methods

        #region _documentView_ActivationChanged

        /// <summary>
        /// Shared by Activated and Deactivated, because the brush choice reads IsActive and both
        /// transitions need the same recomputation.
        /// </summary>
        private void _documentView_ActivationChanged(object sender, EventArgs e)
        {
            this.UpdateSelectionPathColors();
        }

        #endregion _documentView_ActivationChanged 

        #region _documentView_LayoutChanged

        /// <summary>
        /// Recomputes both brush and rectangles against the current visible lines. For an empty
        /// selection it still rebuilds the geometry but leaves the path's visibility as it is.
        /// </summary>
        void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            this.UpdateSelectionPathColors();
            this.UpdateSelectionPathGeometry();
        }

        #endregion _documentView_LayoutChanged 

        #region _selectionManager_PropertyChanged

        private void _selectionManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SelectionEnd is handled; a change to SelectionStart alone does not redraw.
            switch (e.PropertyName)
            {
                case "SelectionEnd":
                    {
                        // Equal start and end means nothing is selected, so the path is hidden
                        // rather than rebuilt.
                        if (this._selectionManager.SelectionStart == this._selectionManager.SelectionEnd)
                        {
                            _selectionPath.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            this.UpdateSelectionPathColors();
                            this.UpdateSelectionPathGeometry();
                            _selectionPath.Visibility = Visibility.Visible;
                        }
                        break;
                    }
            }
        }

        #endregion _selectionManager_PropertyChanged 

        #region UpdateSelectionPathGeometry

        /// <summary>
        /// Clips the selection to the first and last visible lines and builds one rectangle per
        /// line in that range, replacing the path's geometry.
        /// </summary>
        private void UpdateSelectionPathGeometry()
        {
            EditorDocumentView documentView = this._documentView;
            DocumentViewLineCollection visibleLines = documentView.VisibleLines;

            // With no visible lines the previous geometry is kept.
            if (visibleLines.Count < 1)
            {
                return;
            }

            ViewSelectionManager selectionManager = this._selectionManager;

            TextLocation selectionStart = selectionManager.SelectionStartNormalized.GetTextLocation();
            TextLocation selectionEnd = selectionManager.SelectionEndNormalized.GetTextLocation();

            if (selectionEnd.Line < visibleLines[0].SnapshotLineInfo.LineIndex || selectionStart.Line > visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex)
            {
                _selectionPath.Data = null;
                return;
            }

            int firstLineNumber = Math.Max(selectionStart.Line, visibleLines[0].SnapshotLineInfo.LineIndex);
            int firstCharacterIndex = firstLineNumber == selectionStart.Line ? selectionStart.Character : 0;

            int lastLineNumber = Math.Min(selectionEnd.Line, visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex);
            int lastCharacterIndex = lastLineNumber == selectionEnd.Line ? selectionEnd.Character : Int32.MaxValue;

            GeometryGroup rectGroup = new GeometryGroup();
            for (int lineNumber = firstLineNumber; lineNumber <= lastLineNumber; ++lineNumber)
            {
                // A line in range that has no view line is skipped, leaving a gap instead of
                // failing.
                DocumentViewLine line = documentView.ViewLineFromLineIndex(lineNumber);
                if (line == null)
                {
                    continue;
                }

                Point p1, p2;

                // Only the first and last lines use the clipped character indexes; interior lines
                // run from the line's first character point to its end point.
                if (lineNumber == firstLineNumber)
                {
                    p1 = line.PointFromCharacterIndex(firstCharacterIndex);
                }
                else
                {
                    p1 = line.LineFirstCharacterPoint;
                }

                if (lineNumber == lastLineNumber)
                {
                    p2 = line.PointFromCharacterIndex(lastCharacterIndex);
                }
                else
                {
                    p2 = line.LineEndPoint;
                }

                Synetors.Documents.SnapshotLineInfo lineTokens = line.SnapshotLineInfo;

                // A selected empty line gives p1 == p2. If its single token is a newline or end of
                // stream and the selection is non-empty, the end point is widened; for example, X
                // 120 becomes 126.
                if (lineTokens.TokenCount == 1 && p1 == p2 && selectionManager.SelectionStart != selectionManager.SelectionEnd)
                {
                    Token token = lineTokens.GetTokenAtIndex(0);
                    if (token.IsEndOfStream || token.IsNewLine)
                    {
                        p2 = new Point(p2.X + MIN_LINE_SELECTION_WIDTH, p2.Y);
                    }
                }

                double shift = documentView.HorizontalLineOffset;
                RectangleGeometry rectGeometry = new RectangleGeometry();
                // One edge comes from p1, and the other from p2.Y plus the line's bounds height.
                rectGeometry.Rect = new Rect(new Point(p1.X, p1.Y), new Point(p2.X, p2.Y + line.Bounds.Height));
                rectGroup.Children.Add(rectGeometry);
            }

            // The whole group replaces the previous geometry in one assignment.
            _selectionPath.Data = rectGroup;
        }

        #endregion UpdateSelectionPathGeometry

        #region UpdateSelectionPathColors

        /// <summary>
        /// The active brush is used only when the view is active and its presenter's focus is
        /// resolved; if either is false, the inactive brush is used.
        /// </summary>
        private void UpdateSelectionPathColors()
        {
            EditorDocumentView documentView = this._documentView;
            if (documentView.IsActive && documentView.Presenter.HasFocusResolved)
            {
                _selectionPath.Fill = SyntaxEditor.SelectionHighlightActiveBrush;
            }
            else
            {
                _selectionPath.Fill = SyntaxEditor.SelectionHighlightInactiveBrush;
            }
        }

        #endregion UpdateSelectionPathColors 

        #endregion Private Methods
    }
}
