namespace Synetors.Controls.Editors
{ 
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Synetors.Controls.Editors.Primitives;
    using Synetors.Documents;
    using Synetors.Documents.Parsing;
    using Synetors.Collections;
    using System.Windows.Controls;

    /// <summary>
    /// Represents the base functionality for a view upon the text in a text document.
    /// </summary>
    public abstract class DocumentViewBase
    {
        #region Member Variables

        private EditorDocumentViewPresenter _presenter;
        private VisibleLinesManager _visibleLinesManager;
        private Dictionary<Object, SyntaxEditorAdornmentGeneratorBase> _adornmentGenerators;
        private int _firstVisibleLineNumber;
        private double _horizontalLineOffset;
        private ScrollManager _scrollManager;
        private bool _updatingFirstVisibleLineNumber;

        #endregion // Member Variables

        #region Constructor

        internal DocumentViewBase( XamSyntaxEditor syntaxEditor )
        {
            CoreUtilities.ValidateNotNull( syntaxEditor, "XamSyntaxEditor" );
            SyntaxEditor = syntaxEditor;
            _firstVisibleLineNumber = 0;
        }

        #endregion // Constructor

        #region AreAllLinesInView

        internal bool AreAllLinesInView
        {
            get
            {
                TextDocument document = Document;

                if ( document == null )
                    return true;

                DocumentViewLineCollection visibleLines = VisibleLines;
                if ( visibleLines.Count < 1 )
                    return true;

                // All lines are in view only when the view starts at line 0 and shows as many
                // lines as the snapshot holds.
                return visibleLines[0].SnapshotLineInfo.LineIndex == 0
                    && visibleLines.Count == document.CurrentSnapshot.LineCount;
            }
        }

        #endregion // AreAllLinesInView

        #region CurrentSnapshot

        /// <summary>
        /// Returns the <see cref="TextDocumentSnapshot"/> that the view is using.
        /// </summary>
        public TextDocumentSnapshot CurrentSnapshot
        {
            get { return this.Document.CurrentSnapshot; }
        }

        #endregion // CurrentSnapshot

        #region Document

        /// <summary>
        /// Returns the <see cref="TextDocument"/> hosted by the <see cref="XamSyntaxEditor"/>.
        /// </summary>
        public TextDocument Document
        {
            get { return this.SyntaxEditor.Document; }
        }

        #endregion // Document

        #region FirstVisibleLine

        internal DocumentViewLine FirstVisibleLine
        {
            get
            {
                // Throws when there are no visible lines; callers need at least one.
                return this.VisibleLines[0];
            }
        }

        #endregion // FirstVisibleLine

        #region FirstVisibleLineNumber

        /// <summary>
        /// Returns the zero-based line index representing the first visible line in the document.
        /// </summary>
        public int FirstVisibleLineNumber
        {
            get { return _firstVisibleLineNumber; }
            set
            {
                // Guards against re-entry: ScrollManager and the layer refresh can set this
                // property again while it is being set, and those nested sets are ignored. The
                // finally block always clears the flag, even if a step throws.
                if ( !_updatingFirstVisibleLineNumber )
                {
                    _updatingFirstVisibleLineNumber = true;

                    try
                    {
                        int newValue = value;
                        var lineCount = CurrentSnapshot.LineCount;

                        // Clamps into 0..LineCount-1. The upper bound is checked first, so with a
                        // line count of 0 the value ends as 0, not -1, because the lower bound
                        // then applies only through the else branch; with LineCount 0 the upper
                        // branch gives -1.
                        if (newValue >= lineCount)
                            newValue = lineCount - 1;
                        else if (newValue < 0)
                            newValue = 0;

                        _firstVisibleLineNumber = newValue;

                        // The stored value must be updated before ScrollManager is notified, since
                        // it reads the new first line.
                        this.ScrollManager.OnFirstVisibleLineChanged();

                        this.RefreshLayersLayout();
                    }
                    finally
                    {
                        _updatingFirstVisibleLineNumber = false;
                    }
                }
            }
        }

        #endregion // FirstVisibleLineNumber

        #region HasPresenter

        internal bool HasPresenter
        {
            get { return null != _presenter; }
        }

        #endregion // HasPresenter

        #region HorizontalLineOffset

