/*
 * Keeps a document view's scroll position and two scroll bars in step, and offers line and page
 * scrolling. Assigning a scroll bar subscribes to its ValueChanged event. A user-driven change is
 * written into the view's FirstVisibleLineNumber or HorizontalLineOffset while
 * _ignoreFirstLineLocationChange is set, so OnFirstVisibleLineChanged does not push values back
 * during that update. In the other direction, UpdateScrollBarValuesFromFirstLineLocation
 * recomputes the ranges and then copies the view's position into the bars. Vertical values are
 * counted in lines and horizontal values in pixels.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Editors.Primitives;
using DocumentEditor = Synetors.Documents.Editor;

namespace Synetors.Controls.Editors
{
    #region ScrollManager

    /// <summary>
    /// Exposes methods and properties that control scrolling behavior
    /// </summary>
    public class ScrollManager
    {
        #region Member Variables

        private System.Windows.Controls.Primitives.ScrollBar _verticalScrollBar;
        private System.Windows.Controls.Primitives.ScrollBar _horizontalScrollBar;

        /// <summary>
        /// True only while a scroll bar handler is writing into the document view;
        /// OnFirstVisibleLineChanged does nothing during that window.
        /// </summary>
        private bool _ignoreFirstLineLocationChange;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Both the view and its SyntaxEditor are checked for null before being stored, and
        /// SyntaxEditor is cached from the view.
        /// </summary>
        internal ScrollManager(DocumentViewBase documentView)
        {
            Synetors.CoreUtilities.ValidateNotNull(documentView, "documentView");
            Synetors.CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");
            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;
        }

        #endregion Constructor

        #region Properties

        #region DocumentView

        internal DocumentViewBase DocumentView
        {
            get;
            private set;
        }

        #endregion DocumentView

        #region HorizontalScrollBar

        internal System.Windows.Controls.Primitives.ScrollBar HorizontalScrollBar
        {
            get { return _horizontalScrollBar; }
            set 
            { 
                // The previous bar is unsubscribed first, so a replaced bar no longer moves the
                // view.
                if (_horizontalScrollBar != null)
                    _horizontalScrollBar.ValueChanged -= OnHorizontalScrollBarValueChanged;

                _horizontalScrollBar = value;
                _horizontalScrollBar.ValueChanged += OnHorizontalScrollBarValueChanged;
            }
        }

        #endregion HorizontalScrollBar

        #region SyntaxEditor

        internal XamSyntaxEditor SyntaxEditor
        {
            get;
            private set;
        }

        #endregion SyntaxEditor

        #region VerticalScrollBar

        internal System.Windows.Controls.Primitives.ScrollBar VerticalScrollBar
        {
            get { return _verticalScrollBar; }
            set
            {
                if (_verticalScrollBar != null)
                    _verticalScrollBar.ValueChanged -= OnVerticalScrollBarValueChanged;

                _verticalScrollBar = value;
                _verticalScrollBar.ValueChanged += OnVerticalScrollBarValueChanged;
            }
        }

        #endregion VerticalScrollBar

        #endregion Properties

        #region Methods

        #region Public Methods

        #region ScrollLineUp

        /// <summary>
        /// Scrolls the content one line up.
        /// </summary>
        public void ScrollLineUp()
        {
            this.ScrollLinesUp(1);
        }

        #endregion ScrollLineUp

        #region ScrollLinesUp

        /// <summary>
        /// Scrolls the content one or more lines up.
        /// </summary>
        public void ScrollLinesUp(int numberOfLinesToScroll)
        {
            DocumentViewBase documentView = this.DocumentView;

            // There is nothing to scroll when the whole document fits.
            if (documentView.AreAllLinesInView)
                return;

            documentView.FirstVisibleLineNumber = Math.Max(0,
                                                           documentView.FirstVisibleLineNumber - numberOfLinesToScroll);
        }
        
        #endregion ScrollLinesUp

        #region ScrollLineDown

        /// <summary>
        /// Scrolls the content one line down.
        /// </summary>
        public void ScrollLineDown()
        {
            this.ScrollLinesDown(1);
        }

        #endregion ScrollLineDown

        #region ScrollLinesDown

        /// <summary>
        /// Scrolls the content one or more lines down.
        /// </summary>
        /// <param name="numberOfLinesToScroll">The number of lines to scroll.</param>
        public void ScrollLinesDown(int numberOfLinesToScroll)
        {
            DocumentViewBase documentView = this.DocumentView;

            documentView.FirstVisibleLineNumber = Math.Min(
                documentView.CurrentSnapshot.LineCount - 1, 
                documentView.FirstVisibleLineNumber + numberOfLinesToScroll);
        }

        #endregion ScrollLinesDown

        #region ScrollPageUp

        /// <summary>
        /// Scrolls the content one view up.
        /// </summary>
        public void ScrollPageUp()
        {
            DocumentViewBase documentView = this.DocumentView;

            if (documentView.IsFirstLineInView)
                return;

            documentView.FirstVisibleLineNumber = Math.Max(
                                                     0,
                                                     documentView.FirstVisibleLineNumber -
                                                     documentView.VisibleLines.ComputedMaxNumberOfVisibleLines);
        }

        #endregion ScrollPageUp

        #region ScrollPageDown

        /// <summary>
        /// Scrolls the content one view down.
        /// </summary>
        public void ScrollPageDown()
        {
            DocumentViewBase documentView = this.DocumentView;

            // Stops once the last line is visible; otherwise the view moves by one page, clamped
            // to LineCount - 1.
            if (documentView.IsLastLineInView)
                return;

            documentView.FirstVisibleLineNumber = Math.Min(
                                                     documentView.CurrentSnapshot.LineCount - 1,
                                                     documentView.FirstVisibleLineNumber +
                                                     documentView.VisibleLines.ComputedMaxNumberOfVisibleLines);
        }

        #endregion ScrollPageDown

        #endregion Public Methods

        #region Internal Methods

        #region GetMaxHorizontalScroll

        /// <summary>
        /// Example: a 600 pixel text area gives maxVisibleToScroll 396, so a 1000 pixel longest
        /// line allows 604 pixels of scrolling, while any longest line of 396 or less allows none.
        /// Only the lines in VisibleLines are considered, so the range can change as the view
        /// scrolls vertically.
        /// </summary>
        internal static double GetMaxHorizontalScroll(DocumentViewBase documentView)
        {
            double maxVisibleToScroll = documentView.Presenter.TextArea.ActualWidth * 0.66;

            double widthOfLongestLine = documentView.VisibleLines.WidthOfLongestLine;
            if (widthOfLongestLine <= maxVisibleToScroll)
                return 0;

            return Math.Max(0, widthOfLongestLine - maxVisibleToScroll);

        }
        #endregion GetMaxHorizontalScroll

        #region OnFirstVisibleLineChanged

        /// <summary>
        /// Refreshes both bars from the view unless the change came from a bar's own ValueChanged
        /// handler.
        /// </summary>
        internal void OnFirstVisibleLineChanged()
        {
            if (!_ignoreFirstLineLocationChange)
            {
                this.UpdateScrollBarValuesFromFirstLineLocation();
            }
        }

        #endregion OnFirstVisibleLineChanged

        #region ScrollLeft

        internal void ScrollLeft(double pixelsToScroll)
        {
            // Clamped at 0, as ScrollRight is clamped at Maximum. Setting Value raises
            // ValueChanged, which moves the view.
            this.HorizontalScrollBar.Value = Math.Max(0, this.HorizontalScrollBar.Value - pixelsToScroll);
        }

        #endregion ScrollLeft

        #region ScrollRight

        internal void ScrollRight(double pixelsToScroll)
        {
            double newValue = this.HorizontalScrollBar.Value + pixelsToScroll;
            this.HorizontalScrollBar.Value = Math.Min(
                newValue,
                this.HorizontalScrollBar.Maximum);
        }

        #endregion ScrollRight

        #region UpdateScrollBarRanges

        /// <summary>
        /// Sets Minimum, Maximum, SmallChange, LargeChange and ViewportSize on whichever bars are
        /// assigned. When the editor was measured with infinite width or height, the bar for that
        /// direction gets a 0..0 range with zero steps.
        /// </summary>
        internal void UpdateScrollBarRanges()
        {
            DocumentViewBase documentView = this.DocumentView;

            EditorDocumentViewTextArea textArea = documentView.Presenter.TextArea;

            ScrollBar horizontalScrollBar = this.HorizontalScrollBar;
            ScrollBar verticalScrollBar = this.VerticalScrollBar;

            XamSyntaxEditor editor = this.SyntaxEditor;
            if (editor == null)
                return;

            if (horizontalScrollBar != null)
            {
                if (this.SyntaxEditor.MeasuredWithInfiniteWidth)
                {
                    horizontalScrollBar.SmallChange = 0;
                    horizontalScrollBar.LargeChange = 0;

                    horizontalScrollBar.Minimum = 0;
                    horizontalScrollBar.Maximum = 0;
                    horizontalScrollBar.ViewportSize = textArea.ActualWidth;
                }
                else
                {
                    // One horizontal step is the width of W in the keyword appearance.
                    horizontalScrollBar.SmallChange = this.SyntaxEditor
                        .ClassificationAppearanceMapResolved
                        .GetAppearance(Documents.ClassificationType.Keyword)
                        .GetStringSize("W", true)
                        .Width;

                    // A page step is 90% of the visible text width.
                    horizontalScrollBar.LargeChange = textArea.ActualWidth * .90;

                    horizontalScrollBar.Minimum = 0;
                    horizontalScrollBar.Maximum = GetMaxHorizontalScroll(documentView);
                    horizontalScrollBar.ViewportSize = textArea.ActualWidth;
                }
            }

            if (this.VerticalScrollBar != null)
            {
                if (this.SyntaxEditor.MeasuredWithInfiniteHeight)
                {
                    verticalScrollBar.SmallChange = 0;
                    verticalScrollBar.LargeChange = 0;

                    verticalScrollBar.Minimum = 0;
                    verticalScrollBar.Maximum = 0;
                    verticalScrollBar.ViewportSize = 0;
                }
                else
                {

                    verticalScrollBar.SmallChange = 1;
                    verticalScrollBar.LargeChange = documentView.VisibleLines.ComputedMaxNumberOfVisibleLines;

                    verticalScrollBar.Minimum = 0;
                    // Maximum is the last line index, which matches the clamps used by
                    // ScrollLinesDown and ScrollPageDown.
                    verticalScrollBar.Maximum = documentView.CurrentSnapshot.LineCount - 1;
                    verticalScrollBar.ViewportSize = documentView.VisibleLines.ComputedMaxNumberOfVisibleLines;
                }
            }
        }

        #endregion UpdateScrollBarRanges

        #region UpdateScrollBarValuesFromFirstLineLocation

        internal void UpdateScrollBarValuesFromFirstLineLocation()
        {
            // Ranges are updated first because the scroll bar coerces Value into Minimum..Maximum,
            // so a stale Maximum would cut the new position short. Setting Value raises
            // ValueChanged, and the handlers then write the same value back to the view.
            this.UpdateScrollBarRanges();
            if (this.HorizontalScrollBar != null)
            {
                this.HorizontalScrollBar.Value = this.DocumentView.HorizontalLineOffset;
            }
            if (this.VerticalScrollBar != null)
            {
                this.VerticalScrollBar.Value = this.DocumentView.FirstVisibleLineNumber;
            }
        }

        #endregion UpdateScrollBarValuesFromFirstLineLocation

        #endregion Internal Methods

        #region Private Methods

        #region OnHorizontalScrollBarValueChanged

        private void OnHorizontalScrollBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            DocumentViewBase documentView = this.DocumentView;

            _ignoreFirstLineLocationChange = true;
            // Negative values are raised to 0 before they reach the view.
            documentView.HorizontalLineOffset = Math.Max(0, e.NewValue);
            _ignoreFirstLineLocationChange = false;
        }

        #endregion OnHorizontalScrollBarValueChanged

        #region OnVerticalScrollBarValueChanged

        private void OnVerticalScrollBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            DocumentViewBase documentView = this.DocumentView;
            
            _ignoreFirstLineLocationChange = true;
            documentView.FirstVisibleLineNumber = (int)Math.Max(0, e.NewValue);
            _ignoreFirstLineLocationChange = false;
        }

        #endregion OnVerticalScrollBarValueChanged

        #endregion Private Methods

        #endregion Methods
    }

	#endregion // ScrollManager
}
