using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;

namespace Synetors.Controls.Editors
{
	#region ScrollManager

	/// <summary>
	/// A helper class to the RichDocumentView which is responsible for all aspects of keeping the scrollbars in sync with the RichDocumentView.
	/// </summary>
	public class ScrollManager
	{
		#region Private Members
		private ScrollBar										_verticalScrollBar;
		private ScrollBar										_horizontalScrollBar;
		private bool											_ignoreOffsetChange;
		private bool											_verticalScrollbarValueChangedInternally;
		#endregion

        #region Constructor

        internal ScrollManager(RichDocumentView documentView)
        {
            // Both the view and its editor must be non-null; the editor is cached once and never
            // refreshed.
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.RichTextEditor, "documentView.RichTextEditor");
            DocumentView = documentView;
            RichTextEditor = documentView.RichTextEditor;
        }

        #endregion Constructor

        #region Internal Properties

        /// <summary>
        /// Returns an instance of the RichDocumentView that is using the ScrollManager as a helper.  This can be used to get information about the 
        /// RichDocumentView that is necessary to calculate things like min, max, and large/small changes for the ScrollBar objects.
        /// </summary>
        internal RichDocumentView DocumentView { get; private set; }

        /// <summary>
        /// Gets/Sets the ScrollBar instance that is to be used as the horizontal ScrollBar.  
        /// </summary>
        internal ScrollBar HorizontalScrollBar
		{
			get
			{
				return _horizontalScrollBar;
			}
			set
			{
				if (_horizontalScrollBar != null)
					_horizontalScrollBar.ValueChanged -= OnHorizontalScrollBarValueChanged;

				_horizontalScrollBar = value;
				// Setting null is not supported, because the new value is dereferenced right away.
				// Unhooking the old bar first stops a replaced bar from still driving the view.
				_horizontalScrollBar.ValueChanged += OnHorizontalScrollBarValueChanged;
			}
		}

        /// <summary>
        /// Returns an instance of the XamRichTextEditor object that is using the ScrollManager.  This can be used to get information about the 
        /// XamRichTextEditor that is necessary to calculate things like min, max, and large/small changes for the ScrollBar objects.
        /// </summary>
        internal XamRichTextEditor RichTextEditor { get; private set; }

        /// <summary>
        /// Gets/Sets the ScrollBar instance that is to be used as the vertical ScrollBar.  
        /// </summary>
        internal ScrollBar VerticalScrollBar
		{
			get
			{
				return _verticalScrollBar;
			}
			set
			{
				if (_verticalScrollBar != null)
					_verticalScrollBar.ValueChanged -= OnVerticalScrollBarValueChanged;

				_verticalScrollBar = value;
				// Setting null is not supported, because the new value is dereferenced right away.
				// Unhooking the old bar first keeps only one bar feeding VerticalViewOffset.
				_verticalScrollBar.ValueChanged += OnVerticalScrollBarValueChanged;
			}
		}

        #endregion Internal Properties

        #region Internal Methods

        /// <summary>
        /// Returns a boolean indicating if the horizontal ScrollBar is needed.
        /// </summary>
        /// <param name="isVerticalScrollBarVisible">
        /// Indicates if the vertical scroll bar is or is going to be visible when this method is being called.  
        /// </param>
        internal bool GetIsHorizontalScrollBarNeeded(bool isVerticalScrollBarVisible)
        {
            // When it's null, always return false
            if (_horizontalScrollBar == null)
                return false;

            // A maximum of zero or less means the content fits within the usable width, so no
            // horizontal scrolling is needed.
            return this.ComputeHorizontalScrollBarMaximum(isVerticalScrollBarVisible) > 0;
        }

        /// <summary>
        /// Returns a boolean indicating if the vertical ScrollBar is needed.
        /// </summary>
        /// <param name="isHorizontalScrollBarVisible">
        /// Indicates if the horizontal scroll bar is or is going to be visible when this method is being called.  
        /// </param>
        internal bool GetIsVerticalScrollBarNeeded(bool isHorizontalScrollBarVisible)
        {
            // When it's null, always return false
            if (_verticalScrollBar == null)
                return false;

            return this.ComputeVerticalScrollBarMaximum(isHorizontalScrollBarVisible) > 0;
        }