        /// <summary>
        /// Returns the offset of the view from the left side of the document.
        /// </summary>
        public double HorizontalLineOffset
        {
            get { return _horizontalLineOffset; }
            set
            {
                // Clamped first to zero, then to the maximum scroll; if the maximum is below zero
                // the result is that maximum.
                _horizontalLineOffset = ( value < 0 ) ? 0 : value;
                _horizontalLineOffset = Math.Min( ScrollManager.GetMaxHorizontalScroll( this ), _horizontalLineOffset );

                ScrollManager.OnFirstVisibleLineChanged();

                // Shifting the text area left by the offset is what scrolls it horizontally; for
                // an offset of 40 the transform X is -40.
                TranslateTransform transform = new TranslateTransform();
                transform.X = _horizontalLineOffset * -1;
                transform.Y = 0;

                this.Presenter.TextArea.RenderTransform = transform;

                this.RefreshLayersLayout();
            }
        }

        #endregion // HorizontalLineOffset

        #region IsFirstLineInView

        internal bool IsFirstLineInView
        {
            get
            {
                TextDocument document = Document;

                if ( document == null )
                    return true;

                DocumentViewLineCollection visibleLines = VisibleLines;
                if ( visibleLines.Count < 1 )
                    return true;

                return visibleLines[0].SnapshotLineInfo.LineIndex == 0;
            }
        }

        #endregion // IsFirstLineInView

        #region IsLastLineInView

        internal bool IsLastLineInView
        {
            get
            {
                TextDocument document = Document;

                if ( document == null )
                    return true;

                DocumentViewLineCollection visibleLines = VisibleLines;
                if ( visibleLines.Count < 1 )
                    return true;

                return GetIsLineInView( document.CurrentSnapshot.LineCount - 1, false );
            }
        }

        #endregion // IsLastLineInView

        #region LastVisibleLine

        internal DocumentViewLine LastVisibleLine
        {
            get
            {
                var lines = this.VisibleLines;
                return lines[lines.Count - 1];
            }
        }

        #endregion // LastVisibleLine

        #region LastVisibleLineNumber

        /// <summary>
        /// Returns the last line number being displayed in the view (zero-based).
        /// </summary>
        public int LastVisibleLineNumber
        {
            get
            {
                DocumentViewLineCollection visibleLines = VisibleLines;
                // Assumes at least one visible line.
                return visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex;
            }
        }

        #endregion // LastVisibleLineNumber

        #region Presenter

        internal EditorDocumentViewPresenter Presenter
        {
            get
            {
                // The presenter is created on first use, so the null checks on Presenter elsewhere
                // never find it null unless it is replaced.
                if ( null == _presenter )
                    _presenter = new EditorDocumentViewPresenter( this );

                return _presenter;
            }
        }

        #endregion // Presenter

        #region ScrollManager

        internal ScrollManager ScrollManager
        {
            get
            {
                if ( _scrollManager == null )
                    _scrollManager = new ScrollManager( this );

                return _scrollManager;
            }
        }

        #endregion // ScrollManager

        #region SyntaxEditor

        /// <summary>
        /// Returns the <see cref="XamSyntaxEditor"/> that is associated with the view.
        /// </summary>
        public XamSyntaxEditor SyntaxEditor { get; private set; }

        #endregion // SyntaxEditor

        #region TextAreaBounds

        /// <summary>
        /// Returns the boundaries of the text area relative to the top-left of the SyntaxEditor.
        /// </summary>
        public Rect TextAreaBounds
        {
            get
            {
                // Presenter is never null here, because the getter creates it; only the TextArea
                // check can succeed.
                if ( null == Presenter || null == Presenter.TextArea )
                    return new Rect( 0, 0, 0, 0 );

                EditorDocumentViewTextArea textArea = this.Presenter.TextArea;
                GeneralTransform transform = textArea.TransformToVisual(SyntaxEditor);
                Point topLeft = transform.Transform( new Point( 0, 0 ) );

                // The render transform moves the text area left by HorizontalLineOffset, so adding
                // it back gives the unscrolled top-left of the text area.
                if ( this.HorizontalLineOffset != 0 )
                    topLeft = new Point( topLeft.X + this.HorizontalLineOffset, topLeft.Y );

                return new Rect( topLeft, new Size( textArea.ActualWidth, textArea.ActualHeight ) );
            }
        }

        #endregion // TextAreaBounds

        #region VisibleLines

