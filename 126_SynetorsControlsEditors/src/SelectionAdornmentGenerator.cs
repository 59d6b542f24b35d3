/*
 * Draws the text selection as one filled path made of a rectangle for each selected visible line,
 * held on a canvas in the selection adornment layer. The constructor subscribes to the view's
 * layout and activation events and to the selection manager's property changes, and OnUnloaded
 * removes those subscriptions and the canvas. Layout changes rebuild both the fill and the
 * geometry, and activation changes only swap the fill brush. A change of SelectionEnd either
 * collapses the path for an empty selection or rebuilds and shows it. The geometry is clipped to
 * the visible lines, and empty selected lines get a minimum width so that they stay visible.
 */
namespace Synetors.Controls.Editors
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using Synetors.Documents;
	using Synetors.Documents.Parsing;

	/// <summary>
    /// Responsible for displaying the text selection geometry.
    /// </summary>
    internal class SelectionAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
    {
        #region Constants
        /// <summary>
        /// Width in pixels added to a selected line that has no characters, so that its highlight
        /// does not shrink to zero width.
        /// </summary>
        const double MIN_LINE_SELECTION_WIDTH = 6.0;
        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Host canvas added to the adornment layer at the origin; its only child is
        /// _selectionPath.
        /// </summary>
        private Canvas _selectionPathCanvas;
        /// <summary>
        /// The single path whose Data is a GeometryGroup rebuilt on each update and whose Fill
        /// follows activation and focus.
        /// </summary>
        private Path _selectionPath;

        private AdornmentInfo _selectionAdornmentInfo;

        private EditorDocumentView _documentView;
        /// <summary>
        /// Kept separately so that OnUnloaded can still unsubscribe from it after _documentView has
        /// been set to null.
        /// </summary>
        private ViewSelectionManager _selectionManager;

        /// <summary>
        /// Guards every handler: events that arrive before the path exists are ignored.
        /// </summary>
        private bool _adornmentsInitialized;

        #endregion //Member Variables

        #region Constructor

        internal SelectionAdornmentGenerator(EditorDocumentView documentView)
               : base(documentView, AdornmentLayerInfo.Selection)
        {
            // Both the view and its selection manager are checked before any event is hooked.
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SelectionManager, "documentView.SelectionManager");

            this._documentView = documentView;
            this._selectionManager = documentView.SelectionManager;

            documentView.LayoutChanged += this._documentView_LayoutChanged;

            this._documentView.Activated       += this._documentView_ActivationChanged;
            this._documentView.Deactivated     += this._documentView_ActivationChanged;

            this._selectionManager.PropertyChanged += _selectionManager_PropertyChanged;

            // Does nothing while AdornmentLayer is null; OnTextAreaInitialized calls it again.
            this.InitializeAdornments();
        }

        #endregion //Constructor

        #region Base Class Overrides

		#region OnRefreshAdornments
        /// <summary>
        /// Method invoked when the adornments need to be refreshed due to things like a display scale.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
            // An empty selection has nothing to draw, so the geometry is left unchanged.
            if (this._selectionManager.SelectionStart != this._selectionManager.SelectionEnd)
                this.UpdateSelectionPathGeometry();
        }
		#endregion //OnRefreshAdornments

        #region OnTextAreaInitialized

        /// <summary>
        /// Called when the syntax editor's text area has been visually loaded and so it is safe to get elements like the visible lines.
        /// </summary>
        protected internal override void OnTextAreaInitialized()
        {
            base.OnTextAreaInitialized();
            this.InitializeAdornments();
        }

        #endregion // OnTextAreaInitialized
        #region OnUnloaded
        /// <summary>
        /// Notification that the AdornmentLayer to which this generator was added has been unloaded.
        /// </summary>
        protected internal override void OnUnloaded()
        {
            this._documentView.LayoutChanged -= this._documentView_LayoutChanged;

            this._documentView.Activated          -= this._documentView_ActivationChanged;
            this._documentView.Deactivated        -= this._documentView_ActivationChanged;
            
            this._documentView = null;

            this._selectionManager.PropertyChanged -= this._selectionManager_PropertyChanged;

            // The canvas is removed only when InitializeAdornments added it, and the references to
            // it are then cleared.
            if (this._adornmentsInitialized)
            {
                this.AdornmentLayer.RemoveAdornment(this._selectionAdornmentInfo);

                this._selectionAdornmentInfo = null;
                this._selectionPathCanvas = null;
                this._adornmentsInitialized = false;
            }
        }
        #endregion //OnUnloaded
        #endregion //Base Class Overrides

		#region Private/Internal Methods

		#region Non-Public Methods

        #region _documentView_ActivationChanged

        /// <summary>
        /// Activation affects only the fill brush, so the geometry is left as it is.
        /// </summary>
        private void _documentView_ActivationChanged(object sender, System.EventArgs e)
        {
            if ( ! this._adornmentsInitialized )
                return;

            this.UpdateSelectionPathColors();
        }
        #endregion //_documentView_ActivationChanged

        #region _documentView_LayoutChanged

        private void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            if ( ! this._adornmentsInitialized )
                return;

            // The fill brush is recomputed first and then the rectangles, whose positions come
            // from the current line layout.
            this.UpdateSelectionPathColors();
            this.UpdateSelectionPathGeometry();
        }
        #endregion //_documentView_LayoutChanged

        #region InitializeAdornments

        private void InitializeAdornments()
        {
            // Returns early until an adornment layer exists; the flag stays false so that a later
            // call can complete the setup.
            if ( this._adornmentsInitialized || null == this.AdornmentLayer )
                return;

            this._selectionPathCanvas = new Canvas();
            // The path is created once; afterwards only its Data, Fill and Visibility change.
            this._selectionPathCanvas.Children.Add( this._selectionPath = new Path() );

            this._selectionAdornmentInfo = this.AdornmentLayer.AddAdornment( this._selectionPathCanvas, new Point(0, 0), null );

            this._adornmentsInitialized = true;
        }
        #endregion //InitializeAdornments
        
        #region _selectionManager_PropertyChanged

        private void _selectionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ( ! this._adornmentsInitialized )
                return;

            // Only SelectionEnd triggers an update. Changes reported for any other property,
            // including SelectionStart on its own, are ignored here.
            switch ( e.PropertyName )
            {
                case "SelectionEnd":
                    {
                        // An empty selection collapses the path. A non-empty one gets fresh colors
                        // and geometry before it is shown.
                        if ( this._selectionManager.SelectionStart == this._selectionManager.SelectionEnd )
                            this._selectionPath.Visibility = Visibility.Collapsed;
                        else
                        {
                            this.UpdateSelectionPathColors();
                            this.UpdateSelectionPathGeometry();
                            this._selectionPath.Visibility = Visibility.Visible;
                        }
                    }
                    break;
                default:
                    break;
            }            
        }
        #endregion //_selectionManager_PropertyChanged

        #region UpdateSelectionPathGeometry

        private void UpdateSelectionPathGeometry()
        {
            EditorDocumentView documentView = this._documentView;

            DocumentViewLineCollection visibleLines = documentView.VisibleLines;
            // With no visible lines there is no layout to measure against, and the existing Data
            // is kept.
            if ( visibleLines.Count < 1 )
                return;

            ViewSelectionManager selectionManager = this._selectionManager;
            
            TextLocation normalizedStartLocation = selectionManager.SelectionStartNormalized.GetTextLocation();
            TextLocation normalizedEndLocation = selectionManager.SelectionEndNormalized.GetTextLocation();

            // The selection lies entirely above or below the visible lines, so the geometry is
            // cleared.
            if (normalizedEndLocation.Line < visibleLines[0].SnapshotLineInfo.LineIndex 
                || normalizedStartLocation.Line > visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex)
            {
                this._selectionPath.Data = null;
                return;
            }

            int startLineIndex = System.Math.Max(normalizedStartLocation.Line, visibleLines[0].SnapshotLineInfo.LineIndex);
            
            // The start column applies only when the real start line is visible; a clipped start
            // begins at character 0.
            int startIndex = startLineIndex == normalizedStartLocation.Line ? normalizedStartLocation.Character: 0;
         
            int endLineIndex = System.Math.Min( normalizedEndLocation.Line, visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex );

            // When the end is clipped, int.MaxValue is passed as the end character of the last
            // visible line.
            int endIndex = endLineIndex == normalizedEndLocation.Line ? normalizedEndLocation.Character : int.MaxValue;

            GeometryGroup geometry = new GeometryGroup();

            for ( int i = startLineIndex; i <= endLineIndex; i++ )
            {
                // A line in the range without a view line is skipped, which leaves a gap in the
                // geometry.
                DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(i);

                if ( null == viewLine )
                    continue;

                Point startLocation;
                // The first line starts at the selection's column and the others start at their
                // first character point. Likewise, the last line ends at the end column and the
                // others end at their line end point.
                if ( i == startLineIndex )
                    startLocation = viewLine.PointFromCharacterIndex(startIndex);
                else
                    startLocation = viewLine.LineFirstCharacterPoint;

                Point endLocation;

                if ( i == endLineIndex )
                    endLocation = viewLine.PointFromCharacterIndex(endIndex);
                else
                    endLocation = viewLine.LineEndPoint;

				SnapshotLineInfo snapshotLineInfo = viewLine.SnapshotLineInfo;

                // An empty selected line gets a minimal width so that the selection is visible.
                if ( snapshotLineInfo.TokenCount == 1 && startLocation == endLocation
                    && selectionManager.SelectionStart != selectionManager.SelectionEnd )
                {
                    // A line with a single token and equal start and end points is empty. When
                    // that token is the end of the stream or a line break, the rectangle is
                    // widened by 6 pixels, so a start point at x 40 gives a rectangle reaching x
                    // 46.
                    Token token = snapshotLineInfo.GetTokenAtIndex( 0, true );

                    if ( token.IsEndOfStream || token.LexerToken.NewLineCharCount != 0 )
                        endLocation.X += MIN_LINE_SELECTION_WIDTH;
                }

                RectangleGeometry rg = new RectangleGeometry();
                // Each rectangle runs from the start point to the end point moved down by the line
                // height, so it covers the full height of the line.
                rg.Rect = new Rect( new Point(startLocation.X, startLocation.Y), new Point(endLocation.X, endLocation.Y + viewLine.Bounds.Height));
                geometry.Children.Add(rg);
            }

            this._selectionPath.Data = geometry;
        }
        #endregion //UpdateSelectionPathGeometry

        #region UpdateSelectionPathColors

        private void UpdateSelectionPathColors()
        {
            EditorDocumentView documentView = this._documentView;

            // The active brush is used only when the view is active and its presenter resolves as
            // focused; otherwise the inactive brush is used.
            if ( documentView.IsActive && documentView.Presenter.HasFocusResolved )
                this._selectionPath.Fill = SyntaxEditor.SelectionHighlightActiveBrush;
            else
                this._selectionPath.Fill = SyntaxEditor.SelectionHighlightInactiveBrush;   
        }
        #endregion //UpdateSelectionPathColors

		#endregion //Non-Public Methods

		#endregion Private/Internal Methods
    }    
}
