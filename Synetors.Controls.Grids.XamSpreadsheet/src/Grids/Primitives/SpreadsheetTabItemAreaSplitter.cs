using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Splitter used by <see cref="SpreadsheetLayoutPanel"/> to resize which parts of it are displaying tabs and which is displaying scrollbars.
	/// </summary>
	public class SpreadsheetTabItemAreaSplitter : Control
	{
		#region Member Variables

		private CustomCursorHelper	_cursorHelper;
		private double				_availableWidth;
		private SpreadsheetLayoutPanel _panel;
		private bool _isDragging;
		private double _initialOffset;

		#endregion //Member Variables

		#region Constructor
		static SpreadsheetTabItemAreaSplitter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SpreadsheetTabItemAreaSplitter), new FrameworkPropertyMetadata(typeof(SpreadsheetTabItemAreaSplitter)));
			FocusVisualStyleProperty.OverrideMetadata(typeof(SpreadsheetTabItemAreaSplitter), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));
		}

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetTabItemAreaSplitter"/>
		/// </summary>
		public SpreadsheetTabItemAreaSplitter()
		{
			_cursorHelper = new CustomCursorHelper(this, true);

			SpreadsheetCursorManager.InitializeCursorHelper(SpreadsheetCursor.UnhideColumn, _cursorHelper);
		}
		#endregion //Constructor

		#region Base class overrides

		#region OnLostMouseCapture
		/// <summary>
		/// Invoked when an unhandled Mouse.LostMouseCapture attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			_isDragging = false;
			base.OnLostMouseCapture(e);
		}
		#endregion //OnLostMouseCapture

		#region OnMouseDown
		/// <summary>
		/// Invoked when the mouse button is pressed. 
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// A press during a drag ends the drag by releasing capture, which clears the drag flag
			// in OnLostMouseCapture.
			if (_isDragging)
				this.ReleaseMouseCapture();
			else
			{
				XamSpreadsheet xamSpreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this, null, null);

				if (xamSpreadsheet != null)
				{
					// Resizing only starts with the left button and only while the spreadsheet is
					// not in edit mode.
					if (!xamSpreadsheet.IsInEditModeResolved && MouseButton.Left == e.ChangedButton)
					{
						_panel = PresentationUtilities.GetVisualAncestor<SpreadsheetLayoutPanel>(this, null, null);

						if (_panel != null)
						{
							// The press offset inside the splitter is subtracted during moves, so
							// the splitter edge does not jump to the cursor.
							_initialOffset = e.GetPosition(this).X;
							double heightForColumnHeaders;
							_panel.CalculateTabAreaWidth(out heightForColumnHeaders, out _availableWidth);
							
							// Focus inside some other element is sent back to the spreadsheet so
							// that the other element does not keep it during the drag.
							DependencyObject focusedElement = PresentationUtilities.GetElementWithKeyboardFocus();

							// If an element with focus is not a child of this and also not this then
							// restore focus to its owner.
							//
							if (focusedElement != null && 
								focusedElement != xamSpreadsheet && 
								!PresentationUtilities.IsAncestorOf(this, focusedElement))
							{
								XamSpreadsheet.FocusSpreadsheet(xamSpreadsheet);
							}

							// Dragging starts only when capture is actually held.
							if (this.CaptureMouse() && this.IsMouseCaptured)
								_isDragging = true;
						}
					}
				}
			}

			base.OnMouseDown(e);
		}
        #endregion //OnMouseDown

        #region OnMouseMove
        /// <summary>
        /// Invoked when an unhandled System.Windows.Input.Mouse.MouseMove attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnMouseMove(MouseEventArgs e)
		{
			if (_isDragging)
			{
				Point pt = e.GetPosition(_panel);

				// The tab width is clamped to the range 0 through the available width, then stored
				// in thousandths of it. With 400 available and 150 wide, the stored value is 375.
				double widthForTabs = Math.Max(Math.Min(pt.X - _initialOffset, _availableWidth), 0);

				// A zero available width gives NaN or infinity here, which the clamp does not fix.
				int newWidth = (int)Math.Max(Math.Min(Synetors.Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(widthForTabs / _availableWidth * 1000), 1000), 0);

                if (_panel.TabManager != null && _panel.TabManager.Workbook != null)
				    _panel.TabManager.Workbook.WindowOptions.TabBarWidth = newWidth;
			}
			
			base.OnMouseMove(e);
		}
        #endregion //OnMouseMove

        #region OnMouseUp
        /// <summary>
        /// Invoked when an unhandled System.Windows.Input.Mouse.MouseUp routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (_isDragging)
				this.ReleaseMouseCapture();

			base.OnMouseUp(e);
		}
        #endregion //OnMouseUp

        #endregion //Base class overrides
    }
}
