using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Synetors.Controls.Gauges.VisualData;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// A linear gauge drawn by a <see cref="XamLinearGauge"/> component.
	/// </summary>
	public class XamLinearGaugeView
	{
		/// <summary>
		/// Holds the type of the tip currently shown ("range" or "needle"); reset to null whenever
		/// the visible tip is closed.
		/// </summary>
		private string _tooltipType;
		
		private Point _tooltipPoint;
		
		/// <summary>
		/// The needle, scale, backing, overlay and underlay paths are created once here and live
		/// for the life of the view; callers get them through the Get*Path methods.
		/// </summary>
		private Path _needlePath = new Path();
		
		private Path _scalePath = new Path();
		private Path _backingPath = new Path();
		private Path _overlayPath = new Path();
		private Path _underlayPath = new Path();
		
		#region Constructors
		/// <summary>
		/// A two-way constructor.
		/// </summary>
		/// <param name="linearGauge">The gauge which is going to own this view.</param>
		public XamLinearGaugeView(XamLinearGauge linearGauge)
		{
			// The drawing canvas and titles panel are built before any template arrives, so label,
			// title and path creation works even before the root canvas is resolved.
			DrawingCanvas = new Canvas();
			TitlesPanel = new Grid();
			// Two auto-height rows for the title elements.
			TitlesPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			TitlesPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			
			PathCanvas = new Canvas();
			RangeCanvas = new Canvas();
			// Must run after RangeCanvas and PathCanvas exist, because it adds both to the drawing
			// canvas.
			PrepareLayout();

			// One popup is reused for every tip; its child is never hit-testable so the tip cannot
			// steal the mouse from the element under it.
			ToolTipPopup = new Popup();
            ToolTipPopup.DataContext = new LinearGraphTooltipDataContext();
            ToolTipPopup.Child = new ContentControl();
            ToolTipPopup.Child.IsHitTestVisible = false;

			// Set last; the gauge is not touched during construction.
			LinearGauge = linearGauge;

		}

		#endregion Constructors

	    #region Internal properties that are to be used by XamLinearGaugeManager
        internal UIElement LayoutRoot { get; set; }
        internal Canvas RootCanvas { get; set; }
        internal Grid TitlesPanel { get; set; }
        private Canvas RangeCanvas { get; set; }
        private Canvas PathCanvas { get; set; }
        internal Canvas DrawingCanvas { get; set; }
	    #endregion Internal properties that are to be used by XamLinearGaugeManager

		/// <summary>
		/// Gets a reference to the LinearGauge that owns this XamLinearGaugeView.
		/// </summary>
		protected XamLinearGauge LinearGauge { get; set; }


		#region View Interface

		/// <summary>
		/// Showing a label element on screen.
		/// </summary>
		/// <param name="tb">The label element to be used.</param>
		public void LabelActivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Visible;
		}
		/// <summary>
		/// Hide a label element from the screen.
		/// </summary>
		/// <param name="tb">The label element to be used.</param>
		public void LabelDeactivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Delete a label element from the gauge.
		/// </summary>
		/// <param name="tb">The label element to be used.</param>
		public void LabelDestroy(TextBlock tb)
		{
			PathCanvas.Children.Remove(tb);
		}
		/// <summary>
		/// Create a new label element for the gauge.
		/// </summary>
		/// <returns>A reference to new label element.</returns>
		public TextBlock LabelCreate()
		{
			TextBlock labelView = new TextBlock();
			PathCanvas.Children.Add(labelView);
			return labelView;
		}

		/// <summary>
		/// Showing a title element on screen.
		/// </summary>
		/// <param name="tb">The title element to be used.</param>
		public void TitleActivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Visible;
		}
		/// <summary>
		/// Hide a title element from the screen.
		/// </summary>
		/// <param name="tb">The title element to be used.</param>
		public void TitleDeactivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Delete a title element from the gauge.
		/// </summary>
		/// <param name="tb">The title element to be used.</param>
		public void TitleDestroy(TextBlock tb)
		{
			this.TitlesPanel.Children.Remove(tb);
		}
		/// <summary>
		/// Create a title element for the gauge.
		/// </summary>
		/// <returns>A reference to the new title elements.</returns>
		public TextBlock TitleCreate()
		{
			TextBlock titleView = new TextBlock();
			TitlesPanel.Children.Add(titleView);
			return titleView;
		}

		/// <summary>
		/// Showing a path element on screen.
		/// </summary>
		/// <param name="p">The path element to be used.</param>
		public void PathActivate(Path p)
		{
			p.Visibility = Visibility.Visible;
		}
		/// <summary>
		/// Hide a path element from the screen.
		/// </summary>
		/// <param name="p">The path element to be used.</param>
		public void PathDeactivate(Path p)
		{
			p.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Delete a path element from the gauge.
		/// </summary>
		/// <param name="p">The path element to be used.</param>
		public void PathDestroy(Path p)
		{
			PathCanvas.Children.Remove(p);
		}
		/// <summary>
		/// Create a path element for the gauge.
		/// </summary>
		/// <returns>A reference to the new path element.</returns>
		public Path PathCreate()
		{
			Path pathView = new Path();
			PathCanvas.Children.Add(pathView);
			return pathView;
		}

		/// <summary>
		/// Showing a range path element on screen.
		/// </summary>
		/// <param name="p">The range path element to be used.</param>
		public void RangePathActivate(Path p)
		{

			p.Visibility = Visibility.Visible;
		}
		/// <summary>
		/// Hide a range path element from the screen.
		/// </summary>
		/// <param name="p">The range path element to be used.</param>
		public void RangePathDeactivate(Path p)
		{
			p.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// Delete a range path element from the gauge.
		/// </summary>
		/// <param name="p">The range path element to be used.</param>
		public void RangePathDestroy(Path p)
		{
			RangeCanvas.Children.Remove(p);
		}
		/// <summary>
		/// Create a range path element for the gauge.
		/// </summary>
		/// <returns>A reference to the new range path element.</returns>
		public Path RangePathCreate()
		{
			Path rangePathView = new Path();
			RangeCanvas.Children.Add(rangePathView);
			return rangePathView;
		}

		#endregion View Interface

		/// <summary>
		/// Child order sets paint order: scale at the bottom, then ranges, underlay, labels and
		/// tickmarks, the needle, and the overlay on top. Reordering these lines changes what
		/// covers what.
		/// </summary>
		private void PrepareLayout()
		{
			DrawingCanvas.Children.Add(_scalePath);
			DrawingCanvas.Children.Add(RangeCanvas);
			DrawingCanvas.Children.Add(_underlayPath);
			DrawingCanvas.Children.Add(PathCanvas);
			DrawingCanvas.Children.Add(_needlePath);
			DrawingCanvas.Children.Add(_overlayPath);
			_needlePath.StrokeLineJoin = PenLineJoin.Round;
		}

        /// <summary>
        /// Detaches the elements added to the previous template's root canvas so they can be added
        /// to the new one; WPF rejects adding an element that still has a parent.
        /// </summary>
        private void ClearRootChildren()
        {
            LayoutRoot = null;
            if (RootCanvas != null)
            {
                RootCanvas.Children.Clear();
                RootCanvas = null;
            }           
        }

		/// <summary>
		/// Callback that gets called by the gauge when the user-defined visual template 
		/// is applied and visual elements are resolved.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OnTemplateProvided(Func<string, DependencyObject> getTemplateChild)
        {
            // Must run before adding the backing path, drawing canvas and titles panel below, or
            // they would still belong to the old root canvas.
            ClearRootChildren();
            RootCanvas = getTemplateChild("RootCanvas") as Canvas;
            LayoutRoot = getTemplateChild("Root") as UIElement;
            // A template without a "Root" part falls back to the root canvas as layout root.
            if (LayoutRoot == null)
            {
                LayoutRoot = RootCanvas;
            }
            // Without a "RootCanvas" part nothing is attached and Ready returns false.
            if (RootCanvas != null)
            {
                // The backing path is added first so it paints below the drawing canvas and
                // titles.
                RootCanvas.Children.Add(_backingPath);
                RootCanvas.Children.Add(DrawingCanvas);
                RootCanvas.Children.Add(TitlesPanel);
            }
        }



		private Popup ToolTipPopup { get; set; }
		
		protected LinearGraphTooltipDataContext ToolTipContext { get; set; }
		
		protected bool ToolTipVisible { get; set; }
		protected bool ToolTipShowPending { get; set; }
		
		private int _showTooltipTimeout;
		EventHandler _showTooltipCallback;
		EventHandler _hideTooltipCallback;
		DispatcherTimer _showTooltipTimer;
		DispatcherTimer _hideTooltipTimer;
		
		/// <summary>
		/// Shows a tip after a delay. Any pending or visible tip is cleared first, so only one show
		/// timer is ever running.
		/// </summary>
		internal void ShowTooltip(Point p, object data, int index, string type)
		{
			// The mouse arguments are passed as data; UpdateTooltip casts that value to
			// MouseEventArgs.
			object[] state = new object[] { p, data, index, type };
			ResetTooltip();

			// delay showing the tooltip

			_showTooltipTimer = new DispatcherTimer();
			_showTooltipCallback = (s, args) =>
			{
				_showTooltipTimer.Stop();

				this.UpdateTooltip(state);
			};
			_showTooltipTimer.Tick += _showTooltipCallback;
			// The delay is the full ShowToolTipTimeout after a hide, or half of it when this call
			// replaced a tip that was still visible.
			_showTooltipTimer.Interval = TimeSpan.FromMilliseconds(_showTooltipTimeout);
			_showTooltipTimer.Start();
			ToolTipShowPending = true;
		}
		/// <summary>
		/// Cancels a pending show, closes a visible tip, and restores the full show delay for the
		/// next hover.
		/// </summary>
		internal void HideTooltip()
		{
			if (ToolTipShowPending && _showTooltipTimer != null)
			{
				_showTooltipTimer.Stop();
				_showTooltipTimer.Tick -= _showTooltipCallback;
				_showTooltipCallback = null;
				_showTooltipTimer = null;
			}
			if (ToolTipVisible)
			{
				_hideTooltipTimer.Stop();
				_hideTooltipTimer.Tick -= _hideTooltipCallback;
				_hideTooltipCallback = null;
				_hideTooltipTimer = null;

				_tooltipType = null;
				_itemIndex = -1;
				
				ToolTipContext = null;
				ToolTipPopup.IsOpen = false;
				ToolTipVisible = false;
			}

			_showTooltipTimeout = LinearGauge.ShowToolTipTimeout;
		}
		/// <summary>
		/// Same as HideTooltip, except that when a tip was visible it halves the next show delay,
		/// so moving between items brings up the next tip faster. For example, a timeout of 400 ms
		/// gives a 200 ms delay for the next tip.
		/// </summary>
		private void ResetTooltip()
		{
			if (ToolTipShowPending && _showTooltipTimer != null)
			{
				_showTooltipTimer.Stop();
				_showTooltipTimer.Tick -= _showTooltipCallback;
				_showTooltipTimer = null;
			}
			if (ToolTipVisible)
			{
				_hideTooltipTimer.Stop();
				_hideTooltipTimer.Tick -= _hideTooltipCallback;
				_hideTooltipCallback = null;
				_hideTooltipTimer = null;
				
				_tooltipType = null;
				_itemIndex = -1;
				
				ToolTipContext = null;
				ToolTipPopup.IsOpen = false;
				ToolTipVisible = false;

				// reduce delay before showing the tooltip for a second time
				_showTooltipTimeout = LinearGauge.ShowToolTipTimeout / 2;
			}
		}
		
		/// <summary>
		/// Runs on the show timer tick. It opens or refreshes the popup, places it near the mouse,
		/// and starts a hide timer.
		/// </summary>
		private void UpdateTooltip(object state)
		{
			// update individual values
			object[] stateAsArray = (object[])state;
			_tooltipPoint = (Point)stateAsArray[0];
			object args = (stateAsArray[1]);
			int tooltipIndex = _tooltipIndex = (int)stateAsArray[2];
			string tooltipType = _tooltipType = (string)stateAsArray[3];
			bool tooltipChanged = false;

			if (tooltipType != _tooltipType || this._itemIndex != tooltipIndex)
			{
				this._tooltipType = tooltipType;
				this._itemIndex = tooltipIndex;
				tooltipChanged = true;
			}

			// Assumes the data from ShowTooltip is a MouseEventArgs; any other value makes this
			// cast throw.
			MouseEventArgs mouseArgs = (MouseEventArgs)args;
			UIElement positionTarget = mouseArgs.Source as UIElement;
			ToolTipPopup.PlacementTarget = mouseArgs.Source as UIElement;
			
            ToolTipPopup.Placement = PlacementMode.Custom;
            // The handler is assigned, not added, so it is set once however often this runs; it
            // always returns the same placement at the target's origin.
            ToolTipPopup.CustomPopupPlacementCallback = placePopup;
			
			// prepare popup
            ToolTipPopup.AllowsTransparency = true;

			bool openingTooltip = !ToolTipPopup.IsOpen;
			object tooltip = this.RetorneVooltip(tooltipType);

			ToolTipContext = this.RetorneVooltipContext(tooltipType, tooltipIndex);
            var contentControl = (ContentControl)ToolTipPopup.Child;
			// The content is built only when a tip object is configured for this type and the
			// context has an item.
			bool contentReady = tooltip != null && this.ToolTipContext.Item != null;

			if ((openingTooltip || tooltipChanged) && contentReady)
			{
				ToolTipPopup.DataContext = this.ToolTipContext;
				this.UpdateToolTipContent(contentControl, this.ToolTipContext, tooltipType);
				
				ToolTipPopup.UpdateLayout(); // this = mandatory so that Popup will have Width
				ToolTipPopup.IsOpen = true; // this = also required for Popup.Width to be properly set
				
				// ensure measure, to work around popup not computing size, but this measure needs to be triggered
				// as the popup computes its own size too late in some scenarios
				this.EnsureTooltipMeasured(contentControl);
			}
            
            var mousePosition = mouseArgs.GetPosition(positionTarget);
			// The popup sits 15 px right of and below the pointer, measured relative to the
			// element the event came from.
			double popupLeft = mousePosition.X + 15d, popupTop = mousePosition.Y + 15d;
            double xAdjustment = 0.0d, yAdjustment = 0.0d;
            
            try
            {
                var rootVisual = Window.GetWindow(mouseArgs.Source as DependencyObject) ?? Application.Current.MainWindow;
                var windowSize = rootVisual.RenderSize;

                // Near the top edge and with too little room to the right, the popup moves only 10
                // px below the pointer.
                if (mousePosition.Y < contentControl.DesiredSize.Height)
                {
                    if (mousePosition.X > windowSize.Width - contentControl.DesiredSize.Width)
                    {
                        popupTop = mousePosition.Y + 10d;
                    }
                }

                // Shifts left by however far the popup would overflow the window's right edge. For
                // example, with left 900, width 200 and window width 1000, the shift is 100 and
                // the left becomes 800.
                xAdjustment = Math.Max(0d, popupLeft + contentControl.DesiredSize.Width - windowSize.Width);
                yAdjustment = Math.Max(0d, popupTop);
            }
            catch
            {
                // If the window or its size cannot be resolved, the popup keeps the unadjusted
                // offset.
                xAdjustment = 0d;
                yAdjustment = popupTop;
            }

            ToolTipPopup.HorizontalOffset = popupLeft - xAdjustment;
            ToolTipPopup.VerticalOffset = yAdjustment;
            ToolTipVisible = true;

			// prepare for hide
			_hideTooltipCallback = (s, eventArgs) =>
			{
				_hideTooltipTimer.Stop();
				
				this.HideTooltip();
			};

			_hideTooltipTimer = new DispatcherTimer();
			// The tip closes on its own after ten times the show timeout. For example, a 400 ms
			// timeout gives 4 s.
			_hideTooltipTimer.Interval = TimeSpan.FromMilliseconds(10 * LinearGauge.ShowToolTipTimeout);
			_hideTooltipTimer.Tick += _hideTooltipCallback;
			_hideTooltipTimer.Start();
		}

        private CustomPopupPlacement[] placePopup(Size popupSize, Size targetSize, Point p)
        {
            return new CustomPopupPlacement[] { new CustomPopupPlacement(new Point(0, 0), PopupPrimaryAxis.Horizontal) };
        }

		private void EnsureTooltipMeasured(ContentControl toolTipControl)
		{
			var availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			toolTipControl.Measure(availableSize);
		}

		internal Point PointToClient(MouseEventArgs args)
		{
			return args.GetPosition(this.DrawingCanvas);
		}
		/// <summary>
		/// UIElement or DataTemplate tips are used as content, with templates loaded into new
		/// content. String tips are used as the format string of the matching formatter.
		/// </summary>
		private void UpdateToolTipContent(ContentControl toolTipControl, LinearGraphTooltipDataContext dc, string tooltipType)
		{
			// are we dealing with cached templates ?
			object tooltip = RetorneVooltip(tooltipType);
			if (tooltip is UIElement || tooltip is DataTemplate)
			{
				if (toolTipControl.Content != tooltip)
				{
					// need to load templates in order to show them
					var dataTemplate = tooltip as DataTemplate;
					if (dataTemplate != null)
					{
						tooltip = dataTemplate.LoadContent();
					}
					toolTipControl.Content = tooltip as UIElement;
				}
			}

			// we must have a formatter at this point
			if (tooltip is string)
			{
				var tooltipFormatter = this.RetorneVooltipFormatter(tooltipType);
				if (tooltipFormatter != null && dc.Item != null)
				{
					tooltipFormatter.FormatString = (string)tooltip;
					toolTipControl.Content = tooltipFormatter.Format(dc, null);
				}
			}
		}

        private object RetorneVooltip(string tooltipType)
		{
			switch (tooltipType)
			{
				case "range": return LinearGauge.RangeToolTip;
				case "needle": return LinearGauge.NeedleToolTip;
			}
			return null;
		}

        private StringFormatter RetorneVooltipFormatter(string tooltipType)
		{
			switch (tooltipType)
			{
				case "range": return LinearGauge.RangeToolTipFormatter;
				case "needle": return LinearGauge.NeedleToolTipFormatter;
			}
			return null;
		}

        /// <summary>
        /// An unknown type returns a context with no Item, so no content is built for it.
        /// </summary>
        private LinearGraphTooltipDataContext RetorneVooltipContext(string tooltipType, int index)
        {
            LinearGraphTooltipDataContext dc = new LinearGraphTooltipDataContext();
            switch (tooltipType)
            {
                case "range":
                    // The index must be valid in Ranges, otherwise the indexer throws.
                    var range = LinearGauge.Ranges[index];
                    dc.Item = range;
                    dc.ItemName = range.Caption;
                    dc.Label = range.Caption + ": " + range.StartValue + "-" + range.EndValue;
                    dc.Outline = range.Outline;
                    dc.Thickness = range.StrokeThickness;
                    // A range with no brush of its own takes its colour from RangeBrushes by
                    // index.
                    dc.Brush = range.Brush ?? LinearGauge.GetBrushByIndex(index, LinearGauge.RangeBrushes);
                    break;
                case "needle":
                    dc.Item = LinearGauge.Value;
                    dc.ItemName = LinearGauge.NeedleName;
                    dc.Label = LinearGauge.NeedleName == null
                        ? LinearGauge.Value.ToString()
                        : string.Format("{0}: {1}", LinearGauge.NeedleName, LinearGauge.Value);
                    dc.Brush = LinearGauge.NeedleBrush;
                    dc.Outline = LinearGauge.NeedleOutline;
                    dc.Thickness = LinearGauge.NeedleStrokeThickness;
                    break;
            }
            return dc;
        }

		/// <summary>
		/// Return a flag that tells if the gauge is ready to be used.
		/// </summary>
		/// <returns>A flag confirming if the gauge is ready.</returns>
		public bool Ready()
		{
			return this.RootCanvas != null;
		}
		/// <summary>
		/// Return a reference to the needle path element.
		/// </summary>
		/// <returns>A reference to the needle path element.</returns>
		public Path GetNeedlePath()
		{
			return this._needlePath;
		}
		/// <summary>
		/// Return a reference to the main scale path element.
		/// </summary>
		/// <returns>A reference to the main scale path element.</returns>
		public Path GetScalePath()
		{
			return this._scalePath;
		}
		/// <summary>
		/// Return the size of a text block element.
		/// </summary>
		/// <param name="tb">The text block element.</param>
		/// <param name="availableSize">The available size of space we need to position it.</param>
		/// <returns>Returns the size of the given text block element.</returns>
		public Size GetLabelSize(TextBlock tb, Size availableSize = new Size())
		{
			if (availableSize.Width == 0 && availableSize.Height == 0)
			{
                availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			}

            // this hack to calculate real size
            var tbCopy = new TextBlock() { Text = tb.Text, Style = tb.Style };
            if (tbCopy.Style == null)
            {
                tbCopy.FontFamily = LinearGauge.FontFamily;
                tbCopy.FontSize = LinearGauge.FontSize;
                tbCopy.FontStretch = LinearGauge.FontStretch;
                tbCopy.FontStyle = LinearGauge.FontStyle;
                tbCopy.FontWeight = LinearGauge.FontWeight;
            }

            var rootGrid = new Grid();
            rootGrid.Children.Add(tbCopy);

            rootGrid.Measure(availableSize);

            var size = rootGrid.DesiredSize;

			return size;
		}

        /// <summary>
		/// Callback that gets called when the gauge initializes itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnInit()
		{
            // Each type of tip gets its own formatter, since UpdateToolTipContent overwrites its
            // FormatString.
            this.LinearGauge.RangeToolTipFormatter = new StringFormatter();
            this.LinearGauge.NeedleToolTipFormatter = new StringFormatter();
			this._showTooltipTimeout = LinearGauge.ShowToolTipTimeout;
			this._showTooltipTimer = null;
			this._hideTooltipTimer = null;
		}
		/// <summary>
		/// Callback used to reset all elements to required locations.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ScheduleArrange()
		{
			if (DesignerProperties.GetIsInDesignMode(LinearGauge))
			{
				LinearGauge.InvalidateMeasure();
				return;
			}
			LinearGauge.InvalidateMeasure();
		}
		
		#region Positioning
		/// <summary>
		/// Adjusts the Left and Top Properties on a Canvas for a text block.
		/// </summary>
        /// <param name="tb">The text block to be positioned.</param>
        /// <param name="x">The X value of the location on the Canvas.</param>
		/// <param name="y">The Y value of the location on the Canvas.</param>
		internal void PositionLabel(TextBlock tb, double x, double y)
		{
            Canvas.SetLeft(tb, x);
            Canvas.SetTop(tb, y);
		}
		/// <summary>
		/// Adjusts the Left and Top Properties on a Canvas for the DrawingCanvas.
		/// </summary>
		/// <param name="x">The X value of the location on the Canvas.</param>
		/// <param name="y">The Y value of the location on the Canvas.</param>
		internal void PositionDrawingCanvas(double x, double y)
		{
            Canvas.SetLeft(DrawingCanvas, x);
            Canvas.SetTop(DrawingCanvas, y);
		}
		/// <summary>
		/// Adjusts the Left and Top Properties on a Canvas for the TitlesCanvas.
		/// </summary>
		/// <param name="x">The X value of the location on the Canvas.</param>
		/// <param name="y">The Y value of the location on the Canvas.</param>
		internal void PositionTitlesCanvas(double x, double y)
		{
            Canvas.SetLeft(TitlesPanel, x);
            Canvas.SetTop(TitlesPanel, y);
		}
		
		/// <summary>
		/// A callback which is invoked when arranging a gauge.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ArrangeComplete()
		{
		}
		
		#endregion Positioning

		#region Z Axis Ordering
		List<Path> _rangesInOrder;
		/// <summary>
		/// Called to ensure the zIndex ordering is applied to the Ranges.
		/// </summary>
		/// <param name="ranges">The Ranges in the order that we will create them.</param>
		public void SetRangeRenderOrder(List<Path> ranges)
		{
			this._rangesInOrder = ranges;
			for (int i = 0; i < ranges.Count; i++)
			{
                Panel.SetZIndex(ranges[i], i);
			}
		}
		/// <summary>
		/// Called to ensure the zIndex ordering is applied to the Needles.
		/// </summary>
		/// <param name="needles">The Needles in the order that we will create them.</param>
		public void SetNeedlesRenderOrder(List<Path> needles)
		{
			for (int i = 0; i < needles.Count; i++)
			{
                Panel.SetZIndex(needles[i], i);
			}
		}
		
		/// <summary>
		/// Called to get the Backing Path element.
		/// </summary>
		/// <returns>Reference to the Backing Path element.</returns>
		public Path GetBackingPath()
		{
			return this._backingPath;
		}
		/// <summary>
		/// Called to get the Underlay Path element.
		/// </summary>
		/// <returns>Reference to the Underlay Path element.</returns>
		public Path GetUnderlayPath()
		{
			return this._underlayPath;
		}
		/// <summary>
		/// Called to get the Overlay Path element.
		/// </summary>
		/// <returns>Reference to the Overlay Path element.</returns>
		public Path GetOverlayPath()
		{
			return this._overlayPath;
		}

		#endregion Rendering Order

		internal void SetTextBrush(TextBlock tb, Brush b)
		{
			if (b != null)
			{
				tb.Foreground = b;
			}
			else
			{
				tb.ClearValue(TextBlock.ForegroundProperty);
			}
		}
		
		/// <summary>
		/// Gets a set of visual items to be exported.
		/// </summary>
		/// <param name="linearGaugeVisualData">A visual data structure to be populated with view objects.</param>
        protected internal virtual void ExportViewShapes(LinearGaugeVisualData linearGaugeVisualData)
        {
            linearGaugeVisualData.ScalePath = new PathVisualData("Scale", _scalePath);
            linearGaugeVisualData.NeedlePath = new PathVisualData("Needle", _needlePath);
            linearGaugeVisualData.BackingPath = new PathVisualData("Backing", _backingPath);
            linearGaugeVisualData.OverlayPath = new PathVisualData("Overlay", _overlayPath);
            linearGaugeVisualData.UnderlayPath = new PathVisualData("Underlay", _underlayPath);

            foreach (var label in PathCanvas.Children.OfType<TextBlock>())
            {
                var labelFont = FontUtil.GetFontInfo(label, null);
                var labelData = new LinearGraphScaleLabelVisualData();
                labelData.LabelValue = label.Text;
                labelData.LabelPosition = new Point(Canvas.GetLeft(label), Canvas.GetTop(label));
                // Uses an unconstrained measure, not the label's laid-out size.
                labelData.LabelSize = GetLabelSize(label);
                labelData.Appearance = AppearanceHelper.FromTextElement(label, labelFont);
                linearGaugeVisualData.ScaleLabels.Add(labelData);
            }

            foreach (var tickmark in PathCanvas.Children.OfType<Path>())
            {
                var tickmarkData = new LinearGraphScaleTickmarkVisualData();
                tickmarkData.TickPath = new PathVisualData("tickmarks", tickmark);
                linearGaugeVisualData.ScaleTickmarks.Add(tickmarkData);
            }

            foreach (var rangePath in _rangesInOrder)
            {
                if (rangePath.Visibility == Visibility.Visible)
                {
                    var rangeData = new LinearGraphRangeVisualData();
                    var rangePD = new PathVisualData("range", rangePath);
                    rangeData.RangePath = rangePD;
                    linearGaugeVisualData.Ranges.Add(rangeData);
                }
            }
        }

        internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
        {
                
        }
        internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
                
        }
        internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
                
        }
        internal void OnNeedleBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
                
        }
        internal void OnNeedleOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
                
        }  

        private int _tooltipIndex = -1;
		private int _itemIndex = -1;
		/// <summary>
		/// Returns null when no tip is shown; otherwise it gives the last shown index, point and
		/// type.
		/// </summary>
		internal ToolTipInfo GetToolTipInfo()
        {
			if (ToolTipContext == null)
			{
				return null;
			}

			var result = new ToolTipInfo()
			{
				Index = this._tooltipIndex,
				Point = this._tooltipPoint,
				Type = this._tooltipType,
				DataContext = ToolTipContext
			};
			return result;
		}
	}
}
