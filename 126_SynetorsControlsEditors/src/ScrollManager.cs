/*
 * Keeps a document view's first visible line and horizontal pixel offset in step with two optional
 * scroll bars. Scroll bar ValueChanged handlers write into the view, while
 * OnFirstVisibleLineChanged pushes the view's position back into the bars; a flag set during the
 * bar-driven writes stops that echo. UpdateScrollBarRanges sizes both bars, the vertical one in
 * lines and the horizontal one in pixels. The public methods move the first visible line by one
 * line, a given count or a page, clamped to the document.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
namespace Synetors.Controls.Editors
{
    public class ScrollManager
    {
	    #region Fields

	    private ScrollBar _verticalScrollBar;
	    private ScrollBar _horizontalScrollBar;
	    /// <summary>
	    /// True only while a scroll bar handler is writing to the view, so the resulting first-line
	    /// notification does not rewrite the bar values.
	    /// </summary>
	    private bool _ignoreFirstLineLocationChange;

	    #endregion //Fields

	    #region Constructor

	    internal ScrollManager( DocumentViewBase documentView )
	    {
		    // Both the view and its editor are required, since range calculations read appearance
		    // and measuring flags from the editor.
		    CoreUtilities.ValidateNotNull( documentView, "documentView" );
		    CoreUtilities.ValidateNotNull( documentView.SyntaxEditor, "documentView.SyntaxEditor" );
		    this.DocumentView = documentView;
		    this.SyntaxEditor = documentView.SyntaxEditor;
	    }

	    #endregion //Constructor

	    #region Properties

	    #region Internal Properties

	    internal DocumentViewBase DocumentView { get; private set; }

	    internal ScrollBar HorizontalScrollBar
	    {
		    get { return _horizontalScrollBar; }
		    set
		    {
			    // Unhooks the previous bar before replacing it so a swapped-out bar no longer
			    // drives the view.
			    if ( _horizontalScrollBar != null )
				    _horizontalScrollBar.ValueChanged -= this.OnHorizontalScrollBarValueChanged;

			    _horizontalScrollBar = value;
			    _horizontalScrollBar.ValueChanged += this.OnHorizontalScrollBarValueChanged;
		    }
	    }

	    internal XamSyntaxEditor SyntaxEditor { get; private set; }

	    internal ScrollBar VerticalScrollBar
	    {
		    get { return _verticalScrollBar; }
		    set
		    {
			    if ( _verticalScrollBar != null )
				    _verticalScrollBar.ValueChanged -= this.OnVerticalScrollBarValueChanged;
			    _verticalScrollBar = value;
			    _verticalScrollBar.ValueChanged += this.OnVerticalScrollBarValueChanged;
		    }
	    }

	    #endregion //Internal Properties

	    #endregion //Properties

	    #region Methods

	    #region Public Methods

	    public void ScrollLineUp()
	    {
		    this.ScrollLinesUp( 1 );
	    }

	    public void ScrollLinesUp( int numberOfLinesToScroll )
	    {
		    DocumentViewBase view = this.DocumentView;

		    // When every line already fits there is nothing to scroll, so the position is left
		    // alone.
		    if ( view.AreAllLinesInView )
			    return;

		    view.FirstVisibleLineNumber = Math.Max( 0, view.FirstVisibleLineNumber - numberOfLinesToScroll );

	    }

	    public void ScrollLineDown()
	    {
		    this.ScrollLinesDown( 1 );
	    }

	    public void ScrollLinesDown( int numberOfLinesToScroll )
	    {
		    DocumentViewBase view = this.DocumentView;
		    view.FirstVisibleLineNumber = Math.Min( view.CurrentSnapshot.LineCount - 1, view.FirstVisibleLineNumber + numberOfLinesToScroll );
	    }

	    public void ScrollPageUp()
	    {
		    DocumentViewBase view = this.DocumentView;
		    if ( view.IsFirstLineInView )
			    return;
		    view.FirstVisibleLineNumber = Math.Max( 0, view.FirstVisibleLineNumber - view.VisibleLines.ComputedMaxNumberOfVisibleLines );
	    }

	    public void ScrollPageDown()
	    {
		    DocumentViewBase view = this.DocumentView;
		    if ( view.IsLastLineInView )
			    return;

		    view.FirstVisibleLineNumber = Math.Min( view.CurrentSnapshot.LineCount - 1, view.FirstVisibleLineNumber + view.VisibleLines.ComputedMaxNumberOfVisibleLines );
	    } 

	    #endregion //Public Methods 

	    #region Internal Methods

	    /// <summary>
	    /// Keeps a third of the text area as slack: with a 600-pixel text area the visible extent
	    /// is 396, so a 1000-pixel longest line allows 604 pixels of scroll and a 300-pixel line
	    /// allows none.
	    /// </summary>
	    internal static double GetMaxHorizontalScroll( DocumentViewBase documentView )
	    {
		    var visibleTextExtent = documentView.Presenter.TextArea.ActualWidth * 0.66;
		    var widthOfLongestLine = documentView.VisibleLines.WidthOfLongestLine;

		    return widthOfLongestLine <= visibleTextExtent 
				    ? 0 
				    : widthOfLongestLine - visibleTextExtent;
	    }

	    internal void OnFirstVisibleLineChanged()
	    {
		    // Skips the update when the change came from one of this manager's own scroll bar
		    // handlers.
		    if ( !_ignoreFirstLineLocationChange )
			    this.UpdateScrollBarValuesFromFirstLineLocation();
	    }

	    internal void ScrollLeft( double pixelsToScroll )
	    {
		    if ( this.HorizontalScrollBar != null )
			    this.HorizontalScrollBar.Value = Math.Max( 0, this.HorizontalScrollBar.Value - pixelsToScroll );
	    }

	    internal void ScrollRight( double pixelsToScroll )
	    {
		    if ( this.HorizontalScrollBar != null )
		    {
			    var newValue = this.HorizontalScrollBar.Value + pixelsToScroll;
			    this.HorizontalScrollBar.Value = Math.Min( newValue, this.HorizontalScrollBar.Maximum );
		    }
	    }

	    internal void UpdateScrollBarRanges()
	    {
		    var view = this.DocumentView;
		    var textArea = view.Presenter.TextArea;
		    var hScroll = this.HorizontalScrollBar;
		    var vScroll = this.VerticalScrollBar;
		    var editor = this.SyntaxEditor;

		    if ( editor == null )
			    return;

		    if ( hScroll != null )
		    {
			    // When the editor was measured with infinite width the bar gets a zero range and
			    // cannot scroll; only its viewport follows the text area width.
			    if ( this.SyntaxEditor.MeasuredWithInfiniteWidth )
			    {
				    hScroll.SmallChange = 0;
				    hScroll.LargeChange = 0;
				    hScroll.Minimum = 0;
				    hScroll.Maximum = 0;
				    hScroll.ViewportSize = textArea.ActualWidth;
			    }
			    else
			    {
				    // One small step scrolls by the width of "W" in the keyword appearance, and a
				    // large step by 90% of the text area width.
				    hScroll.SmallChange = this.SyntaxEditor.ClassificationAppearanceMapResolved
					    .GetAppearance( Synetors.Documents.ClassificationType.Keyword )
					    .GetStringSize( "W", true ).Width;

				    hScroll.LargeChange = textArea.ActualWidth * 0.9;
				    hScroll.Minimum = 0;
				    hScroll.Maximum = GetMaxHorizontalScroll( view );
				    hScroll.ViewportSize = textArea.ActualWidth;
			    }
		    }

		    if ( vScroll != null )
		    {
			    // Infinite height likewise gives the vertical bar a zero range and viewport.
			    if ( this.SyntaxEditor.MeasuredWithInfiniteHeight )
			    {
				    vScroll.SmallChange = 0;
				    vScroll.LargeChange = 0;
				    vScroll.Minimum = 0;
				    vScroll.Maximum = 0;
				    vScroll.ViewportSize = 0; 
			    }
			    else
			    {
				    vScroll.SmallChange = 1;
				    vScroll.LargeChange = view.VisibleLines.ComputedMaxNumberOfVisibleLines;
				    vScroll.Minimum = 0;
				    // Values are line numbers, so the maximum is the last line index and the
				    // viewport is one page of lines, matching FirstVisibleLineNumber directly.
				    vScroll.Maximum = view.CurrentSnapshot.LineCount - 1;
				    vScroll.ViewportSize = view.VisibleLines.ComputedMaxNumberOfVisibleLines;
			    }
		    }
	    }

	    internal void UpdateScrollBarValuesFromFirstLineLocation()
	    {
		    // Ranges are refreshed first so the new values are not coerced against a stale minimum
		    // and maximum.
		    this.UpdateScrollBarRanges();

		    if ( this.HorizontalScrollBar != null )
			    this.HorizontalScrollBar.Value = this.DocumentView.HorizontalLineOffset;

		    if ( this.VerticalScrollBar != null )
			    this.VerticalScrollBar.Value = this.DocumentView.FirstVisibleLineNumber;
	    }

	    #endregion //Internal Methods

	    #region Private Methods

	    private void OnHorizontalScrollBarValueChanged( object sender, RoutedPropertyChangedEventArgs<double> e )
	    {
		    var view = this.DocumentView;
		    // The flag brackets the write so a first-line change raised by it does not feed back
		    // into the bars; negative values are clamped to 0.
		    _ignoreFirstLineLocationChange = true;
		    view.HorizontalLineOffset = Math.Max( 0, e.NewValue );
		    _ignoreFirstLineLocationChange = false;
	    }

	    private void OnVerticalScrollBarValueChanged( object sender, RoutedPropertyChangedEventArgs<double> e )
	    {
		    var view = this.DocumentView;
		    _ignoreFirstLineLocationChange = true;
		    view.FirstVisibleLineNumber = (int) Math.Max( 0, e.NewValue );
		    _ignoreFirstLineLocationChange = false;
	    }

	    #endregion //Private Methods 

	    #endregion //Methods
    }
}