        /// <summary>
        /// Returns the collection of currently visible <see cref="DocumentViewLine"/>s.
        /// </summary>
        public DocumentViewLineCollection VisibleLines
        {
            get { return VisibleLinesManager.VisibleLines; }
        }

        #endregion // VisibleLines

        #region VisibleLinesManager

        internal VisibleLinesManager VisibleLinesManager
        {
            get
            {
                if (_visibleLinesManager == null)
                    _visibleLinesManager = new VisibleLinesManager(this);

                return _visibleLinesManager;
            }
        }

        #endregion // VisibleLinesManager

        #region AdornmentGenerators

        private Dictionary<Object, SyntaxEditorAdornmentGeneratorBase> AdornmentGenerators
        {
            get
            {
                if (_adornmentGenerators == null)
                    _adornmentGenerators = new Dictionary<object, SyntaxEditorAdornmentGeneratorBase>( 5 );
                return _adornmentGenerators;
            }
        }

        #endregion // AdornmentGenerators

        #region Public Methods

        #region BringLineIntoView

        /// <summary>
        /// Adjusts the view's FirstVisibleLineNumber property to show the specified target line number.
        /// </summary>
        /// <param name="targetLineIndex">The zero-based line index.</param>
        /// <param name="mustBeFullyInView">True if the entire target line must be in view.</param>
        public void BringLineIntoView( int targetLineIndex, bool mustBeFullyInView )
        {
            if ( GetIsLineInView( targetLineIndex, mustBeFullyInView ) )
                return;

            if ( targetLineIndex < this.FirstVisibleLineNumber )
                this.FirstVisibleLineNumber = targetLineIndex;
            else
                this.FirstVisibleLineNumber = Math.Max(0, targetLineIndex - this.VisibleLines.Count + 1);

            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            // The view lines are only rebuilt on the next layout pass, so the fully-in-view check
            // waits for LayoutChanged; if the target is still clipped after that pass, one more
            // line is scrolled, unless the line is at least as tall as the text area, where
            // scrolling cannot help. The handler removes itself so it runs once.
            layoutChanged = ( sender, args ) =>
            {
                if (!this.GetIsLineFullyInView(targetLineIndex))
                {
                    var line = this.ViewLineFromLineIndex(targetLineIndex);

                    if (line == null || Presenter.TextArea.ActualHeight > line.Bounds.Height)
                        this.FirstVisibleLineNumber++;
                }

                this.LayoutChanged -= layoutChanged;

            };
            this.LayoutChanged += layoutChanged;
        }

        #endregion // BringLineIntoView

        #region GetIsLineInView

        /// <summary>
        /// Indicates whether the line with the specific zero-based line index is visible in the view.
        /// </summary>
        /// <param name="targetLineIndex">The zero-based line index of the line.</param>
        /// <param name="mustBeFullyInView">True if the entire target line must be in view.</param>
        /// <returns></returns>
        public bool GetIsLineInView( int targetLineIndex, bool mustBeFullyInView )
        {
            DocumentViewLineCollection visibleLines = VisibleLines;
            if ( visibleLines.Count < 1 )
                return false;

            if (targetLineIndex < visibleLines[0].SnapshotLineInfo.LineIndex
                || targetLineIndex > visibleLines[visibleLines.Count - 1].SnapshotLineInfo.LineIndex)
                return false;

            return !mustBeFullyInView || GetIsLineFullyInView(targetLineIndex);
        }

        #endregion // GetIsLineInView

        #region GetMarginAreaHeight

        /// <summary>
        /// Returns the total height of all margins that have been defined in the specified margin location area.
        /// </summary>
        /// <param name="marginLocation">An <see cref="EditorDocumentViewMarginLocation"/> enumeration value that denotes which set of margins are being inquired about.</param>
        /// <returns>Returns the total height of the margin area.</returns>
        public double GetMarginAreaHeight( EditorDocumentViewMarginLocation marginLocation )
        {
            if ( null != this.Presenter )
                return this.Presenter.GetMarginAreaHeight( marginLocation );

            return 0;
        }

        #endregion // GetMarginAreaHeight

        #region GetMarginAreaWidth

        /// <summary>
        /// Returns the total width of all margins that have been defined in the specified margin location area.
        /// </summary>
        /// <param name="marginLocation">An <see cref="EditorDocumentViewMarginLocation"/> enumeration value that denotes which set of margins are being inquired about.</param>
        /// <returns>Returns the total width of the margin area.</returns>
        public double GetMarginAreaWidth( EditorDocumentViewMarginLocation marginLocation )
        {
            if ( null != this.Presenter )
                return this.Presenter.GetMarginAreaWidth( marginLocation );

            return 0;
        }