        /// <summary>
        /// Called when the offset of the RichDocumentView changes so that the ScrollBars can be update to reflect the position of the RichDocumentView.
        /// </summary>
        /// <remarks>
        /// This is called internally from the RichDocumentView object so no direct calls are needed.  
        /// It will only occur when the HorizontalViewOffset/VerticalViewOffset changes
        /// </remarks>
        internal void OnOffsetChanged()
		{
			// The flag is set while a scroll bar handler is itself moving the offset, which stops
			// the change from looping back into the scroll bars.
			if (false == _ignoreOffsetChange)
				this.UpdateScrollBarValues();
		}

        /// <summary>
        /// Scrolls the document down by the number of pixels passed in.
        /// </summary>
        /// <param name="numberOfPixelsToScroll">The number of pixels to scroll down</param>
        internal void ScrollDown(int numberOfPixelsToScroll)
		{
			RichDocumentView documentView = this.DocumentView;
			double newValue = documentView.VerticalViewOffset + numberOfPixelsToScroll;
			// Clamping is done against the vertical bar's Maximum, so this requires a vertical bar
			// to have been assigned. Only the upper bound is enforced here; ScrollUp enforces the
			// lower one.
			documentView.VerticalViewOffset = Math.Min(this.VerticalScrollBar.Maximum, newValue);
		}

        /// <summary>
        /// Scrolls the document one to the left by the number of pixels passed in.
        /// </summary>
        /// <param name="pixelsToScroll">The number of pixels to scroll to the left</param>
        internal void ScrollLeft(double pixelsToScroll)
		{
			this.HorizontalScrollBar.Value = Math.Max(0, this.HorizontalScrollBar.Value - pixelsToScroll);
		}

        /// <summary>
        /// Scrolls the RichDocumentView down one page so that the first page is now the last page in view.
        /// </summary>
        internal void ScrollPageDown()
		{			
			RichDocumentView richDocumentView = this.DocumentView;

			// This returns early at the end of the document, so a page step never moves the view
			// past the last line.
			if (richDocumentView.IsLastDocumentLineInView)
				return;

			// One page step is LargeChange, which UpdateScrollBarRanges sets to the text area's
			// full height.
			richDocumentView.VerticalViewOffset += this.VerticalScrollBar.LargeChange;
		}

        /// <summary>
        /// Scrolls the RichDocumentView up one page so that the last page is now the first page in view.
        /// </summary>
        internal void ScrollPageUp()
		{
			RichDocumentView richDocumentView = this.DocumentView;

			if (richDocumentView.IsFirstDocumentLineInView)
				return;

			richDocumentView.VerticalViewOffset -= this.VerticalScrollBar.LargeChange;
		}

        /// <summary>
        /// Scrolls the document one to the right by the number of pixels passed in.
        /// </summary>
        /// <param name="pixelsToScroll">The number of pixels to scroll to the right</param>
        internal void ScrollRight(double pixelsToScroll)
		{
			double value = this.HorizontalScrollBar.Value + pixelsToScroll;

			this.HorizontalScrollBar.Value = Math.Min(value, this.HorizontalScrollBar.Maximum);
		}

        /// <summary>
        /// Scrolls the document up by the number of pixels passed in.
        /// </summary>
        /// <param name="numberOfPixelsToScroll">The number of pixels to scroll up</param>
        internal void ScrollUp(int numberOfPixelsToScroll)
		{
			RichDocumentView documentView = this.DocumentView;
			double newValue = documentView.VerticalViewOffset - numberOfPixelsToScroll;
			documentView.VerticalViewOffset = Math.Max(0, newValue);
		}

