/*
 * Marks diagnostics on the visible lines with Squiggle adornments whose color follows the severity
 * and whose tooltip shows the diagnostic text. Layout changes are debounced by a one-second idle
 * timer that restarts on every change, and the current squiggles are hidden while it runs. When
 * the editor is set not to show syntax errors, pending work is cancelled and all squiggles are
 * removed. On a tick that finds no parse running, ProcessLayoutChanged collects diagnostic tags
 * for the visible text and walks them line by line. It reuses cached adornments before adding new
 * ones and then removes whatever it did not reuse.
 */
namespace Synetors.Controls.Editors
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Documents;
    using Documents.Parsing;
    using Documents.Tagging;

	/// <summary>
    /// Displays squiggles with tooltips for the diagnostics of the document in the XamSyntaxEditor.
    /// </summary>
    internal class SyntaxErrorAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
    {
        #region Private Members

        /// <summary>
        /// Holds the view passed to the constructor, or null if that view is not an
        /// EditorDocumentView; OnUnloaded clears it.
        /// </summary>
        private EditorDocumentView _documentView;
        /// <summary>
        /// One AdornmentInfo for each squiggle currently in the adornment layer; the reuse path
        /// casts each element back to Squiggle.
        /// </summary>
        private List<AdornmentInfo> _adornmentCache;
        /// <summary>
        /// Created lazily with a 1000 ms interval and then reused for the life of the generator.
        /// </summary>
        private DispatcherTimer _layoutIdleTimer;
        /// <summary>
        /// Saved for the deferred redraw; ProcessLayoutChanged does not read it.
        /// </summary>
        private DocumentViewLayoutChangedEventArgs _lastLayoutChangedEventArgs;
        /// <summary>
        /// Set once an adornment layer exists; until then layout changes and timer ticks are
        /// ignored.
        /// </summary>
        private bool _adornmentsInitialized;

        #endregion //Private Members

        #region Constructor

        internal SyntaxErrorAdornmentGenerator(DocumentViewBase documentView)
           : base(documentView, AdornmentLayerInfo.SyntaxError)
        {
            this._documentView = documentView as EditorDocumentView;

            this._documentView.LayoutChanged += this._documentView_LayoutChanged;
            // Sets only the initialization flag, and only when an adornment layer is already
            // available; OnTextAreaInitialized tries again.
            this.InitializeAdornments();
        }

        #endregion //Constructor

        #region Base class overrides

		#region OnRefreshAdornments
        /// <summary>
        /// Method invoked when the adornments need to be refreshed due to things like a display scale.
        /// </summary>
        protected internal override void OnRefreshAdornments()
        {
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
            this._documentView = null;
            // Stopping the timer keeps a pending tick from starting another redraw after unload.
            this.LayoutIdleTimer.Stop();

            if ( this._adornmentsInitialized )
            {
                // Removes every cached squiggle from the adornment layer.
                this.RemoveAdornmentsAndClearAdornmentCache();

                this._adornmentsInitialized = false;
            }
        }
        #endregion //OnUnloaded
        #endregion //Base class overrides

        #region Private Properties

        private List<AdornmentInfo> AdornmentCache
        {
            get
            {
                if (null == this._adornmentCache)
                {
                    this._adornmentCache = new List<AdornmentInfo>(10);
                }

                return this._adornmentCache;
            }
        }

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
                    this._layoutIdleTimer.Interval = TimeSpan.FromMilliseconds(1000.0);
                    this._layoutIdleTimer.Tick += this.OnLayoutIdleTimerTick;
                }

                return this._layoutIdleTimer;
            }
        }
        #endregion //Private Properties
        
        #region Public/Private Methods

        #region Non-Public Methods

        #region RemoveAdornmentsAndClearAdornmentCache

        private void RemoveAdornmentsAndClearAdornmentCache()
        {
            // Nothing is removed when the cache was never created or is empty. The lazy property
            // is not touched here, so no list is allocated.
            if (null == this._adornmentCache || this._adornmentCache.Count < 1)
            {
                return;
            }

            foreach (AdornmentInfo adornmentInfo in this.AdornmentCache)
            {
                AdornmentLayer.RemoveAdornment(adornmentInfo);
            }

            this._adornmentCache.Clear();
        }
        #endregion //RemoveAdornmentsAndClearAdornmentCache

        #region _documentView_LayoutChanged

        private void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
        {
            if ( !this._adornmentsInitialized )
                return;

            // When syntax errors are turned off, any pending redraw is cancelled and every
            // squiggle is removed at once instead of hidden.
            bool displaySyntaxErrorOnThisAdornment = this.SyntaxEditor.ShouldDisplaySyntaxErrors;
            if (!displaySyntaxErrorOnThisAdornment)
            {
                if (this.LayoutIdleTimer.IsEnabled)
                {
                    this.LayoutIdleTimer.Stop();
                }
                RemoveAdornmentsAndClearAdornmentCache();
                return;
            }

            // While a redraw is pending, each further change restarts the full one-second wait and
            // replaces the saved arguments, so the redraw runs one second after the last change.
            if (this.LayoutIdleTimer.IsEnabled)
            {
                this.LayoutIdleTimer.Stop();
                this.LayoutIdleTimer.Start();
                this._lastLayoutChangedEventArgs = e;
                return;
            }

            // First change of a burst: the timer starts and the squiggles that are showing are
            // hidden, while collapsed ones stay collapsed.
            this._lastLayoutChangedEventArgs = e;
            this.LayoutIdleTimer.Start();

            foreach (AdornmentInfo adornmentInfo in this.AdornmentCache)
            {
                if (adornmentInfo.Element.Visibility != Visibility.Collapsed)
                {
                    adornmentInfo.Element.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion //_documentView_LayoutChanged

        #region GetNormalizedTextSpan

        /// <summary>
        /// Gives a zero-length span a length of 1 so that it still meets its view line and gets a
        /// squiggle: offset 42 with length 0 becomes offset 42 with length 1. Spans with a positive
        /// length are returned unchanged.
        /// </summary>
        private TextSpan GetNormalizedTextSpan(TextSpan textspan)
        {
            if (textspan.Length > 0)
            {
                return textspan;
            }

            return new TextSpan(textspan.Offset, 1);
        }
        #endregion //GetNormalizedTextSpan

        #region GetSquiggle

        /// <summary>
        /// Always allocates a new squiggle; ProcessLayoutChanged reuses cached ones by updating
        /// them instead.
        /// </summary>
        private UIElement GetSquiggle(double length, double height = 5, double size = 2.0, Brush brush = null)
        {
            return new Squiggle(length, height, size, brush);
        }
        #endregion //GetSquiggle

		// ----------------------------------------------------------------------------------
        #region InitializeAdornments

        private void InitializeAdornments()
        {
            // No element is created up front, because squiggles are added to the layer one by one
            // during redraws; only the flag is set here.
            if ( this._adornmentsInitialized || null == this.AdornmentLayer )
                return;

			this._adornmentsInitialized = true;
        }
        #endregion InitializeAdornments
		// ----------------------------------------------------------------------------------

        #region OnLayoutIdleTimerTick

        private void OnLayoutIdleTimerTick(object sender, EventArgs e)
        {
            // ----------------------------------------------------------------------------------------------------
            if (this.DocumentView.Document.ParseInProgress)
                return;
            // ----------------------------------------------------------------------------------------------------

            this.LayoutIdleTimer.Stop();

            // Reached only when no parse is running. A tick during parsing returns before stopping
            // the timer, so the check repeats every second until the parse ends.
            if ( !this._adornmentsInitialized )
                return;

            // Check for DocumentView being null.
            //
            if (null != this.DocumentView && null != this.DocumentView.Document)
                this.ProcessLayoutChanged(this._lastLayoutChangedEventArgs);
        }
        #endregion //OnLayoutIdleTimerTick

        #region ProcessLayoutChanged

        /// <summary>
        /// Rebuilds every squiggle for the visible lines from the diagnostic tags of the current
        /// document.
        /// </summary>
        private void ProcessLayoutChanged(DocumentViewLayoutChangedEventArgs e)
        {
            DocumentViewBase documentView = this.DocumentView;
            TextDocument document = documentView.Document;
            // A fresh tag aggregator is created on each redraw.
            DocumentTagAggregator<IDiagnosticTag> diagnosticTagAggregator = document.CreateTagAggregator<IDiagnosticTag>();

            DocumentViewLineCollection visibleLines = documentView.VisibleLines;
            // With no visible lines nothing is redrawn, and the existing squiggles stay as they
            // are.
            if (visibleLines.Count < 1)
            {
                return;
            }
            
            // The requested range starts at the first visible line's offset in the current
            // snapshot and covers the total length of the visible lines.
            SnapshotSpan range = new SnapshotSpan(document.CurrentSnapshot, new TextSpan(visibleLines[0].SnapshotLineInfo.OverallOffset, visibleLines.TotalLength));

            var requestedSpan = new NormalizedSnapshotSpanCollection(new List<SnapshotSpan>(1) { range });
            List<ITagSpan<IDiagnosticTag>> spans = new List<ITagSpan<IDiagnosticTag>>(100);
            // Tags are copied into a list because each view line scans them again from the first
            // one.
            foreach (ITagSpan<IDiagnosticTag> span in diagnosticTagAggregator.GetTags( requestedSpan ))
            {
                spans.Add(span);
            }

            // Adornments used in this pass are collected here and become the cache at the end.
            List<AdornmentInfo> adornmentCacheTemp = new List<AdornmentInfo>(10);
            
            int documentLength = document.CurrentSnapshot.Length;
            foreach (DocumentViewLine viewLine in visibleLines)
            {
                // The scan restarts at the first tag for every view line, so a diagnostic spanning
                // several lines draws one squiggle on each of them.
                int index = 0;
                SnapshotLineInfo snapshotLineInfo = viewLine.SnapshotLineInfo;
                // The line's own span in its snapshot; each tag span is translated into that
                // snapshot before it is compared.
                SnapshotSpan effectiveSpan = new SnapshotSpan(
                    snapshotLineInfo.Snapshot,
                    viewLine.SnapshotLineInfo.OverallOffset,
                    viewLine.SnapshotLineInfo.Length);

                while (index < spans.Count)
                {
                    // -------------------------------------------------------------------------------
                    ITagSpan<IDiagnosticTag> unmodifiedSpan = spans[index];
                    // EdgeInclusive tracking lets the span grow with text inserted at either of
                    // its edges.
                    SnapshotSpan span = unmodifiedSpan.Span.TranslateTo(effectiveSpan.Snapshot, SpanTrackingMode.EdgeInclusive);
                    // -------------------------------------------------------------------------------

                    if (span.Start > effectiveSpan.End  // error starts after this sub line
                        || (span.Start == effectiveSpan.End && documentLength != (int)span.Start)) // special case, error is at the end of document, this should be marked at the end of document.
                    {
                        // The scan of this line stops at the first tag that starts past its end,
                        // or exactly at its end unless that point is the end of the document. A
                        // diagnostic at the very end of the document therefore stays on the line
                        // that ends there.
                        break;
                    }

                    // Tags that end before this line are skipped.
                    if (span.End < effectiveSpan.Start) // error ends before this sub line
                    {
                        index++;
                        continue;
                    }

                    var normalized = GetNormalizedTextSpan(span.TextSpan);
                    var intersection = viewLine.GetIntersectionWithTextSpan(normalized);
                    // A tag that touches the line but shares no text with it after normalization
                    // is skipped.
                    if (intersection == TextSpan.Empty)
                    {
                        index++;
                        continue;
                    }

                    // The pixel width of the shared text becomes the squiggle's length.
                    double length = viewLine.GetPixelLengthOfTextSpan(intersection);

                    NodeDiagnostic diagnostic = unmodifiedSpan.Tag.Diagnostic;
                    ClassificationType adornmentColor;
                    // The severity picks the appearance whose foreground colors the squiggle; any
                    // unlisted severity uses the error appearance.
                    switch (diagnostic.Severity)
                    {
                        case DiagnosticSeverity.Error:
                            adornmentColor = ClassificationType.DiagnosticError;
                            break;
                        case DiagnosticSeverity.Warning:
                            adornmentColor = ClassificationType.DiagnosticWarning;
                            break;
                        case DiagnosticSeverity.Information:
                            adornmentColor = ClassificationType.DiagnosticInformation;
                            break;
                        default:
                            adornmentColor = ClassificationType.DiagnosticError;
                            break;
                    }

                    AdornmentInfo adornmentInfo;
                    // The first cached adornment is reused and redrawn with height 5, segment size
                    // 2.5 and the new brush. Otherwise a new squiggle is added to the layer at the
                    // origin and moved into position below.
                    if (this.AdornmentCache.Count > 0)
                    {
                        adornmentInfo = this.AdornmentCache[0];
                        this.AdornmentCache.RemoveAt(0);
                        adornmentCacheTemp.Add(adornmentInfo);

                        ((Squiggle)adornmentInfo.Element).UpdateSquiggle(length, 5, 2.5, this.SyntaxEditor.ClassificationAppearanceMapResolved.GetAppearance(adornmentColor).Foreground);
                    }
                    else
                    {
                        adornmentInfo = AdornmentLayer.AddAdornment(this.GetSquiggle(length, 5, 2.5, this.SyntaxEditor.ClassificationAppearanceMapResolved.GetAppearance(adornmentColor).Foreground), new Point(0,0), null);
                        adornmentCacheTemp.Add(adornmentInfo);
                    }

                    // The squiggle's x is that of the intersection's first character, made
                    // relative to the line by subtracting the line start; its top is 2 pixels
                    // above the line bottom. For a line starting at offset 100 and an intersection
                    // starting at 108, character index 8 is used.
                    adornmentInfo.PixelLocation = new Point(viewLine.PointFromCharacterIndex(intersection.Start - (int)effectiveSpan.Start).X, viewLine.Bounds.Bottom - 2);
                    if (adornmentInfo.Element.Visibility != Visibility.Visible)
                    {
                        adornmentInfo.Element.Visibility = Visibility.Visible;
                    }

                    // Show the diagnostic as the tooltip of the squiggle.
                    // 
                    ToolTipService.SetToolTip(adornmentInfo.Element, spans[index].Tag.Diagnostic.ToString());
                    // The tooltip above reads spans[index] before this increment, so it belongs to
                    // the tag just drawn.
                    index++;
                }
            }

            // Whatever is left in the old cache was not reused, so it is removed from the layer
            // before the list filled in this pass becomes the cache.
            this.RemoveAdornmentsAndClearAdornmentCache();
            this._adornmentCache = adornmentCacheTemp;
        }
        #endregion //ProcessLayoutChanged

        #endregion //Non-Public Methods

        #endregion Public/Private Methods
    }
}