        #endregion // GetMarginAreaWidth

        #region GoToLineNumber

        /// <summary>
        /// Moves the caret to the specified one-based line number in the document and scrolls the view if necessary.
        /// </summary>
        /// <param name="lineNumber">The one-based line number in the document.</param>
        public void GoToLineNumber( int lineNumber )
        {
            // Converts the one-based line number to a zero-based index; 1 becomes 0.
            this.GoToTextLocation( new TextLocation( lineNumber - 1, 0 ) );
        }

        #endregion // GoToLineNumber

        #region GoToOffset

        /// <summary>
        /// Moves the caret to the specified document offset and scrolls the view if necessary.
        /// </summary>
        /// <param name="documentOffset">The zero-based index into the document.</param>
        public void GoToOffset( int documentOffset )
        {
            TextDocumentSnapshot snapshot = this.SyntaxEditor.Document.CurrentSnapshot;

            // Clamped to 0..Length-1; for an empty document the upper clamp gives -1, and the
            // lower clamp does not run again.
            if ( documentOffset < 0 )
                documentOffset = 0;
            else if ( documentOffset >= snapshot.Length )
                documentOffset = snapshot.Length - 1;

            this.GoToTextLocation( snapshot.LocationFromOffset( documentOffset ) );
        }

        #endregion // GoToOffset

        #region GoToTextLocation

        /// <summary>
        /// Moves the caret to the specified location in the document and scrolls the view if necessary.
        /// </summary>
        /// <param name="location">The target text location.</param>
        public void GoToTextLocation( TextLocation location )
        {
            var lineIndex = location.Line;
            // Clamped like FirstVisibleLineNumber so out-of-range locations go to the first or
            // last line.
            if (lineIndex < 0)
                lineIndex = 0;
            else if (lineIndex >= this.SyntaxEditor.Document.CurrentSnapshot.LineCount)
                lineIndex = this.SyntaxEditor.Document.CurrentSnapshot.LineCount - 1;

            // When the line is already fully shown the caret moves at once, with no scrolling.
            // Both branches cast this to EditorDocumentView; the second branch checks the type
            // first.
            if (this.GetIsLineInView(lineIndex, true))
            {
                ((EditorDocumentView)this).Caret.SetSnapshotPoint(new TextLocation(lineIndex, location.Character), true);

            }
            else
            {
                // Aims to place the target about half a screen below the top. With a 600 high text
                // area and 20 high lines this is 600 / 20 / 2 = 15 lines above the target. Both
                // values are truncated to int before dividing, so an average line height below 1
                // gives a zero divisor.
                int desiredLinesClipped = (int)this.Presenter.TextArea.ActualHeight / (int)this.VisibleLines.AverageVisibleLineHeight / 2;
                this.FirstVisibleLineNumber = Math.Max( 0, lineIndex - desiredLinesClipped );

                if (this is EditorDocumentView)
                {
                    // The caret is only placed after the next layout pass, once the view lines for
                    // the new first line exist; the handler then scrolls horizontally to the
                    // character and detaches itself so it runs once.
                    EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
                    layoutChanged = (sender, args) =>
                    {
                        Caret caret = ((EditorDocumentView)this).Caret;
                        caret.SetSnapshotPoint(new TextLocation(lineIndex, location.Character), true);

                        var viewLine = this.ViewLineFromLineIndex(lineIndex);
                        if (viewLine != null)
                            this.EnsureCharacterInView(viewLine, location.Character, PointTrackingMode.Exclusive, true);

                        this.LayoutChanged -= layoutChanged;

                    };
                    this.LayoutChanged += layoutChanged; 
                }
            }
        }

        #endregion // GoToTextLocation

        #region SnapshotPointFromScreenPoint

