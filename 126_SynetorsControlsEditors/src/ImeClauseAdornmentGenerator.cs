/*
 * Draws underlines beneath the clauses of the current IME composition on one canvas placed in the
 * editor's adornment layer. A layout change that deleted fewer than five lines is redrawn at once.
 * A null notification or a larger change hides the existing elements and defers the redraw to an
 * idle timer, which is discarded after each tick. Each redraw finds the visible line holding the
 * first clause and places a Line or Squiggle under each clause on that line. It then removes the
 * elements it did not reuse and files every remaining canvas child back into the per-type caches
 * for the next pass. InitializeAdornments must have run before any redraw happens, and OnUnloaded
 * undoes it.
 */
namespace Synetors.Controls.Editors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using Documents;
    using Synetors.Controls.Editors.Primitives;
    using Synetors.Windows.Ime;

	/// <summary>
    /// Displays the adornments of the IME composition clauses in the XamSyntaxEditor.
    /// </summary>
    internal partial class ImeClauseAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
    {
        #region Private Members

        /// <summary>
        /// Cast to EditorDocumentView in ProcessLayoutChanged; with a view of another type every
        /// redraw returns without drawing. OnUnloaded sets it to null.
        /// </summary>
        private DocumentViewBase _documentView;
        /// <summary>
        /// Handle returned by AddAdornment for the canvas, passed back to RemoveAdornment on
        /// unload.
        /// </summary>
        private AdornmentInfo _adornmentInfo;
        /// <summary>
        /// The only adornment element; every Line and Squiggle is a child of it, positioned in
        /// canvas coordinates.
        /// </summary>
        private Canvas _adornmentCanvas;
        /// <summary>
        /// Lines and squiggles that were on the canvas after the last redraw. The next redraw takes
        /// from the front of these lists, and whatever it does not take is removed from the canvas.
        /// </summary>
        private List<Line> _lineElementCache;
        private List<Squiggle> _squiggleElementCache;

        /// <summary>
        /// Created lazily with a 600 ms interval and set back to null on each tick, so a shortened
        /// 100 ms interval lasts for only one deferred redraw.
        /// </summary>
        private DispatcherTimer _layoutIdleTimer;
        /// <summary>
        /// Arguments saved for the deferred redraw. ProcessLayoutChanged does not read them, so the
        /// null saved through OnRefreshAdornments has no effect.
        /// </summary>
        private DocumentViewLayoutChangedEventArgs _lastLayoutChangedEventArgs;
        /// <summary>
        /// Set once the canvas has been added to the adornment layer; layout notifications are
        /// ignored until then.
        /// </summary>
        private bool _adornmentsInitialized;

        #endregion //Private Members

        #region Base class overrides

        /// <summary>
        /// Called when adornments need to be refreshed, e.g. because of a theme change, scroll etc.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
            // Passing null arguments sends the refresh down the deferred path: current elements
            // are hidden and redrawn after the idle timer fires.
            documentView_LayoutChanged(null, null);
        }

        /// <summary>
        /// Called when the syntax editor's text area has been visually loaded and so it is safe to get elements like the visible lines.
        /// </summary>
        protected internal override void OnTextAreaInitialized()
        {
            base.OnTextAreaInitialized();
            // InitializeAdornments returns early while AdornmentLayer is null or once it has
            // already run, so calling it here either completes the setup or does nothing.
            this.InitializeAdornments();
        }

        /// <summary>
        /// Notification that the AdornmentLayer to which this generator was added has been unloaded.
        /// </summary>
        protected internal override void OnUnloaded()
        {
            // Reading LayoutIdleTimer creates a timer if none exists; stopping it keeps a pending
            // tick from starting a redraw after unload.
            this.LayoutIdleTimer.Stop();
            this._documentView.LayoutChanged -= this.documentView_LayoutChanged;
            this._documentView = null;

            // The canvas is removed only when InitializeAdornments actually added it.
            if (this._adornmentsInitialized)
            {
                this.AdornmentLayer.RemoveAdornment(this._adornmentInfo);
                this._adornmentsInitialized = false;
            }
        }

        #endregion //Base class overrides

        #region Private Properties

        /// <summary>
        /// Gets the timer used to check for typing idle etc.
        /// </summary>
        private DispatcherTimer LayoutIdleTimer
        {
            get
            {
                if (this._layoutIdleTimer == null)
                {
                    this._layoutIdleTimer = new DispatcherTimer();
					this._layoutIdleTimer.Interval = TimeSpan.FromMilliseconds(600.0);
                    // The handler is attached once per timer instance; a new instance is built
                    // after each tick.
                    this._layoutIdleTimer.Tick += this.OnLayoutIdleTimerTick;
                }

                return this._layoutIdleTimer;
            }
        }

        private List<Line> LineElementCache
        {
            get
            {
                if (this._lineElementCache == null)
                {
                    // The capacity of 30 only sizes the list up front; it grows as needed.
                    this._lineElementCache = new List<Line>(30);
                }

                return this._lineElementCache;
            }
        }

        private List<Squiggle> SquiggleElementCache
        {
            get
            {
                if (this._squiggleElementCache == null)
                {
                    this._squiggleElementCache = new List<Squiggle>(30);
                }

                return this._squiggleElementCache;
            }
        }

        #endregion //Private Properties

        #region Private Methods

        /// <summary>
        /// Initializes the adornments if they haven't yet been initialized.
        /// </summary>
        private void InitializeAdornments()
        {
            // Without an adornment layer there is nowhere to put the canvas. The flag stays false
            // so that a later call, such as the one from OnTextAreaInitialized, can finish the
            // setup.
            if (this._adornmentsInitialized || null == this.AdornmentLayer)
            {
                return;
            }

            this._adornmentCanvas = new Canvas();

            EditorDocumentViewTextArea textArea = this._documentView.Presenter.TextArea;            
            // The canvas takes the text area's current actual size, or 0 by 0 when the presenter
            // has no text area yet.
            this._adornmentCanvas.Width = textArea == null ? 0 : textArea.ActualWidth;
            this._adornmentCanvas.Height = textArea == null ? 0 : textArea.ActualHeight;

            // Placed at the origin so that the view-line coordinates computed in
            // ProcessLayoutChanged can be used directly as canvas positions.
            this._adornmentInfo = this.AdornmentLayer.AddAdornment(this._adornmentCanvas, new Point(0, 0), null);
            this._adornmentsInitialized = true;
        }

        private void documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            // Events that arrive before the canvas exists are dropped, not deferred.
            if (!this._adornmentsInitialized)
            {
                return;
            }

            // Small edits are redrawn synchronously. For example, an event that deleted 2 lines is
            // processed now, while one that deleted 5 or more lines, or a null event, goes through
            // the timer.
            if (null != e && e.DeletedLines.Count() < 5)
            {
                this.ProcessLayoutChanged(e);
                return;
            }

            // A deferred redraw is already pending. The timer is restarted with a 100 ms interval
            // so the redraw follows this burst of changes sooner, and the newest arguments are
            // kept.
            if (this.LayoutIdleTimer.IsEnabled)
            {
                this.LayoutIdleTimer.Stop();
                // Speed up adorning display. Set timer to fire sooner.
                // 
                this.LayoutIdleTimer.Interval = TimeSpan.FromMilliseconds(100.0);
                this.LayoutIdleTimer.Start();
                this._lastLayoutChangedEventArgs = e;
                return;
            }
            
            // First deferred change: start the 600 ms timer and hide the current elements so that
            // stale underlines are not shown while the layout settles.
            this._lastLayoutChangedEventArgs = e;            
            this.LayoutIdleTimer.Start();

            UIElementCollection adornmentCollection = this._adornmentCanvas.Children;
            foreach (UIElement elem in adornmentCollection)
            {
                // Collapsed elements stay collapsed; only the others become Hidden, and
                // ProcessLayoutChanged makes any element it reuses Visible again.
                if (elem.Visibility != Visibility.Collapsed)
                {
                    elem.Visibility = Visibility.Hidden;
                }
            }
        }
        
        /// <summary>
        /// Builds a rectangle for one character of a view line. It starts at the character's point
        /// and reaches the next character's x, with its bottom at the line's bottom. The decrement
        /// and the +1 cancel out, so for points at x 10 and 18 the width is 17 - 10 + 1 = 8. The
        /// last character of the line extends instead to the right edge of the line bounds.
        /// </summary>
        private Rect GetCharBounds(int charIndex, DocumentViewLine viewLine, SnapshotLineInfo snapshotLineInfo)
        {
            Rect rect = new Rect();

            Point point = viewLine.PointFromCharacterIndex(charIndex);
            rect.X = point.X;
            rect.Y = point.Y;
            
            Point nextCharPt;

            if (charIndex == snapshotLineInfo.Length - 1)
                nextCharPt = new Point(viewLine.Bounds.Right, viewLine.Bounds.Bottom);
            else
            {
                nextCharPt = viewLine.PointFromCharacterIndex(charIndex + 1);
                nextCharPt.X--;
                nextCharPt.Y = viewLine.Bounds.Bottom;
            }
            rect.Width = nextCharPt.X - point.X + 1;
            rect.Height = nextCharPt.Y - point.Y + 1;

            return rect;
        }

        /// <summary>
        /// Returns the element that adorns a composition clause in the specified style.
        /// </summary>
        private UIElement GetClauseAdornmentElement(double xOffset, double yOffset, double length, ImeClauseAdornmentStyle clauseAdornmentStyle, Brush stroke)
        {
            // The three straight-line styles map to a Line and WavyLine maps to a Squiggle; any
            // other style yields null.
            switch (clauseAdornmentStyle)
            {
                case ImeClauseAdornmentStyle.SolidLine:
                case ImeClauseAdornmentStyle.SolidThickLine:
                case ImeClauseAdornmentStyle.DottedLine:
                    return this.GetClauseLineElement(xOffset, yOffset, length, clauseAdornmentStyle, stroke);
                case ImeClauseAdornmentStyle.WavyLine:
                    return this.GetClauseSquiggleElement(xOffset, yOffset, length, stroke);
                default:
                    return null;
            }
        }

        private UIElement GetClauseLineElement(double xOffset, double yOffset, double length, ImeClauseAdornmentStyle clauseAdornmentStyle, Brush stroke)
        {
            Line line = null;
            // The oldest cached line is reused before a new one is allocated; a cached line is one
            // the previous redraw left on the canvas.
            if (this.LineElementCache.Count > 0)
            {
                line = this.LineElementCache[0];
                this.LineElementCache.RemoveAt(0);
            }
            else
            {
                line = new Line();
            }

            line.X1 = xOffset;
            line.X2 = xOffset + length;
            line.Y1 = yOffset;
            line.Y2 = yOffset;
            line.Stroke = stroke;
            line.StrokeThickness = 1.0;
            // Thickness and dash pattern are reset first because a reused line may still carry the
            // style of the clause it last underlined.
            line.StrokeDashArray = null;

            switch (clauseAdornmentStyle)
            {
                case ImeClauseAdornmentStyle.DottedLine:
                    // Dash and gap of 2 each, measured in units of the stroke thickness.
                    line.StrokeDashArray = new DoubleCollection(new double[] { 2, 2 });
                    break;
                case ImeClauseAdornmentStyle.SolidThickLine:
                    line.StrokeThickness = 2.0;
                    break;
                case ImeClauseAdornmentStyle.SolidLine:
                default:
                    break;
            }
            return line;
        }

        private UIElement GetClauseSquiggleElement(double xOffset, double yOffset, double length, Brush stroke)
        {
            Squiggle squiggle = null;

            if (this.SquiggleElementCache.Count > 0)
            {
                squiggle = this.SquiggleElementCache[0];
                this.SquiggleElementCache.RemoveAt(0);

                // A reused squiggle rebuilds its polyline for the new width and brush. Both paths
                // use a height of 5 and a segment size of 2.0.
                squiggle.UpdateSquiggle(length, 5, 2.0, stroke);
            }
            else
            {
                squiggle = new Squiggle(length, 5, 2.0, stroke);
            }

            // Squiggles are positioned through the Canvas attached properties, whereas lines carry
            // their position in X1, X2, Y1 and Y2.
            Canvas.SetLeft(squiggle, xOffset);
            Canvas.SetTop(squiggle, yOffset);

            return squiggle;
        }

        private void OnLayoutIdleTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped and discarded so that the next deferred change creates a fresh
            // one with the default 600 ms interval.
            this.LayoutIdleTimer.Stop();
            this._layoutIdleTimer = null;

            // Check for DocumentView being null.
            //
            if (null != this.DocumentView && null != this.DocumentView.Document)
                this.ProcessLayoutChanged(this._lastLayoutChangedEventArgs);
        }

        private void ProcessLayoutChanged(DocumentViewLayoutChangedEventArgs e)
        {
            // The redraw needs IME state and the editor, which it reads from EditorDocumentView;
            // with any other view nothing is drawn or cleared.
            EditorDocumentView documentView = this._documentView as EditorDocumentView;

            if (null == documentView)
            {
                return;
            }

            ImeClauseInfo[] currentCompositionClauses = documentView.ImeEditorHelperState.CurrentCompositionClauses;

            // No composition in progress: every element is removed from the canvas and both caches
            // are emptied.
            if (null == currentCompositionClauses)
            {
                this.RemoveAdornmentsAndClearCache();
                return;
            }

            XamSyntaxEditor editor = documentView.SyntaxEditor;
            DocumentViewLineCollection visibleLines = documentView.VisibleLines;
            Brush identifierForegroundBrush = editor.ClassificationAppearanceMapResolved.GetAppearance(ClassificationType.Identifier).Foreground;
            Canvas adornmentCanvas = this._adornmentCanvas;
            UIElementCollection elementCollection = adornmentCanvas.Children;

			SnapshotLineInfo snapshotLineInfo;

            DocumentViewLine viewLine2;

            // Only the visible line holding the first clause is used. If that line is out of view,
            // no clause is drawn and the clean-up below removes every element.
            viewLine2 = (from viewLineTmp in visibleLines
                         where viewLineTmp.ContainsOffset(currentCompositionClauses[0].Offset)
                         select viewLineTmp).FirstOrDefault();

            if (null != viewLine2)
            {
                snapshotLineInfo = viewLine2.SnapshotLineInfo;

                // project the points onto the bottom of the viewLine
                double projectedYValue = viewLine2.Bounds.Bottom - 0.2 * viewLine2.Bounds.Height;

                // The underline sits 20% of the line height above the line's bottom: for bounds
                // with bottom 40 and height 20 that is y 36. Clauses whose offset falls on another
                // line are skipped.
                foreach (ImeClauseInfo clauseInfo in currentCompositionClauses)
                {
                    if (viewLine2.ContainsOffset(clauseInfo.Offset))
                    {
                        // Clause offsets are document offsets, and subtracting the line's
                        // OverallOffset turns them into character indexes within the line. For a
                        // line starting at offset 100, a clause at 104 with length 3 spans indexes
                        // 4 to 7, and its width is the x difference between those indexes.
                        int clauseStart = clauseInfo.Offset - snapshotLineInfo.OverallOffset;

                        int clauseEnd = clauseStart + clauseInfo.Length;
                        double x = viewLine2.GetXOffsetFromCharacterIndex(clauseStart);
                        double clauseWidth = viewLine2.GetXOffsetFromCharacterIndex(clauseEnd) - x;
                        
                        UIElement clauseAdornmentElement = this.GetClauseAdornmentElement(
                            x, projectedYValue, clauseWidth
                            , clauseInfo.AdornmentStyle, identifierForegroundBrush
                        );
                        // A reused element is already on the canvas; only newly created ones are
                        // added.
                        if (!elementCollection.Contains(clauseAdornmentElement))
                        {
                            elementCollection.Add(clauseAdornmentElement);
                        }

                        // A reused element may have been hidden by a deferred layout change, so it
                        // is shown again here.
                        if (null != clauseAdornmentElement && clauseAdornmentElement.Visibility != Visibility.Visible)
						{
                            clauseAdornmentElement.Visibility = Visibility.Visible;
						}
                    }
                }
            }
    
            // Remove the elements that were not reused and cache the displayed ones.
            // 
            // ------------------------------------------------------------------
            foreach (UIElement elem in this.LineElementCache)
            {
                // Anything still in a cache was not reused in this pass and is taken off the
                // canvas.
                if (elementCollection.Contains(elem))
                    elementCollection.Remove(elem);
            }
            foreach (UIElement elem in this.SquiggleElementCache)
            {
                if (elementCollection.Contains(elem))
                    elementCollection.Remove(elem);
            }

            // The caches are then rebuilt from every element still on the canvas, so all current
            // underlines become candidates for reuse in the next redraw.
            this.LineElementCache.Clear();
            this.SquiggleElementCache.Clear();
            foreach (UIElement elem in elementCollection)
            {
                if (elem is Line)
                    this.LineElementCache.Add(elem as Line);
                else if (elem is Squiggle)
                    this.SquiggleElementCache.Add(elem as Squiggle);                
            }
            // ------------------------------------------------------------------
        }

        private void RemoveAdornmentsAndClearCache()
        {
            // Removes all clause elements and forgets them, while the canvas itself stays in the
            // adornment layer.
            if (this._adornmentCanvas.Children.Count > 0)
            {
                this._adornmentCanvas.Children.Clear();
            }

            this.LineElementCache.Clear();
            this.SquiggleElementCache.Clear();
        }
        #endregion //Private Methods
    }
}