        /// <summary>
        /// Causes the Maximum and Large/Small change values of the HorizontalScrollBar and VerticalScrollBar to be recalculated and set.
        /// </summary>
        internal void UpdateScrollBarRanges()
		{
			RichDocumentViewTextArea textArea = this.DocumentView.Presenter.TextArea;

			if (null == textArea)
                return;

			ScrollBar hScrollBar = this.HorizontalScrollBar;
			ScrollBar vScrollBar = this.VerticalScrollBar;

            if (this.RichTextEditor == null)
                return;

			if (hScrollBar != null)
			{
				hScrollBar.SmallChange = 14;
				// The horizontal page step is 90% of the visible width, so some of the previous
				// view stays in sight; for example, a width of 600 gives a step of 540.
				hScrollBar.LargeChange = textArea.ActualWidth * 0.9;
				hScrollBar.Minimum = 0;
				hScrollBar.Maximum = this.ComputeHorizontalScrollBarMaximum();
				hScrollBar.ViewportSize = textArea.ActualWidth;
			}

			// This checks the property rather than the local variable, but both read the same
			// field.
			if (this.VerticalScrollBar != null)
			{
				vScrollBar.SmallChange = 16;
				vScrollBar.LargeChange = textArea.ActualHeight;
				vScrollBar.Minimum = 0;
				vScrollBar.Maximum = this.ComputeVerticalScrollBarMaximum();
				vScrollBar.ViewportSize = textArea.ActualHeight;
			}			
		}