        /// <summary>
        /// Retrieves the snapshot point within the document that corresponds to the screen point specified.
        /// </summary>
        /// <param name="pointInTextAreaCoordinates"></param>
        /// <returns></returns>
        public SnapshotPoint SnapshotPointFromScreenPoint( Point pointInTextAreaCoordinates )
        {
            // A point outside every line falls back to the start of the document only when there
            // are no visible lines.
            DocumentViewLine viewLine = ViewLineFromVerticalOffset( pointInTextAreaCoordinates.Y );
            if ( viewLine == null )
                return Synetors.Documents.SnapshotPoint.FromTextLocation( new Synetors.Documents.Parsing.TextLocation( 0, 0 ), this.CurrentSnapshot );

            return Synetors.Documents.SnapshotPoint.FromTextLocation( viewLine.TextLocationFromPoint( pointInTextAreaCoordinates ), this.CurrentSnapshot );
        }

        #endregion // SnapshotPointFromScreenPoint

        #region TextAreaPointFromViewPoint

        /// <summary>
        /// Translates the specified point in view coordinates to text area coordinates.
        /// </summary>
        /// <param name="point">A point in view coordinates</param>
        /// <returns></returns>
        public Point TextAreaPointFromViewPoint(Point point)
        {
            GeneralTransform transform = this.Presenter.TransformToVisual(this.Presenter.TextArea);
            return transform.Transform(point);
        } 
        #endregion 

        #region TextLocationFromScreenPoint

        /// <summary>
        /// Retrieves the location within the document that corresponds to the screen point specified.
        /// </summary>
        /// <param name="pointInTextAreaCoordinates"></param>
        /// <returns></returns>
        public TextLocation TextLocationFromScreenPoint( Point pointInTextAreaCoordinates )
        {
            DocumentViewLine viewLine = ViewLineFromVerticalOffset(pointInTextAreaCoordinates.Y);
            if (viewLine == null)
                return new TextLocation(0, 0);

            return viewLine.TextLocationFromPoint(pointInTextAreaCoordinates);
        }

        #endregion // TextLocationFromScreenPoint

        #region ViewLineFromLineIndex

        /// <summary>
        /// Returns the <see cref="DocumentViewLine"/> that corresponds to the specified line number, or null if the line is not visible.
        /// </summary>
        /// <param name="lineIndex">The zero-based line index.</param>
        /// <returns></returns>
        public DocumentViewLine ViewLineFromLineIndex(int lineIndex)
        {
            // Lines outside the snapshot throw; valid lines that are not visible return null.
            if (lineIndex < 0 || lineIndex >= this.CurrentSnapshot.LineCount)
                throw new ArgumentException(SyntaxEditorUtilities.GetString("LE_LineIndexOutOfRange"));

            if (!GetIsLineInView(lineIndex, false))
                return null;

            foreach (DocumentViewLine line in VisibleLines)
            {
                if (lineIndex == line.SnapshotLineInfo.LineIndex)
                    return line;
            }
            return null;
        }

        #endregion // ViewLineFromLineIndex

        #region ViewLineFromVerticalOffset

        /// <summary>
        /// Returns the <see cref="DocumentViewLine"/> that is located at the specified vertical offset in the document.
        /// </summary>
        /// <param name="offset">The vertical offset in document space.</param>
        /// <returns></returns>
        public DocumentViewLine ViewLineFromVerticalOffset( double offset )
        {
            var count = this.VisibleLines.Count;
            if (count < 1)
                return null;

            // Negative offsets are treated as 0, so points above the view map to a line whose top
            // is at 0 or below it; offsets below all lines map to the last visible line.
            offset = Math.Max(offset, 0);

            foreach (DocumentViewLine line in this.VisibleLines)
            {
                if (offset >= line.Bounds.Top && offset < line.Bounds.Bottom)
                    return line;
            }
            return this.VisibleLines[count - 1];
        }

        #endregion // ViewLineFromVerticalOffset

        #region ViewPointFromTextAreaPoint

        /// <summary>
        /// Returns the point in view coordinates relative to the upper-left corner of this document view, given the specified point in text area coordinates.
        /// </summary>
        /// <param name="pointInTextAreaCoordinates">The point in text area coordinates.</param>
        /// <returns>Returns a point in view coordinates.</returns>
        public Point ViewPointFromTextAreaPoint( Point pointInTextAreaCoordinates )
        {
            if ( null == this.Presenter || null == this.Presenter.TextArea )
                return pointInTextAreaCoordinates;

            GeneralTransform transform = this.Presenter.TextArea.TransformToVisual(this.Presenter);
            return transform.Transform(pointInTextAreaCoordinates);
        } 
        #endregion // ViewPointFromTextAreaPoint

        #endregion // Public Methods

        #region Internal Methods

