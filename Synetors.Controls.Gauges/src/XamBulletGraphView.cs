/*
 * Builds and manages the WPF visuals of a bullet graph: it creates the canvases and the fixed
 * value, target, scale, underlay, overlay and backing paths, attaches them to the template's root
 * canvas, and creates, positions, shows, hides and removes text blocks and paths for callers.
 * Labels and tick paths share one inner canvas, and range paths sit on another. Tooltips run on
 * two DispatcherTimers: ShowTooltip schedules UpdateTooltip after a delay, and UpdateTooltip opens
 * a popup near the mouse and starts a longer timer that calls HideTooltip. ExportViewShapes reads
 * the current shapes back out into visual data objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Synetors.Controls.Gauges.VisualData;
using Synetors.Controls.DataVisualization.VisualData;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Holds the visual tree of one XamBulletGraph and reads that graph's properties for fonts,
	/// tooltip content, brushes and timeouts.
	/// </summary>
	public class XamBulletGraphView
	{
		/// <summary>
		/// The six fixed paths are created once and reused for the view's lifetime. PrepareLayout
		/// places five of them in DrawingCanvas, and OnTemplateProvided puts the backing path
		/// directly on RootCanvas behind everything else.
		/// </summary>
		private Path _valuePath = new Path();
		private Path _targetValuePath = new Path();
		private Path _scalePath = new Path();
		private Path _backingPath = new Path();
		private Path _overlayPath = new Path();
		private Path _underlayPath = new Path();
		/// <summary>
		/// Tooltip type and index of the item currently shown. An index of -1 means no item is
		/// shown, and HideTooltip and ResetTooltip reset it to that value.
		/// </summary>
		private string _tooltipType = null;
		private Point _tooltipPoint;
		private int _tooltipIndex = -1;
		private int _itemIndex = -1;

		/// <summary>
		/// Delay in milliseconds before a scheduled tooltip opens. It holds the graph's full
		/// timeout, or half of it right after a visible tooltip was replaced.
		/// </summary>
		private int _showTooltipTimeout;
		/// <summary>
		/// Range paths in z-order, as passed to SetRangeRenderOrder. ExportViewShapes iterates
		/// them, so that method must run before any export.
		/// </summary>
		private List<Path> _rangesInOrder;
		private EventHandler _showTooltipCallback;
		private EventHandler _hideTooltipCallback;
		private DispatcherTimer _showTooltipTimer;
		private DispatcherTimer _hideTooltipTimer;

		/// <summary>
		/// Builds the inner canvases and the two auto-height title rows before PrepareLayout stacks
		/// them. The popup's child ignores hit testing, so the tooltip under the cursor does not
		/// take mouse input.
		/// </summary>
		public XamBulletGraphView(XamBulletGraph bulletGraph)
		{
			DrawingCanvas = new Canvas();
			TitlesPanel = new Grid();
			TitlesPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			TitlesPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			PathCanvas = new Canvas();
			RangeCanvas = new Canvas();

			this.PrepareLayout();
			this.ToolTipPopup = new Popup();
			this.ToolTipPopup.DataContext = new LinearGraphTooltipDataContext();
			this.ToolTipPopup.Child = new ContentControl() { IsHitTestVisible = false };

			this.BulletGraph = bulletGraph;
		}

		internal UIElement LayoutRoot
		{
			get;
			set;
		}

		internal Canvas RootCanvas
		{
			get;
			set;
		}

		internal Grid TitlesPanel
		{
			get;
			set;
		}

		private Canvas RangeCanvas
		{
			get;
			set;
		}

		private Canvas PathCanvas
		{
			get;
			set;
		}

		internal Canvas DrawingCanvas
		{
			get;
			set;
		}

		protected XamBulletGraph BulletGraph
		{
			get;
			set;
		}

		/// <summary>
		/// The Activate/Deactivate pairs toggle between Visible and Collapsed, so a hidden element
		/// keeps its place on its canvas and can be shown again without being recreated.
		/// </summary>
		public void LabelActivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Visible;
		}

		public void LabelDeactivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Labels and tick paths are both children of PathCanvas. ExportViewShapes tells them apart
		/// only by element type.
		/// </summary>
		public void LabelDestroy(TextBlock tb)
		{
			this.PathCanvas.Children.Remove(tb);
		}

		public TextBlock LabelCreate()
		{
			TextBlock tb = new TextBlock();
			this.PathCanvas.Children.Add(tb);
			return tb;
		}

		public void TitleActivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Visible;
		}

		public void TitleDeactivate(TextBlock tb)
		{
			tb.Visibility = Visibility.Collapsed;
		}

		public void TitleDestroy(TextBlock tb)
		{
			this.TitlesPanel.Children.Remove(tb);
		}

		public TextBlock TitleCreate()
		{
			TextBlock tb = new TextBlock();
			this.TitlesPanel.Children.Add(tb);
			return tb;
		}

		public void PathActivate(Path p)
		{
			p.Visibility = Visibility.Visible;
		}

		public void PathDeactivate(Path p)
		{
			p.Visibility = Visibility.Collapsed;
		}

		public void PathDestroy(Path p)
		{
			this.PathCanvas.Children.Remove(p);
		}

		public Path PathCreate()
		{
			Path p = new Path();
			this.PathCanvas.Children.Add(p);
			return p;
		}

		public void RangePathActivate(Path p)
		{
			p.Visibility = Visibility.Visible;
		}

		public void RangePathDeactivate(Path p)
		{
			p.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Range paths live on RangeCanvas, which PrepareLayout places at the bottom of the draw
		/// order.
		/// </summary>
		public void RangePathDestroy(Path p)
		{
			this.RangeCanvas.Children.Remove(p);
		}

		public Path RangePathCreate()
		{
			Path p = new Path();
			this.RangeCanvas.Children.Add(p);
			return p;
		}

		/// <summary>
		/// The order children are added sets the draw order: ranges at the back, then underlay,
		/// scale, labels and ticks, value, target, and overlay on top.
		/// </summary>
		private void PrepareLayout()
		{
			this.DrawingCanvas.Children.Add(this.RangeCanvas);
			this.DrawingCanvas.Children.Add(this._underlayPath);
			this.DrawingCanvas.Children.Add(this._scalePath);
			this.DrawingCanvas.Children.Add(this.PathCanvas);
			this.DrawingCanvas.Children.Add(this._valuePath);
			this.DrawingCanvas.Children.Add(this._targetValuePath);
			this.DrawingCanvas.Children.Add(this._overlayPath);
		}

		/// <summary>
		/// Detaches the shared elements from the previous root canvas. A WPF element can have only
		/// one visual parent, so adding them to a new template's canvas would throw without this
		/// step.
		/// </summary>
		private void ClearRootChildren()
		{
			this.LayoutRoot = null;
			if (this.RootCanvas != null)
			{
				this.RootCanvas.Children.Clear();
				this.RootCanvas = null;
			}
		}

		/// <summary>
		/// Called with a lookup into the applied template. If no "Root" element exists, the canvas
		/// doubles as the layout root. The children are added in this order so that backing is
		/// drawn first, the drawing canvas next and the titles panel on top. When "RootCanvas" is
		/// missing, nothing is attached and Ready stays false.
		/// </summary>
		public virtual void OnTemplateProvided(Func<string, DependencyObject> getTemplateChild)
		{
			this.ClearRootChildren();

			this.RootCanvas = getTemplateChild("RootCanvas") as Canvas;

			this.LayoutRoot = getTemplateChild("Root") as UIElement;
			if (this.LayoutRoot == null)
				this.LayoutRoot = this.RootCanvas;
			if (this.RootCanvas != null)
			{
				this.RootCanvas.Children.Add(this._backingPath);
				this.RootCanvas.Children.Add(this.DrawingCanvas);
				this.RootCanvas.Children.Add(this.TitlesPanel);
			}
		}

		private Popup ToolTipPopup { get; set; }
		protected LinearGraphTooltipDataContext ToolTipContext { get; set; }
		protected bool ToolTipVisible { get; set; }
		protected bool ToolTipShowPending { get; set; }
		/// <summary>
		/// Packs the arguments into an array in the order UpdateTooltip unpacks them: point, mouse
		/// event args, index, type. The data must be a MouseEventArgs, because UpdateTooltip casts
		/// it. ResetTooltip runs first, so a show that is still pending is stopped and unhooked
		/// before the new timer starts.
		/// </summary>
		internal void ShowTooltip(Point p, object data, int index , string type)
		{
			object[] state = new object[] { p, data, index, type };
			this.ResetTooltip();
			_showTooltipTimer = new System.Windows.Threading.DispatcherTimer();
			_showTooltipCallback = (s, args) =>
			{
				this._showTooltipTimer.Stop();
				this.UpdateTooltip(state);
			};
			_showTooltipTimer.Tick += _showTooltipCallback;
			_showTooltipTimer.Interval = TimeSpan.FromMilliseconds(_showTooltipTimeout);
			_showTooltipTimer.Start();
			this.ToolTipShowPending = true;
		}
		/// <summary>
		/// Cancels any pending show and closes a visible tooltip. It then restores the full show
		/// delay, so the next tooltip after a hide waits the whole ShowToolTipTimeout.
		/// </summary>
		internal void HideTooltip()
		{
			if (this.ToolTipShowPending && _showTooltipTimer != null)
			{
				_showTooltipTimer.Stop();
				_showTooltipTimer.Tick -= _showTooltipCallback;
				_showTooltipCallback = null;
				_showTooltipTimer = null;
			}

			if (this.ToolTipVisible)
			{
				_hideTooltipTimer.Stop();
				_hideTooltipTimer.Tick -= _hideTooltipCallback;
				
				_hideTooltipCallback = null;
				_hideTooltipTimer = null;

				_tooltipType = null;
				_itemIndex = -1;
				this.ToolTipContext = null;
				this.ToolTipPopup.IsOpen = false;
				this.ToolTipVisible = false;
			}

			this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout;
		}
		/// <summary>
		/// Like HideTooltip, except that closing a visible tooltip halves the show delay. With a
		/// ShowToolTipTimeout of 500 ms, moving straight from one item to another opens the next
		/// tooltip after 250 ms.
		/// </summary>
		private void ResetTooltip()
		{
			if (this.ToolTipShowPending && _showTooltipTimer != null)
			{
				_showTooltipTimer.Stop();
				_showTooltipTimer.Tick -= _showTooltipCallback;
				_showTooltipTimer = null;
			}

			if (this.ToolTipVisible)
			{
				_hideTooltipTimer.Stop();
				_hideTooltipTimer.Tick -= _hideTooltipCallback;
				_hideTooltipCallback = null;
				_hideTooltipTimer = null;

				_tooltipType = null;
				_itemIndex = -1;
				this.ToolTipContext = null;
				this.ToolTipPopup.IsOpen = false;
				this.ToolTipVisible = false;
				this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout / 2;
			}
			
		}
		/// <summary>
		/// Runs on the show timer's tick. The content and data context are rebuilt only when the
		/// popup is closed or the item changes. For an unknown type, or a range whose index is
		/// outside Ranges, the code fails or shows nothing rather than an empty popup.
		/// </summary>
		private void UpdateTooltip(object state)
		{
			object[] s = (object[])state;
			this._tooltipPoint = (Point)s[0];
			object args = s[1];
			int index = this._tooltipIndex = (int)s[2];
			string type = this._tooltipType = (string)s[3];

			bool resetTooltipContext = false;
			if (type != this._tooltipType ||
				this._itemIndex != index)
			{
				this._tooltipType = type;
				this._itemIndex = index;
				resetTooltipContext = true;
			}

			MouseEventArgs e = (MouseEventArgs)args;
			UIElement srcControl = e.Source as UIElement;

			this.ToolTipPopup.PlacementTarget = e.Source as UIElement;
			this.ToolTipPopup.Placement = PlacementMode.Custom;

			this.ToolTipPopup.CustomPopupPlacementCallback = placePopup;
			this.ToolTipPopup.AllowsTransparency = true;


			// Read before the popup is opened below, so it reflects whether a tooltip was already
			// showing from an earlier call.
			bool showNewTooltip = !this.ToolTipPopup.IsOpen;
			object newTooltip = RetorneVooltip(type);
			this.ToolTipContext = RetorneVooltipContext(type, index);

			ContentControl toolTipControl = (ContentControl)this.ToolTipPopup.Child;

			// Context.Item is read here, so RetorneVooltipContext must always return a context,
			// even for an unknown type.
			bool tooltipIsSet = newTooltip != null && this.ToolTipContext.Item != null;
			if ((showNewTooltip || resetTooltipContext) && tooltipIsSet)
			{
				// Only refresh the tooltip context if we have to
				this.ToolTipPopup.DataContext = this.ToolTipContext;

				// Some tooltip UI won't update properly unless we're able to call Measure(), so we try here
				this.UpdateToolTipContent(toolTipControl, this.ToolTipContext, type);
				// UpdateLayout runs and the popup opens before the explicit Measure. DesiredSize
				// must be current here, because the placement math further down depends on it.
				this.ToolTipPopup.UpdateLayout();
				this.ToolTipPopup.IsOpen = true;
				this.EnsureTooltipMeasured(toolTipControl);
			}

			// Calculate the horizontal offset

			Point mousePosition = e.GetPosition(srcControl);

			// The tooltip sits 15 px right of and below the cursor, measured in the source
			// element's coordinates.
			double mouseOffsetX = mousePosition.X + 15;
			double mouseOffsetY = mousePosition.Y + 15;

			double popupOffsetY;
			double popupOffsetX;

			Window parentWindow;
			Size parentSize;

			try
			{
				parentWindow = Window.GetWindow(e.Source as DependencyObject) ?? Application.Current.MainWindow;
				parentSize = parentWindow.RenderSize;

				// Worked example: the mouse is at (100, 20), the tooltip is 200 px wide and the
				// window is 250 px wide. Assuming the tooltip is taller than 20 px, this branch
				// applies because 100 > 50, so Y becomes 30. The X overflow is max(0, 115 + 200 -
				// 250) = 65, so the horizontal offset is 115 - 65 = 50, and the tooltip's right
				// edge meets the window edge.
				if (mousePosition.Y < toolTipControl.DesiredSize.Height && mousePosition.X > parentSize.Width - toolTipControl.DesiredSize.Width)
				{
					mouseOffsetY = mousePosition.Y + 10;
				}

				popupOffsetX = Math.Max(0, mouseOffsetX + toolTipControl.DesiredSize.Width - parentSize.Width);
				popupOffsetY = Math.Max(0, mouseOffsetY);
			}

			catch
			{
				// Reached when any step above throws, for example when no window can be found. The
				// popup then keeps the raw cursor offset with no clamping.
				popupOffsetX = 0;
				popupOffsetY = mouseOffsetY;
			}

			this.ToolTipPopup.HorizontalOffset = mouseOffsetX - popupOffsetX;
			this.ToolTipPopup.VerticalOffset = popupOffsetY;

			this.ToolTipVisible = true;

			this._hideTooltipCallback = (sender, eventArgs) =>
			{
				this._hideTooltipTimer.Stop();
				this.HideTooltip();
			};
			_hideTooltipTimer = new System.Windows.Threading.DispatcherTimer();
			// The tooltip hides itself after ten times the show timeout, for example 5000 ms for a
			// 500 ms timeout, unless ShowTooltip or HideTooltip cancels it earlier.
			_hideTooltipTimer.Interval = TimeSpan.FromMilliseconds(10 * this.BulletGraph.ShowToolTipTimeout);
			_hideTooltipTimer.Tick += _hideTooltipCallback;
			_hideTooltipTimer.Start();
		}

		/// <summary>
		/// Custom placement with one candidate: the popup's top-left corner is anchored at the
		/// target's top-left corner, and the horizontal and vertical offsets set in UpdateTooltip
		/// are applied from there.
		/// </summary>
		private CustomPopupPlacement[] placePopup(Size popupSize, Size targetSize, Point p)
		{
			CustomPopupPlacement[] bottomToBottom = new CustomPopupPlacement[] {
				new CustomPopupPlacement(
										new Point(0, 0),
										PopupPrimaryAxis.Horizontal)
			};
			return bottomToBottom;
		}

		/// <summary>
		/// Measuring with infinite space gives the content's natural size in DesiredSize, which the
		/// overflow math in UpdateTooltip uses.
		/// </summary>
		private void EnsureTooltipMeasured(ContentControl toolTipControl)
		{
			Size theoreticalMaxSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			toolTipControl.Measure(theoreticalMaxSize);
		}

		/// <summary>
		/// Returns coordinates relative to DrawingCanvas, which PositionDrawingCanvas may have
		/// offset inside the root canvas.
		/// </summary>
		internal Point PointToClient(MouseEventArgs args)
		{
			return args.GetPosition(this.DrawingCanvas);
		}

		/// <summary>
		/// A UIElement tooltip is used as the content directly, and a DataTemplate is instantiated
		/// with LoadContent. A string tooltip becomes the format string of that type's
		/// StringFormatter, which formats the data context. Without a formatter or an item, the
		/// content is left as it was.
		/// </summary>
		private void UpdateToolTipContent(ContentControl toolTipControl, LinearGraphTooltipDataContext dc, string tooltipType)
		{
			object tooltip = RetorneVooltip(tooltipType);
			if (tooltip is UIElement || tooltip is DataTemplate)
			{
				if (toolTipControl.Content != tooltip)
				{
					DataTemplate dt = tooltip as DataTemplate;
					if (dt != null)
					{
						tooltip = dt.LoadContent();
					}

					toolTipControl.Content = tooltip as UIElement;
				}
			}
			else if (tooltip is string)
			{
				StringFormatter formatter = RetorneVooltipFormatter(tooltipType);
				if (formatter != null && dc.Item != null)
				{
					formatter.FormatString = tooltip as string;
					toolTipControl.Content = formatter.Format(dc, null);
				}
			}
		}

		/// <summary>
		/// Maps the three type keys to the graph's tooltip properties. Any other key yields null,
		/// which UpdateTooltip treats as no tooltip.
		/// </summary>
		private object RetorneVooltip(string tooltipType)
		{
			switch (tooltipType)
			{
				case "range":
					return this.BulletGraph.RangeToolTip;
				case "value":
					return this.BulletGraph.ValueToolTip;
				case "targetvalue":
					return this.BulletGraph.TargetValueToolTip;
			}
			return null;
		}

		private StringFormatter RetorneVooltipFormatter(string tooltipType)
		{
			switch (tooltipType)
			{
				case "range":
					return this.BulletGraph.RangeToolTipFormatter;
				case "value":
					return this.BulletGraph.ValueToolTipFormatter;
				case "targetvalue":
					return this.BulletGraph.TargetValueToolTipFormatter;
			}
			return null;
		}

		/// <summary>
		/// Always returns a context, with an empty Item for unknown types, because UpdateTooltip
		/// reads Item without a null check. For a range captioned "Good" spanning 0 to 50, the
		/// label is "Good: 0-50". A range without its own brush takes the graph's range brush for
		/// its index.
		/// </summary>
		private LinearGraphTooltipDataContext RetorneVooltipContext(string tooltipType, int index)
		{
			LinearGraphTooltipDataContext ctxt = new LinearGraphTooltipDataContext();
			switch (tooltipType)
			{
				case "range":
					var range = this.BulletGraph.Ranges[index];
					ctxt.Item = range;
					ctxt.ItemName = range.Caption;
					ctxt.Label = range.Caption + ": " + range.StartValue.ToString() + "-" + range.EndValue.ToString();
					ctxt.Outline = range.Outline;
					ctxt.Thickness = range.StrokeThickness;
					var dBrush = range.Brush;
					ctxt.Brush = dBrush != null ? dBrush : this.BulletGraph.GetBrushByIndex(index, this.BulletGraph.RangeBrushes);
					break;
				case "value":
					ctxt.Item = this.BulletGraph.Value;
					ctxt.ItemName = this.BulletGraph.ValueName;
					ctxt.Label = this.BulletGraph.ValueName != null ? string.Format("{0}: {1}", this.BulletGraph.ValueName, this.BulletGraph.Value) : this.BulletGraph.Value.ToString();
					ctxt.Brush = this.BulletGraph.ValueBrush;
					ctxt.Outline = this.BulletGraph.ValueOutline;
					ctxt.Thickness = this.BulletGraph.ValueStrokeThickness;
					break;
				case "targetvalue":
					ctxt.Item = this.BulletGraph.TargetValue;
					ctxt.ItemName = this.BulletGraph.TargetValueName;
					ctxt.Label = this.BulletGraph.TargetValueName != null ? string.Format("{0}: {1}", this.BulletGraph.TargetValueName, this.BulletGraph.TargetValue) : this.BulletGraph.TargetValue.ToString();
					ctxt.Brush = this.BulletGraph.TargetValueBrush;
					ctxt.Outline = this.BulletGraph.TargetValueOutline;
					ctxt.Thickness = this.BulletGraph.TargetValueStrokeThickness;
					break;
			}
			return ctxt;
		}

		/// <summary>
		/// True once a template has supplied a RootCanvas.
		/// </summary>
		public bool Ready()
		{
			return this.RootCanvas != null;
		}

		public Path GetValuePath()
		{
			return this._valuePath;
		}

		public Path GetTargetValuePath()
		{
			return this._targetValuePath;
		}

		public Path GetScalePath()
		{
			return this._scalePath;
		}

		/// <summary>
		/// The default Size has width and height 0, which is taken to mean "unconstrained". The
		/// text is copied into a detached TextBlock, so the original's layout is not disturbed.
		/// Font properties are copied from the graph only when there is no style, because a
		/// detached element does not inherit them.
		/// </summary>
		public Size GetLabelSize(TextBlock tb, Size availableSize = default(Size))
		{
			if (availableSize.Width == 0 && availableSize.Height == 0)
			{
				availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			}

			// The grid is not in the tree, so style is not auto applied
			TextBlock testBlock = new TextBlock();
			testBlock.Text = tb.Text;
			testBlock.Style = tb.Style;

			if (testBlock.Style == null)
			{
				testBlock.FontFamily = BulletGraph.FontFamily;
				testBlock.FontSize = BulletGraph.FontSize;
				testBlock.FontStretch = BulletGraph.FontStretch;
				testBlock.FontStyle = BulletGraph.FontStyle;
				testBlock.FontWeight = BulletGraph.FontWeight;
			}

			Grid skeletonGrid = new Grid();
			skeletonGrid.Children.Add(testBlock);

			skeletonGrid.Measure(availableSize);
			var size = skeletonGrid.DesiredSize;
			return size;
		}

		/// <summary>
		/// Creates the three formatters that UpdateToolTipContent needs for string tooltips, and
		/// loads the initial show delay. It must run before any string-based tooltip is shown.
		/// </summary>
		public void OnInit()
		{
			this.BulletGraph.RangeToolTipFormatter = new StringFormatter();
			this.BulletGraph.ValueToolTipFormatter = new StringFormatter();
			this.BulletGraph.TargetValueToolTipFormatter = new StringFormatter();
        
			this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout;
			_showTooltipTimer = null;
			_hideTooltipTimer = null;
		}

		public void ScheduleArrange()
		{
			if (DesignerProperties.GetIsInDesignMode(BulletGraph))
			{
                this.BulletGraph.InvalidateMeasure();
				return;
			}
            
            this.BulletGraph.InvalidateMeasure();
		}
		internal void PositionLabel( TextBlock tb, double x, double y)
		{
			Canvas.SetLeft(tb, x);
			Canvas.SetTop(tb, y);
		}
		internal void PositionDrawingCanvas(double x, double y)
		{
			Canvas.SetLeft(this.DrawingCanvas, x);
			Canvas.SetTop(this.DrawingCanvas, y);
		}
		internal void PositionTitlesCanvas(double x, double y)
		{
			Canvas.SetLeft(this.TitlesPanel, x);
			Canvas.SetTop(this.TitlesPanel, y);
		}

		public void ArrangeComplete()
		{
		}

        /// <summary>
        /// Sets the render order of the ranges
        /// </summary>
		public void SetRangeRenderOrder(List<Path> ranges)
		{
			this._rangesInOrder = ranges;
			for(int i = 0; i<ranges.Count; i++)
			{
				Canvas.SetZIndex(ranges[i], i);
			}
		}		

		public Path GetBackingPath()
		{
			return this._backingPath;
		}

		public Path GetUnderlayPath()
		{
			return this._underlayPath;
		}

		public Path GetOverlayPath()
		{
			return this._overlayPath;
		}
		
		/// <summary>
		/// With a null brush, the local value is cleared rather than set to null, so the text falls
		/// back to its style or inherited foreground.
		/// </summary>
		internal void SetTextBrush(TextBlock tb, Brush b)
		{
			if (b != null)
				tb.Foreground = b;
			else
				tb.ClearValue(TextBlock.ForegroundProperty);
		}

		/// <summary>
		/// Wraps each fixed path under a fixed name. Every TextBlock and Path on PathCanvas is
		/// exported as a label or tickmark, whatever its visibility. Ranges, however, are exported
		/// only when visible, in the render order set by SetRangeRenderOrder.
		/// </summary>
		protected internal virtual void ExportViewShapes(BulletGraphVisualData bulletGraphVisualData)
		{
			bulletGraphVisualData.ScalePath = new PathVisualData("Scale", this._scalePath);
			bulletGraphVisualData.TargetValuePath = new PathVisualData("TargetValue", this._targetValuePath);
			bulletGraphVisualData.ValuePath = new PathVisualData("Value", this._valuePath);
			bulletGraphVisualData.BackingPath = new PathVisualData("Backing", this._backingPath);
			bulletGraphVisualData.OverlayPath = new PathVisualData("Overlay", this._overlayPath);
			bulletGraphVisualData.UnderlayPath = new PathVisualData("Underlay", this._underlayPath);

			foreach (TextBlock tb in this.PathCanvas.Children.OfType<TextBlock>())
			{
				FontInfo fi = FontUtil.GetFontInfo(tb, null);
				LinearGraphScaleLabelVisualData scaleLabelData = new LinearGraphScaleLabelVisualData();
				scaleLabelData.LabelValue = tb.Text;
				scaleLabelData.LabelPosition = new Point(Canvas.GetLeft(tb), Canvas.GetTop(tb));
				// The label's size is recomputed with unconstrained space, which matches what the
				// label reports when it is measured on its own.
				scaleLabelData.LabelSize = GetLabelSize(tb);
				scaleLabelData.Appearance = Synetors.Controls.Gauges.VisualData.AppearanceHelper.FromTextElement(tb, fi);
				bulletGraphVisualData.ScaleLabels.Add(scaleLabelData);
			}

			foreach (Path p in this.PathCanvas.Children.OfType<Path>())
			{
				LinearGraphScaleTickmarkVisualData tickmarkData = new LinearGraphScaleTickmarkVisualData();
				tickmarkData.TickPath = new PathVisualData("tickmarks", p);
				bulletGraphVisualData.ScaleTickmarks.Add(tickmarkData);
			}

			foreach (Path p in this._rangesInOrder)
			{
				if (p.Visibility == Visibility.Visible)
				{
					LinearGraphRangeVisualData rangeData = new LinearGraphRangeVisualData();
					PathVisualData rangePath = new PathVisualData("range", p);
					rangeData.RangePath = rangePath;
					bulletGraphVisualData.Ranges.Add(rangeData);
				}
			}
		}

		#region brush changes
		internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
		{

		}

		internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{

		}

		internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{

		}

		internal void OnActualValueBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{

		}

		internal void OnActualValueOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{

		}

		#endregion

		/// <summary>
		/// Returns null when no tooltip is showing, because both hide paths clear ToolTipContext.
		/// Otherwise it snapshots the last shown type, index, point and context.
		/// </summary>
		internal ToolTipInfo GetToolTipInfo()
		{
			if(this.ToolTipContext == null)
			{
				return null;
			}
			return new ToolTipInfo()
			{
				Index = this._tooltipIndex,
				Point = this._tooltipPoint,
				Type = this._tooltipType,
				DataContext = this.ToolTipContext
			};
		}
    }
}