        /// <summary>
        /// Causes the Maximuma nd Large/Small change value of the scroll bars to be recalculated and updates the scroll bar values to 
        /// match the offset values of the DocumentView.
        /// </summary>
        internal void UpdateScrollBarValues()
		{
			this.UpdateScrollBarRanges();

			RichDocumentView documentView = this.DocumentView;

			// The ranges are updated first so that Value is coerced against the current Maximum
			// and not a stale one.
			if (this.HorizontalScrollBar != null)
			 this.HorizontalScrollBar.Value = documentView.HorizontalViewOffset;

			if (this.VerticalScrollBar != null)
			{
				// Set the _verticalScrollbarValueChangedInternally flag before changing the value
				// so that the change isn't treated as one made by the user.
				//
				this._verticalScrollbarValueChangedInternally = true;
				// Setting Value raises ValueChanged synchronously, so the flag is cleared only
				// after the handler has already run.
				this.VerticalScrollBar.Value = documentView.VerticalViewOffset;
				this._verticalScrollbarValueChangedInternally = false;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Calculates the current max of the HorizontalScrollBar based upon the Maximum 
		/// extent for the horizontal access and the visible viewport area size.
		/// </summary>
        /// <param name="isVerticalScrollBarVisible">Indicates if the vertical scroll bar is or is going to be visible, or null if unknown.</param>
		private double ComputeHorizontalScrollBarMaximum(bool? isVerticalScrollBarVisible = null)
		{
			RichDocumentView rtDocumentView = this.DocumentView;

			double textAreaWidth = 0;

			RichDocumentViewTextArea textArea = rtDocumentView.Presenter.TextArea;
			if (null != textArea)
				textAreaWidth = textArea.ActualWidth;

			double verticalScrollBarWidth = 0;
			if (isVerticalScrollBarVisible.HasValue)
			{
				// A bar that is about to appear but is still collapsed has no ActualWidth yet, so
				// only an explicitly set Width can be counted; a NaN (auto) width is counted as
				// zero.
				if (isVerticalScrollBarVisible.Value)
				{
					// If the scrollbar that shows in the designer is collapsed, meaning that it's not being shown, see if it has a width set.
					if (_verticalScrollBar.Visibility == System.Windows.Visibility.Collapsed && !double.IsNaN(_verticalScrollBar.Width))
						verticalScrollBarWidth = _verticalScrollBar.Width;
				}
				else
				{
					// The bar is about to be hidden, so the width it currently takes (or its
					// reserved area's width) is handed back to the text area by making the
					// adjustment negative.
					if (_verticalScrollBar.Visibility != System.Windows.Visibility.Collapsed)
						verticalScrollBarWidth = -1 * _verticalScrollBar.ActualWidth;
					else if (null != rtDocumentView.Presenter.VerticalScrollBarArea && rtDocumentView.Presenter.VerticalScrollBarArea.ActualWidth > 0)
						verticalScrollBarWidth = -1 * rtDocumentView.Presenter.VerticalScrollBarArea.ActualWidth;
				}
			}

			// The result is extent minus usable width plus the caret width, so the caret can be
			// scrolled fully into view at the far right. A positive verticalScrollBarWidth shrinks
			// the usable width and a negative one widens it; for example, extent 1000, text area
			// 600, a 17 wide bar about to appear and a caret of 1 give 1000 - 583 + 1 = 418.
			return rtDocumentView.MaximumHorizontalScrollExtent - (textAreaWidth - verticalScrollBarWidth) + rtDocumentView.Caret.Width;
		}

		/// <summary>
		/// Calculates the vertical scroll bar's maximum value.
		/// </summary>
		/// <returns></returns>
        /// <param name="isHorizontalScrollBarVisible">Indicates if the horizontal scroll bar is or is going to be visible, or null if unknown.</param>
		private double ComputeVerticalScrollBarMaximum(bool? isHorizontalScrollBarVisible = null)
		{
			RichDocumentView rtDocumentView = this.DocumentView;

			double textAreaHeight = 0;

			RichDocumentViewTextArea textArea = rtDocumentView.Presenter.TextArea;
			if (null != textArea)
				textAreaHeight = textArea.ActualHeight;

			double horizontalScrollBarHeight = 0;

			if (isHorizontalScrollBarVisible.HasValue)
			{
				// Only an explicit Height can be counted for a collapsed bar about to appear,
				// since its ActualHeight is not yet known.
				if (isHorizontalScrollBarVisible.Value)
				{
					// If the Horizontal scrollbar that shows in the designer is collapsed, meaning that it's not being shown, see if it has a height set.
					if (_horizontalScrollBar.Visibility == System.Windows.Visibility.Collapsed && !double.IsNaN(_horizontalScrollBar.Height))
						horizontalScrollBarHeight = _horizontalScrollBar.Height;
				}
				else
				{
					// The bar is about to be hidden, so its current height (or its reserved area's
					// height) goes back to the text area as a negative adjustment.
					if (_horizontalScrollBar.Visibility != System.Windows.Visibility.Collapsed)
						horizontalScrollBarHeight = -1 * _horizontalScrollBar.ActualHeight;
					else if (null != rtDocumentView.Presenter.HorizontalScrollBarArea && rtDocumentView.Presenter.HorizontalScrollBarArea.ActualHeight > 0)
						horizontalScrollBarHeight = -1 * rtDocumentView.Presenter.HorizontalScrollBarArea.ActualHeight;
				}
			}

			// Same rule as the horizontal maximum but without a caret term; for example, extent
			// 2000, text area 500 and a 17 high bar being hidden give 2000 - (500 + 17) = 1483. A
			// result of zero or less means no vertical scrolling is needed.
			return rtDocumentView.MaximumVerticalScrollExtent - (textAreaHeight - horizontalScrollBarHeight);
		}

		/// <summary>
		/// Processes the ValueChanged event associated with the HorizontalScrollBar.
		/// </summary>
		private void OnHorizontalScrollBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			RichDocumentView rtDocView = this.DocumentView;

			// Turn on the ignore flag while changing the HorizontalViewOffset so that
			// the resulting offset change isn't pushed back to the scroll bars.
			//
			this._ignoreOffsetChange = true;
			rtDocView.HorizontalViewOffset = Math.Max(0, e.NewValue);
			this._ignoreOffsetChange = false;
		}

		/// <summary>
		/// Processes the ValueChanged event associated with the VerticalScrollBar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnVerticalScrollBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			RichDocumentView rtDocumentView = this.DocumentView;

			// Only changes that come from the scroll bar itself, such as dragging or clicking, are
			// reported to the view as user scrolling; values set from UpdateScrollBarValues are
			// not.
			if (!this._verticalScrollbarValueChangedInternally)
                rtDocumentView.OnVerticalViewOffsetChangedByUser();

			// Turn on the ignore flag while changing the VerticalViewOffset so that
			// the resulting offset change isn't pushed back to the scroll bars.
			//
			this._ignoreOffsetChange = true;
			// A negative scroll bar value is clamped to 0 so the view offset never becomes
			// negative.
			rtDocumentView.VerticalViewOffset = Math.Max(0, e.NewValue);					
			this._ignoreOffsetChange = false;
		}

		#endregion // Private Methods
	}
	#endregion // ScrollManager

}