        internal void ClearPresenter()
        {
            _presenter = null;
        }

        internal void CreateAdornmentGeneratorsIfNecessary()
        {
            if ( this.AdornmentGenerators.Count < 1 )
                AddAdornmentGenerators();
        }

        internal void EnsureCharacterInView( DocumentViewLine viewLine, int characterIndex, PointTrackingMode pointTrackingMode )
        {
            EnsureCharacterInView( viewLine, characterIndex, pointTrackingMode, false );
        }

        internal void EnsureCharacterInView( DocumentViewLine viewLine, int characterIndex, PointTrackingMode pointTrackingMode, bool includePadding )
        {
            // The null check after validation only runs if ValidateNotNull returns on null.
            CoreUtilities.ValidateNotNull(viewLine, "viewLine");

            if (viewLine != null)
            {
                // Padding of five "W" widths keeps some context beside the character when it is
                // brought into view from either side.
                double xOffset = viewLine.GetXOffsetFromCharacterIndex(characterIndex);
                double padding = 0;
                var hOffset = this.HorizontalLineOffset;
                if (includePadding)
                {
                    double charSize = viewLine.DefaultAppearance.GetStringSize("W", true).Width;
                    padding = 5 * charSize;
                }

                // Scrolls only when the character lies left of the view or at or past its right
                // edge; otherwise the offset is left unchanged.
                if (xOffset < hOffset)
                {
                    this.HorizontalLineOffset = xOffset - padding;
                }
                else
                {
                    var textWidth = this.Presenter.TextArea.ActualWidth;
                    if (xOffset - hOffset >= textWidth)
                        this.HorizontalLineOffset = xOffset - textWidth + padding;
                }
            }
        }

        internal void EnsureXOffsetInView( double xOffset )
        {
            var hOffset = this.HorizontalLineOffset;
            if (xOffset < hOffset)
            {
                this.HorizontalLineOffset = xOffset;
            }
            else
            {
                var textWidth = this.Presenter.TextArea.ActualWidth;
                // One keyword-appearance "W" width is added so the target x is not left exactly on
                // the right edge.
                if (xOffset - hOffset >= textWidth)
                    this.HorizontalLineOffset = xOffset - textWidth + this.SyntaxEditor.ClassificationAppearanceMapResolved.GetAppearance(ClassificationType.Keyword).GetStringSize("W", true).Width;
            }
        }

        internal int GetIndexOfNearestVisibleLine(int referenceLineIndex)
        {
            // Item1 holds the smallest distance so far and Item2 its line index; with no visible
            // lines the result is -1. On equal distance the earlier visible line wins.
            var nearestLine = Tuple.Create<int, int>(int.MaxValue, -1);
            var lines = this.VisibleLines;
            for (var i = 0; i < lines.Count; i++)
            {
                var l = lines[i];

                var lineIndex = l.SnapshotLineInfo.LineIndex;
                var diff = Math.Abs(referenceLineIndex - lineIndex);

                if (diff < nearestLine.Item1)
                    nearestLine = Tuple.Create(diff, lineIndex);
            }

            return nearestLine.Item2;
        }

        internal bool GetIsLineFullyInView(int targetLineIndex)
        {
            var lines = this.VisibleLines;
            // Expects at least one visible line. The index is clamped into the visible range, so a
            // line above or below the view is judged by the first or last visible line. A line
            // counts as fully visible when its bottom is within 2 units of the visible area's
            // height.
            var firstLineIndex = lines[0].SnapshotLineInfo.LineIndex;
            var index = targetLineIndex - firstLineIndex;
            index = Math.Max(0, Math.Min(lines.Count - 1, index));
            var line = lines[index];
            return (line.Bounds.Bottom - 2) <= lines.HeightOfVisibleLineArea;
        }

        internal int GetNormalizedLineIndex( int lineIndex )
        {
            TextDocument document = this.SyntaxEditor.Document;
            // Returns 0 for a missing document or a negative index and LineCount-1 for an index
            // past the end.
            if ( document == null || lineIndex < 0 )
                return 0;

            if ( lineIndex >= document.CurrentSnapshot.LineCount )
                return document.CurrentSnapshot.LineCount - 1;

            return lineIndex;
        }

        internal void InitializeFrom( DocumentViewBase view )
        {
            this.FirstVisibleLineNumber = view.FirstVisibleLineNumber;
        }

        internal void OnTextAreaInitialized()
        {
            foreach ( SyntaxEditorAdornmentGeneratorBase generator in this.AdornmentGenerators.Values )
                generator.OnTextAreaInitialized();
        }

        internal void ProcessTemplateChange()
        {
            UnloadAdornmentGenerators();
        }

        internal void RecreateAdornmentGenerators()
        {
            if ( this.AdornmentGenerators.Count == 0 )
                return;

            // Keys are copied first because the dictionary is cleared before the generators are
            // recreated, and it cannot be changed while it is being enumerated.
            List<Object> adornmentGeneratorKeys = new List<object>( this.AdornmentGenerators.Count );
            foreach ( Object key in this.AdornmentGenerators.Keys )
                adornmentGeneratorKeys.Add( key );

            foreach ( SyntaxEditorAdornmentGeneratorBase generator in this.AdornmentGenerators.Values )
                generator.OnUnloaded();
            this.AdornmentGenerators.Clear();

            // Every key is treated as an AdornmentGeneratorProvider; only providers are added as
            // keys in this class.
            foreach ( Object key in adornmentGeneratorKeys )
                this.AdornmentGenerators.Add( key, ( (AdornmentGeneratorProvider)key ).CreateAdornmentGenerator( this ) );

            adornmentGeneratorKeys.Clear();

            // The view lines must be rebuilt so the new generators decorate them.
            VisibleLinesManager.ForceVisibleLinesRebuildOnNextLayoutPass();
            this.RefreshLayersLayout();
        }

        /// <summary>
        /// Called when any ambient property in the view has changed such as the Margins collection.
        /// </summary>
        protected internal virtual void OnAmbientPropertyChanged()
        {
            // Generators refresh before the lines are rebuilt and measured again on the next
            // layout pass.
            RefreshAdornmentGenerators();
            this.VisibleLinesManager.ForceVisibleLinesRebuildOnNextLayoutPass();
            this.Presenter.InvalidateMeasure();
            this.RefreshLayersLayout();
        }

        /// <summary>
        /// Provides an hook to which document changes can connect.
        /// </summary>
        protected internal virtual void OnDocumentChanged( TextDocument oldDocument, TextDocument newDocument )
        {
            CreateAdornmentGenerators();
            // A new document starts scrolled to the top, and the cached longest-line width is
            // reset so horizontal scrolling is measured again.
            this.FirstVisibleLineNumber = 0;
            this.VisibleLines.WidthOfLongestLine = 0;
            this.VisibleLinesManager.ResetLongestLinesCache();

        }

        /// <summary>
        /// Provides an hook to which document text change notifications can connect.
        /// </summary>
        protected internal virtual void OnDocumentTextChanged( object sender, TextChangedEventArgs e )
        {
        }

        /// <summary>
        /// Provides an hook to which document text change notifications can connect.
        /// </summary>
        protected internal virtual void OnDocumentTextChanging( object sender, TextChangingEventArgs e )
        {
        }

        /// <summary>
        /// Provides an hook to which document text load notifications can connect.
        /// </summary>
        protected internal virtual void OnDocumentTextLoaded()
        {
            // Loaded text replaces the content, so the scroll position and longest-line width are
            // reset as for a new document.
            this.FirstVisibleLineNumber = 0;
            this.VisibleLines.WidthOfLongestLine = 0;
            this.VisibleLinesManager.ResetLongestLinesCache();
        }

        /// <summary>
        /// Called when the document language has changed.
        /// </summary>
        protected internal virtual void OnLanguageChanged()
        {
            this.CreateAdornmentGenerators();
        }

        /// <summary>
        /// Called when the <see cref="XamSyntaxEditor"/> is loaded.
        /// </summary>
        protected internal virtual void OnLoaded()
        {
            if ( this.SyntaxEditor != null )
            {
                // Generator creation is deferred through the dispatcher so it runs after the
                // current load work is finished.
                this.SyntaxEditor.Dispatcher.BeginInvoke( (Action)delegate()
                    {
                        CreateAdornmentGenerators();
                    } );
            }
        }

        /// <summary>
        /// Called when services are added.
        /// </summary>
        /// <param name="service">The service being added.</param>
        protected internal virtual void OnServiceAdded( object service )
        {
            // A provider already registered is not added twice, which would make Dictionary.Add
            // throw.
            if (typeof(AdornmentGeneratorProvider).IsAssignableFrom(service.GetType()) && !this.AdornmentGenerators.ContainsKey(service))
                this.AdornmentGenerators.Add(service, ((AdornmentGeneratorProvider)service).CreateAdornmentGenerator(this));

            this.VisibleLinesManager.ForceVisibleLinesRebuildOnNextLayoutPass();
            this.RefreshLayersLayout();
        }

        /// <summary>
        /// Called when services are removed.
        /// </summary>
        /// <param name="service">The service being removed.</param>
        protected internal virtual void OnServiceRemoved( object service )
        {
            if (this.AdornmentGenerators.ContainsKey(service))
            {
                // The generator is unloaded before its entry is removed so it can release what it
                // holds.
                this.AdornmentGenerators[service].OnUnloaded();
                this.AdornmentGenerators.Remove(service);
            }

            this.VisibleLinesManager.ForceVisibleLinesRebuildOnNextLayoutPass();
            this.RefreshLayersLayout();
        }

        /// <summary>
        /// Called when the <see cref="XamSyntaxEditor"/> is unloaded.
        /// </summary>
        protected internal virtual void OnUnloaded()
        {
            UnloadAdornmentGenerators();
        }

        /// <summary>
        /// Refreshes the layout of a single adornment layer.
        /// </summary>
        /// <param name="layerInfo"></param>
        protected internal void RefreshLayerLayout( AdornmentLayerInfo layerInfo )
        {
            CoreUtilities.ValidateNotNull( layerInfo, "layerInfo" );

            if ( null != this.Presenter
                && null != this.Presenter.TextArea )
                this.Presenter.TextArea.AdornmentLayersManager.InvalidateLayer( layerInfo );
        }

        /// <summary>
        /// Refreshes the layout of all of the adornment layers.
        /// </summary>
        protected internal void RefreshLayersLayout()
        {
            if ( null != this.Presenter
                && null != this.Presenter.TextArea )
                this.Presenter.TextArea.AdornmentLayersManager.InvalidateAllLayers();
        }

        #endregion // Internal Methods

        #region Private Methods

        private void AddAdornmentGenerators()
        {
            if ( this.SyntaxEditor != null
                && this.SyntaxEditor.Document != null && this.SyntaxEditor.Document.Language != null )
            {
                ServicesManager servicesManager = this.SyntaxEditor.Document.Language.ServicesManager;
                if ( servicesManager != null )
                {
                    foreach ( Object service in servicesManager.GetRegisteredServices() )
                    {
                        // Unlike OnServiceAdded, there is no duplicate check here, so callers
                        // clear the dictionary first, as CreateAdornmentGenerators does.
                        if (typeof(AdornmentGeneratorProvider).IsAssignableFrom(service.GetType()))
                            this.AdornmentGenerators.Add(service, ((AdornmentGeneratorProvider)service).CreateAdornmentGenerator(this));
                    }
                }
            }
        }

        private void CreateAdornmentGenerators()
        {
            // Existing generators are unloaded and cleared first; otherwise adding the same
            // provider again would throw.
            UnloadAdornmentGenerators();
            AddAdornmentGenerators();
        }

        private void RefreshAdornmentGenerators()
        {
            foreach ( SyntaxEditorAdornmentGeneratorBase generator in this.AdornmentGenerators.Values )
                generator.OnRefreshAdornments();
        }

        private void UnloadAdornmentGenerators()
        {
            foreach ( SyntaxEditorAdornmentGeneratorBase generator in this.AdornmentGenerators.Values )
                generator.OnUnloaded();
            this.AdornmentGenerators.Clear();
        }

        #endregion // Private Methods

        #region LayoutChanged
        /// <summary>
        /// Event raised when the layout of the document view is visually changed.
        /// </summary>
        public event EventHandler<DocumentViewLayoutChangedEventArgs> LayoutChanged;

        /// <summary>
        /// Raises the LayoutChanged event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnLayoutChanged(DocumentViewLayoutChangedEventArgs args)
        {
            // The delegate is copied so a handler that detaches itself, as in BringLineIntoView,
            // does not affect this call.
            var evnt = this.LayoutChanged;
            if (evnt != null)
                evnt(this, args);
        }

        internal void RaiseLayoutChanged(DocumentViewLayoutChangedEventArgs args)
        {
            this.OnLayoutChanged(args);
        } 
        #endregion
    }
}
