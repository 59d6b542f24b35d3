/*
 * Builds and manages the WPF element tree for a bullet graph control. A drawing canvas holds fixed
 * shape paths plus two child canvases, one for labels and tickmarks and one for range paths, and a
 * titles grid sits beside it; all of these are put into the template's root canvas once
 * OnTemplateProvided runs. The owning graph adds, shows, hides, places and removes labels, titles
 * and paths through paired Create/Activate/Deactivate/Destroy methods, and reads the fixed paths
 * through getters. Tooltips run on two dispatcher timers: ShowTooltip starts a delay whose tick
 * calls UpdateTooltip to fill, open and place a popup, and that then starts a hide timer.
 * ExportViewShapes copies the current paths, labels and visible ranges into a visual data object.
 */
using System;
using Synetors;
using System.Windows.Threading;
using System.Linq;
using System.Collections.Generic;

using DrawingVisual = System.Windows.Media.DrawingVisual;
using DrawingContext = System.Windows.Media.DrawingContext;
using DrawingGroup = System.Windows.Media.DrawingGroup;
using GeometryDrawing = System.Windows.Media.GeometryDrawing;

using MEui = Synetors.Controls.Gauges.VisualData;
using Windows = System.Windows;
using UIElement = System.Windows.UIElement;
using TextBlock = System.Windows.Controls.TextBlock;
using UI = System.Windows.Controls;
using VisualTreeHelper = System.Windows.Media.VisualTreeHelper;

namespace Synetors.Controls.Gauges

{
	/// <summary>
	/// Type for management of the view as presented by the XamBulletGraph control. 
	/// </summary>
	public partial class XamBulletGraphView
	{
		#region Members
		/// <summary>
		/// Kind of element the tooltip is for, matched as "range", "value" or "targetvalue" by the
		/// RetorneVooltip lookups; reset to null when a visible tip is closed.
		/// </summary>
		private string _tooltipType;
		/// <summary>
		/// Point from the last ShowTooltip call that reached UpdateTooltip; it is only reported
		/// back through GetToolTipInfo.
		/// </summary>
		private Windows.Point _tooltipPoint = new Windows.Point();
		/// <summary>
		/// Delay in milliseconds before a tip opens. OnInit and HideTooltip set it to the graph's
		/// ShowToolTipTimeout, and ResetTooltip halves it when a visible tip is replaced. For
		/// example, a timeout of 500 gives 250 ms when moving from one item's tip straight to
		/// another.
		/// </summary>
		private int _showTooltipTimeout;
		/// <summary>
		/// Tick handlers are kept in fields so they can be detached from their timers before the
		/// timers are dropped.
		/// </summary>
		private EventHandler _showTooltipCallback;
		private EventHandler _hideTooltipCallback;
		/// <summary>
		/// A new show timer is made on every ShowTooltip call; the hide timer is made in
		/// UpdateTooltip each time a tip is shown.
		/// </summary>
		private DispatcherTimer _showTooltipTimer;
		private DispatcherTimer _hideTooltipTimer;
		/// <summary>
		/// Index passed to the last shown tip, reported by GetToolTipInfo; _itemIndex is the copy
		/// used to build the context and is reset to -1 on close.
		/// </summary>
		private int _tooltipIndex = -1;
		private int _itemIndex = -1;
		/// <summary>
		/// Range paths in the order given to SetRangeRenderOrder; ExportViewShapes loops over this
		/// list, so that method must have been called before an export.
		/// </summary>
		private System.Collections.Generic.List<System.Windows.Shapes.Path> _rangesInOrder;
		/// <summary>
		/// The fixed paths are created once and live for the life of the view; callers get them
		/// through the Get...Path methods and set their geometry and brushes.
		/// </summary>
		private System.Windows.Shapes.Path _valuePath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _targetValuePath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _scalePath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _backingPath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _overlayPath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _underlayPath = new System.Windows.Shapes.Path();
		private System.Windows.Shapes.Path _scaleBackgroundPath = new System.Windows.Shapes.Path();
		#endregion // Members

		#region Constructor

		/// <summary>
		/// Creates a new XamBulletGraphView instance. 
		/// </summary>
		/// <param name="bulletGraph">A BulletGraph instance</param>
		public XamBulletGraphView(XamBulletGraph bulletGraph)
		{
			// The canvases and the titles grid must exist before PrepareLayout, which nests
			// RangeCanvas and PathCanvas inside DrawingCanvas.
			this.DrawingCanvas = new UI.Canvas();
			this.TitlesPanel = new UI.Grid();

			// Two auto-sized rows; TitleCreate adds text blocks without setting Grid.Row, so they
			// go into the first row unless a row is set elsewhere.
			this.TitlesPanel.RowDefinitions.Add(new UI.RowDefinition() { Height = Windows.GridLength.Auto });
			this.TitlesPanel.RowDefinitions.Add(new UI.RowDefinition() { Height = Windows.GridLength.Auto });

			this.PathCanvas = new UI.Canvas();
			this.RangeCanvas = new UI.Canvas();

			this.PrepareLayout();

			// The popup's DataContext and content are replaced each time UpdateTooltip shows a
			// tip; the child ContentControl is the host that UpdateToolTipContent fills.
			this.ToolTipPopup = new UI.Primitives.Popup()
			{
				DataContext = new LinearGraphTooltipDataContext(),
				Child = new UI.ContentControl()
				{
					IsHitTestVisible = false // necessary to avoid infinite loop because of hit testing quirk
				}
			};

			// Assigned last; nothing earlier in the constructor reads BulletGraph.
			this.BulletGraph = bulletGraph;
		}
		#endregion // Constructor
		
		#region IView Members

		/// <summary>
		/// Left empty; the tree is built in the constructor and attached in OnTemplateProvided.
		/// </summary>
		public void OnAttachedToUI()
		{
		}

		public void OnDetachedFromUI()
		{
		}
		#endregion

		#region Properties

        /// <summary>
        /// The template's "Root" element, or RootCanvas when the template has no element of that
        /// name.
        /// </summary>
        internal Windows.UIElement LayoutRoot { get; set; }
        /// <summary>
        /// Host canvas taken from the template; Ready reports whether it has been found.
        /// </summary>
        internal UI.Canvas RootCanvas { get; set; }		

		internal UI.Grid TitlesPanel { get; set; }

		/// <summary>
		/// Holds the range paths made by RangePathCreate; it sits inside DrawingCanvas below the
		/// underlay path.
		/// </summary>
		UI.Canvas RangeCanvas { get; set; }

        /// <summary>
        /// Holds the label text blocks and tickmark paths made by LabelCreate and PathCreate;
        /// ExportViewShapes reads both kinds back from here.
        /// </summary>
        UI.Canvas PathCanvas { get; set; }

		internal UI.Canvas DrawingCanvas { get; set; }		

		/// <summary>
		/// The owning control, source of fonts, tooltip settings, timeouts, ranges and values.
		/// </summary>
		protected XamBulletGraph BulletGraph { get; set; }
		#endregion Properties

		/// <summary>
		/// Deactivate collapses an element rather than removing it, so it can be shown again
		/// without being rebuilt; Destroy takes it off its canvas for good.
		/// </summary>
		public void LabelActivate(TextBlock tb)
		{
			tb.Visibility = Windows.Visibility.Visible;
		}

		public void LabelDeactivate(TextBlock tb)
		{
			tb.Visibility = Windows.Visibility.Collapsed;
		}

		public void LabelDestroy(TextBlock tb)
		{
            this.PathCanvas.Children.Remove(tb);
		}

		/// <summary>
		/// Labels go into PathCanvas, so PositionLabel places them with Canvas.Left and Canvas.Top
		/// relative to the drawing canvas.
		/// </summary>
		public TextBlock LabelCreate()
		{
			TextBlock tb = new TextBlock();
			
			this.PathCanvas.Children.Add(tb);

			return tb;
		}

		/// <summary>
		/// Titles use the same collapse-or-remove pattern as labels, but live in TitlesPanel.
		/// </summary>
		public void TitleActivate(TextBlock tb)
		{
			tb.Visibility = Windows.Visibility.Visible;
		}

		public void TitleDeactivate(TextBlock tb)
		{
			tb.Visibility = Windows.Visibility.Collapsed;
		}

		public void TitleDestroy(TextBlock tb)
		{
			this.TitlesPanel.Children.Remove(tb);
		}

		/// <summary>
		/// The new block goes into TitlesPanel and is placed by the grid's rows, not by canvas
		/// coordinates.
		/// </summary>
		public TextBlock TitleCreate()
		{
			TextBlock tb = new TextBlock();

			this.TitlesPanel.Children.Add(tb);

			return tb;
		}

		/// <summary>
		/// Paths made here share PathCanvas with the labels.
		/// </summary>
		public void PathActivate(System.Windows.Shapes.Path p)
		{
			p.Visibility = Windows.Visibility.Visible;
		}

		public void PathDeactivate(System.Windows.Shapes.Path p)
		{
			p.Visibility = Windows.Visibility.Collapsed;
		}

		public void PathDestroy(System.Windows.Shapes.Path p)
		{
            this.PathCanvas.Children.Remove(p);
		}

		/// <summary>
		/// Every path in PathCanvas, including those made here, is exported as a tickmark by
		/// ExportViewShapes.
		/// </summary>
		public System.Windows.Shapes.Path PathCreate()
		{
			System.Windows.Shapes.Path p = new System.Windows.Shapes.Path();

			this.PathCanvas.Children.Add(p);

			return p;
		}

		/// <summary>
		/// Range paths follow the same pattern but live in RangeCanvas, where SetRangeRenderOrder
		/// sets their relative z-order.
		/// </summary>
		public void RangePathActivate(System.Windows.Shapes.Path p)
		{
			p.Visibility = Windows.Visibility.Visible;
		}

		public void RangePathDeactivate(System.Windows.Shapes.Path p)
		{
			p.Visibility = Windows.Visibility.Collapsed;
		}

		public void RangePathDestroy(System.Windows.Shapes.Path p)
		{
			this.RangeCanvas.Children.Remove(p);
		}

		/// <summary>
		/// The new range path is added to RangeCanvas; it is not tracked in _rangesInOrder until
		/// SetRangeRenderOrder is called with it.
		/// </summary>
		public System.Windows.Shapes.Path RangePathCreate()
		{
			System.Windows.Shapes.Path p = new System.Windows.Shapes.Path();

			this.RangeCanvas.Children.Add(p);

			return p;
		}

		/// <summary>
		/// Children added later are drawn on top: scale background, scale, ranges, underlay, labels
		/// and tickmarks, value, target value, then overlay.
		/// </summary>
		private void PrepareLayout()
		{			
			// Populate drawingCanvas with elements **in the correct stacking order**
			this.DrawingCanvas.Children.Add(_scaleBackgroundPath);
			this.DrawingCanvas.Children.Add(_scalePath);
			this.DrawingCanvas.Children.Add(RangeCanvas);
			this.DrawingCanvas.Children.Add(_underlayPath);
			this.DrawingCanvas.Children.Add(PathCanvas);
			this.DrawingCanvas.Children.Add(_valuePath);
			this.DrawingCanvas.Children.Add(_targetValuePath);
			// Added last, so the overlay covers every other element of the drawing canvas.
			this.DrawingCanvas.Children.Add(_overlayPath);
		}

		/// <summary>
		/// Runs before a new template is bound. Clearing the old root canvas frees DrawingCanvas,
		/// TitlesPanel and the backing path, since a WPF element can have only one parent and
		/// adding them to the new canvas would otherwise fail.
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
		/// Looks up "RootCanvas" and "Root" in the template; either may be missing, and without a
		/// root canvas nothing is attached and Ready stays false.
		/// </summary>
		public virtual void OnTemplateProvided(Func<string, Windows.DependencyObject> getTemplateChild)
		{
			ClearRootChildren();
			this.RootCanvas = getTemplateChild("RootCanvas") as UI.Canvas;
			this.LayoutRoot = getTemplateChild("Root") as UIElement;
			if (this.LayoutRoot == null)
			{
				this.LayoutRoot = this.RootCanvas;
			}

            if (this.RootCanvas != null)
            {
                // Added first, so the backing path sits behind the drawing canvas and the titles
                // panel.
                this.RootCanvas.Children.Add(_backingPath);

				this.RootCanvas.Children.Add(this.DrawingCanvas);
                this.RootCanvas.Children.Add(this.TitlesPanel);

            }				
		}

		

        /// <summary>
        ///  ToolTip popup control.
        /// </summary>
        private UI.Primitives.Popup ToolTipPopup { get; set; }

        /// <summary>
        /// ToolTip popup's content.
        /// </summary>
        protected LinearGraphTooltipDataContext ToolTipContext { get; set; }

        /// <summary>
        /// ToolTip visibility
        /// </summary>
        protected bool ToolTipVisible { get; set; }

        /// <summary>
        /// ToolTip showing pending
        /// </summary>
        protected bool ToolTipShowPending { get; set; }

        /// <summary>
        /// Queues a tooltip rather than showing it at once. ResetTooltip cancels any pending show
        /// and closes a visible tip first, then a timer waits _showTooltipTimeout and calls
        /// UpdateTooltip once. The data argument must be a MouseEventArgs, since UpdateTooltip
        /// casts it.
        /// </summary>
        internal void ShowTooltip(Windows.Point p, object data, int index, string type)
        {
            // The order here must match the unpacking in UpdateTooltip: point, mouse data, index,
            // type.
            object[] state = { p, data, index, type };

            ResetTooltip();

            this._showTooltipTimer = new DispatcherTimer();
            this._showTooltipCallback = delegate(object s, EventArgs args)
            {
                // Stopping in the tick makes the timer fire only once.
                this._showTooltipTimer.Stop();
                UpdateTooltip(state);
            };

            this._showTooltipTimer.Tick += this._showTooltipCallback;
            // Example: with a timeout of 400 and a tip already visible, ResetTooltip has halved
            // the delay, so the interval is 200 ms.
            this._showTooltipTimer.Interval = TimeSpan.FromMilliseconds(_showTooltipTimeout);
            this._showTooltipTimer.Start();

            this.ToolTipShowPending = true;
        }

        /// <summary>
        /// Cancels a pending show and closes a visible tip, then restores the full delay, so the
        /// next tip after a hide waits the whole timeout rather than the halved one ResetTooltip
        /// leaves.
        /// </summary>
        internal void HideTooltip()
        {
            if (this.ToolTipShowPending && this._showTooltipTimer != null)
            {
                this._showTooltipTimer.Stop();
                this._showTooltipTimer.Tick -= this._showTooltipCallback;
                this._showTooltipCallback = null;
                this._showTooltipTimer = null;
            }

            if (ToolTipVisible)
            {
                // The hide timer is set whenever ToolTipVisible is true, because UpdateTooltip
                // sets both together.
                this._hideTooltipTimer.Stop();
                this._hideTooltipTimer.Tick -= this._hideTooltipCallback;
                this._hideTooltipCallback = null;
                this._hideTooltipTimer = null;

                this._tooltipType = null;
                this._itemIndex = -1;

                this.ToolTipContext = null;
                this.ToolTipPopup.IsOpen = false;

                this.ToolTipVisible = false;
            }

            this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout;
        }

        /// <summary>
        /// Same cleanup as HideTooltip, used before a new tip is queued; when a tip was visible it
        /// leaves the delay at half the timeout so the next tip follows faster.
        /// </summary>
        private void ResetTooltip()
        {
            if (this.ToolTipShowPending && this._showTooltipTimer != null)
            {
                this._showTooltipTimer.Stop();
                this._showTooltipTimer.Tick -= this._showTooltipCallback;
                this._showTooltipTimer = null;
            }

            if (ToolTipVisible)
            {
                this._hideTooltipTimer.Stop();
                this._hideTooltipTimer.Tick -= this._hideTooltipCallback;
                this._hideTooltipCallback = null;
                this._hideTooltipTimer = null;

                this._tooltipType = null;
                this._itemIndex = -1;
                this.ToolTipContext = null;
                this.ToolTipPopup.IsOpen = false;
                this.ToolTipVisible = false;
                this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout / 2;
            }
        }

        /// <summary>
        /// Runs on the show timer tick. It unpacks the queued state, builds a new data context,
        /// fills and opens the popup when needed, places it near the cursor within the window width
        /// and starts the hide timer.
        /// </summary>
        private void UpdateTooltip(object state)
        {
            object[] arr = (object[])state;
            this._tooltipPoint = (Windows.Point)arr[0];
            object args = arr[1];
            this._tooltipIndex = (int)arr[2];
            this._tooltipType = (string)arr[3];

            // needsUpdate ends up true when the item index differs from the one last shown, which
            // forces the content to be rebuilt even when the popup is already open.
            bool needsUpdate = false;
            if (this._tooltipType != this._tooltipType || this._itemIndex != this._tooltipIndex)
            {
                this._tooltipType = this._tooltipType;
                this._itemIndex = this._tooltipIndex;
                needsUpdate = true;
            }

            // The mouse event's source is both the popup's placement target and the element the
            // cursor position is measured against.
            Windows.Input.MouseEventArgs mouseEvent = (Windows.Input.MouseEventArgs)args;
            Windows.UIElement source = mouseEvent.Source as Windows.UIElement;
            // We might not really need to setup those.
            this.ToolTipPopup.PlacementTarget = mouseEvent.Source as Windows.UIElement;
            // Custom placement goes through placePopup, which returns a (0,0) offset, so the
            // popup's position comes from the HorizontalOffset and VerticalOffset set below.
            this.ToolTipPopup.Placement = UI.Primitives.PlacementMode.Custom;
            this.ToolTipPopup.CustomPopupPlacementCallback += this.placePopup;
            this.ToolTipPopup.AllowsTransparency = true;

            // True when no tip is open, meaning this is a fresh display rather than a move within
            // an open tip.
            bool popupAreaEnter = !this.ToolTipPopup.IsOpen;

            object toolTip = this.RetorneVooltip(this._tooltipType);
            this.ToolTipContext = this.RetorneVooltipContext(this._tooltipType, this._itemIndex);

            UI.ContentControl toolTipControl = (UI.ContentControl)this.ToolTipPopup.Child;

            // Content is rendered only when the graph has a tooltip setting for this type and the
            // context carries an item.
            bool shouldRenderTooltip = toolTip != null && this.ToolTipContext.Item != null;
            if ((popupAreaEnter && shouldRenderTooltip) || needsUpdate)
            {
                this.ToolTipPopup.DataContext = this.ToolTipContext;
                this.UpdateToolTipContent(toolTipControl, this.ToolTipContext, this._tooltipType);

                // Layout runs before opening and a measure after, so DesiredSize is current when
                // the placement below reads it.
                this.ToolTipPopup.UpdateLayout();
                this.ToolTipPopup.IsOpen = true;

                this.EnsureTooltipMeasured(toolTipControl);
            }

            // The tip sits 15 px right of and below the cursor; for example, a cursor at (100, 40)
            // gives left 115 and top 55.
            Windows.Point pControl = mouseEvent.GetPosition(source);

            var left = pControl.X + 15;
            var top = pControl.Y + 15;

            double offsetX;
            double offsetY;

            try
            {
                // Uses the size of the window holding the source, or of the main window; any
                // failure here falls to the catch, which applies no horizontal shift.
                Windows.Size screenSize = (Windows.Window.GetWindow(mouseEvent.Source as Windows.DependencyObject) ?? Windows.Application.Current.MainWindow).RenderSize;

                // Near the top edge and close to the right edge, the tip moves to 10 px below the
                // cursor. Example: tip 30 high and 120 wide, window 800 wide, cursor at (700, 20):
                // 20 < 30 and 700 > 680, so top becomes 30.
                if (pControl.Y < toolTipControl.DesiredSize.Height)
                {
                    if (pControl.X > screenSize.Width - toolTipControl.DesiredSize.Width)
                    {
                        top = pControl.Y + 10;
                    }
                }

                // offsetX is how far the tip's right edge would pass the window width, and it is
                // subtracted from left. Example: left 715, width 120, window 800 gives offsetX 35
                // and a horizontal offset of 680. offsetY clamps a negative top to 0.
                offsetX = Math.Max(0, left + toolTipControl.DesiredSize.Width - screenSize.Width);
                offsetY = Math.Max(0, top);
            }
            catch
            {
                offsetX = 0;
                offsetY = top;
            }           

            this.ToolTipPopup.HorizontalOffset = left - offsetX;
            this.ToolTipPopup.VerticalOffset = offsetY;

            this.ToolTipVisible = true;

            // hide current tooltip after x number of miliseconds
            this._hideTooltipCallback = delegate(object s, EventArgs e)
            {
                this._hideTooltipTimer.Stop();
                this.HideTooltip();
            };

            this._hideTooltipTimer = new DispatcherTimer();
            // The tip closes after ten times the show timeout, for example 5000 ms for a timeout
            // of 500; the tick calls HideTooltip, which clears both timers.
            this._hideTooltipTimer.Interval = TimeSpan.FromMilliseconds(10 * this.BulletGraph.ShowToolTipTimeout);
            this._hideTooltipTimer.Tick += this._hideTooltipCallback;
            this._hideTooltipTimer.Start();
        }

        /// <summary>
        /// Ignores the sizes and point it is given, so the popup always anchors at the target's
        /// origin.
        /// </summary>
        private UI.Primitives.CustomPopupPlacement[] placePopup(Windows.Size popupSize, Windows.Size targetSize, Windows.Point p)
        {
            return new UI.Primitives.CustomPopupPlacement[] { new UI.Primitives.CustomPopupPlacement(new Windows.Point(0, 0), UI.Primitives.PopupPrimaryAxis.Horizontal) };
        }

        /// <summary>
        /// Measuring against infinite space gives the content's natural size, which the placement
        /// logic in UpdateTooltip reads.
        /// </summary>
        private void EnsureTooltipMeasured(UI.ContentControl toolTipControl)
        {
            Windows.Size unlimitedSize = new Windows.Size(double.PositiveInfinity, double.PositiveInfinity);
            toolTipControl.Measure(unlimitedSize);
        }

        /// <summary>
        /// DrawingCanvas is moved by PositionDrawingCanvas, so the result is in the drawing's own
        /// coordinates rather than the control's.
        /// </summary>
        internal Windows.Point PointToClient(Windows.Input.MouseEventArgs args)
        {
            return args.GetPosition(this.DrawingCanvas);
        }

        /// <summary>
        /// Updates the content of the tooltip.
        /// </summary>
        /// <param name="toolTipControl">The tip host element.</param>
        /// <param name="dc">The tip data context</param>
        /// <param name="tooltipType">The kind of element the tip is shown for.</param>
        private void UpdateToolTipContent(UI.ContentControl toolTipControl, LinearGraphTooltipDataContext dc, string tooltipType)
        {
            // The tooltip setting may be an element, a DataTemplate or a format string; any other
            // kind leaves the content unchanged.
            object toolTip = this.RetorneVooltip(tooltipType);

            if (toolTip is Windows.UIElement || toolTip is Windows.DataTemplate)
            {
                if (toolTipControl.Content != toolTip)
                {
                    Windows.DataTemplate dataTemplate = toolTip as Windows.DataTemplate;
                    if (dataTemplate != null)
                    {
                        // A DataTemplate is expanded with LoadContent, and the loaded element
                        // becomes the content.
                        toolTip = dataTemplate.LoadContent();
                    }

                    toolTipControl.Content = toolTip as Windows.UIElement;
                }
            }
            else if (toolTip is string)
            {
                // For a string, the text becomes the formatter's FormatString and is applied to
                // the context; with no formatter or no item, the previous content stays.
                var formatter = this.RetorneVooltipFormatter(tooltipType);
                if (formatter != null
                    && dc.Item != null)
                {
                    formatter.FormatString = (string)toolTip;

                    toolTipControl.Content = formatter.Format(dc, null);
                }
            }
        }

        /// <summary>
        /// Maps the type string to the graph's tooltip setting; a null or unknown type gives null,
        /// and then no new content is rendered.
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

        /// <summary>
        /// Same mapping for formatters; OnInit installs a new StringFormatter for each of the
        /// three.
        /// </summary>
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
        /// A new context is built on each call; for an unknown type it is returned with its fields
        /// left at their defaults.
        /// </summary>
        private LinearGraphTooltipDataContext RetorneVooltipContext(string tooltipType, int index)
        {
            LinearGraphTooltipDataContext tooltipDataContext = new LinearGraphTooltipDataContext();

            switch (tooltipType)
            {
                case "range":
                    // index must be valid for the graph's Ranges; it comes from the caller of
                    // ShowTooltip.
                    var range = this.BulletGraph.Ranges[index];

                    tooltipDataContext.Item = range;
                    tooltipDataContext.ItemName = range.Caption;
                    // Example: caption "Good", start 0, end 50 gives "Good: 0-50".
                    tooltipDataContext.Label = String.Format("{0}: {1}-{2}", range.Caption, range.StartValue.ToString(), range.EndValue.ToString());
                    tooltipDataContext.Outline = range.Outline;
                    tooltipDataContext.Thickness = range.StrokeThickness;
                    
                    // A range without its own brush takes the one at its index from the graph's
                    // RangeBrushes through GetBrushByIndex.
                    tooltipDataContext.Brush = range.Brush ?? this.BulletGraph.GetBrushByIndex(index, this.BulletGraph.RangeBrushes);
                    
                    break;

                case "value":
                    tooltipDataContext.Item = this.BulletGraph.Value;
                    tooltipDataContext.ItemName = this.BulletGraph.ValueName;
                    
                    // Example: ValueName "Sales" and Value 72 give "Sales: 72"; with a null name
                    // the label is just "72".
                    tooltipDataContext.Label = this.BulletGraph.ValueName != null ?
                        String.Format("{0}: {1}", this.BulletGraph.ValueName, this.BulletGraph.Value) :
                        this.BulletGraph.Value.ToString();

                    tooltipDataContext.Brush = this.BulletGraph.ValueBrush;
                    tooltipDataContext.Outline = this.BulletGraph.ValueOutline;
                    tooltipDataContext.Thickness = this.BulletGraph.ValueStrokeThickness;
                    
                    break;

                case "targetvalue":
                    tooltipDataContext.Item = this.BulletGraph.TargetValue;
                    tooltipDataContext.ItemName = this.BulletGraph.TargetValueName; 
                    
                    // Same rule as for the value: "name: value" when the name is set, otherwise
                    // only the value.
                    tooltipDataContext.Label = this.BulletGraph.TargetValueName != null ?
                        String.Format("{0}: {1}", this.BulletGraph.TargetValueName, this.BulletGraph.TargetValue) :
                        this.BulletGraph.TargetValue.ToString();

                    tooltipDataContext.Brush = this.BulletGraph.TargetValueBrush;
                    tooltipDataContext.Outline = this.BulletGraph.TargetValueOutline;
                    tooltipDataContext.Thickness = this.BulletGraph.TargetValueStrokeThickness;
                    
                    break;
            }

            return tooltipDataContext;
        }

        /// <summary>
        /// True once a template has supplied a root canvas; before that, the view's elements are
        /// not in the control's visual tree.
        /// </summary>
        public bool Ready()
        {
            return this.RootCanvas != null;
        }

        public System.Windows.Shapes.Path GetValuePath()
        {
            return this._valuePath;
        }

        public System.Windows.Shapes.Path GetTargetValuePath()
        {
            return this._targetValuePath;
        }

        public System.Windows.Shapes.Path GetScalePath()
        {
            return this._scalePath;
        }

        public System.Windows.Shapes.Path GetScaleBackgroundPath()
        {
            return this._scaleBackgroundPath;
        }

        /// <summary>
        /// Measures a copy of the block inside a new Grid, so the displayed label is left
        /// untouched. A default (0,0) size means no limit, and without a style the copy takes the
        /// graph's font settings.
        /// </summary>
        public Windows.Size GetLabelSize(TextBlock tb, Windows.Size availableSize = default(Windows.Size))
        {
            if (availableSize.Width == 0 && availableSize.Height == 0)
            {
                availableSize = new Windows.Size(double.PositiveInfinity, double.PositiveInfinity);
            }

            TextBlock lb = new TextBlock() { Text = tb.Text, Style = tb.Style };

            if (lb.Style == null)
            {
                lb.FontFamily = this.BulletGraph.FontFamily;
                lb.FontSize = this.BulletGraph.FontSize;
                lb.FontStretch = this.BulletGraph.FontStretch;
                lb.FontStyle = this.BulletGraph.FontStyle;
                lb.FontWeight = this.BulletGraph.FontWeight;
            }

            var grid = new UI.Grid() { Children = { lb } };
            grid.Measure(availableSize);
            return grid.DesiredSize;
        }

		/// <summary>
		/// Replaces any formatters set on the graph with new ones, loads the show delay and drops
		/// both timers.
		/// </summary>
		public void OnInit()
		{
            this.BulletGraph.RangeToolTipFormatter = new StringFormatter();
            this.BulletGraph.ValueToolTipFormatter = new StringFormatter();
            this.BulletGraph.TargetValueToolTipFormatter = new StringFormatter();
            this._showTooltipTimeout = this.BulletGraph.ShowToolTipTimeout;
            this._showTooltipTimer = null;
            this._hideTooltipTimer = null;
		}

		/// <summary>
		/// Invalidating the graph's measure makes WPF run layout again, and arrangement happens in
		/// that pass.
		/// </summary>
		public void ScheduleArrange()
		{
			this.BulletGraph.InvalidateMeasure();
		}
        
        /// <summary>
        /// Canvas.Left and Canvas.Top take effect because labels are children of PathCanvas.
        /// </summary>
        internal void PositionLabel(TextBlock tb, double x, double y)
        {
            Windows.Controls.Canvas.SetLeft(tb, x);
            Windows.Controls.Canvas.SetTop(tb, y);
        }

        internal void PositionDrawingCanvas(double x, double y)
        {
            Windows.Controls.Canvas.SetLeft(this.DrawingCanvas, x);
            Windows.Controls.Canvas.SetTop(this.DrawingCanvas, y);
        }

        internal void PositionTitlesCanvas(double x, double y)
        {
            Windows.Controls.Canvas.SetLeft(this.TitlesPanel, x);
            Windows.Controls.Canvas.SetTop(this.TitlesPanel, y);
        }

		public void ArrangeComplete()
		{

		}

		/// <summary>
		/// Gives each range path its list index as z-index, so later entries draw above earlier
		/// ones in RangeCanvas; the list is also kept as the export order.
		/// </summary>
		public void SetRangeRenderOrder(List<System.Windows.Shapes.Path> ranges)
		{
			_rangesInOrder = ranges;
			for (var i = 0; i < ranges.Count; i++)
			{
				Windows.Controls.Panel.SetZIndex(ranges[i], i);
			}
		}

		public System.Windows.Shapes.Path GetBackingPath() 
		{
			return _backingPath;
		}

		public System.Windows.Shapes.Path GetUnderlayPath() 
		{
			return _underlayPath;
		}

		public System.Windows.Shapes.Path GetOverlayPath() 
		{
			return _overlayPath;
		}

        /// <summary>
        /// A null brush clears the local value, so the foreground comes from the style or
        /// inheritance again.
        /// </summary>
        internal void SetTextBrush(TextBlock tb, System.Windows.Media.Brush b)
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
        /// Fill visual data with the current settings
        /// </summary>
        protected internal virtual void ExportViewShapes(MEui.BulletGraphVisualData bulletGraphVisualData)
        {
            // Each fixed path is wrapped with a fixed name; labels, tickmarks and ranges follow.
            bulletGraphVisualData.ScalePath = new Synetors.PathVisualData("Scale", this._scalePath);
            bulletGraphVisualData.TargetValuePath = new Synetors.PathVisualData("TargetValue", this._targetValuePath);
            bulletGraphVisualData.ValuePath = new Synetors.PathVisualData("Value", this._valuePath);
            bulletGraphVisualData.BackingPath = new Synetors.PathVisualData("Backing", this._backingPath);
            bulletGraphVisualData.OverlayPath = new Synetors.PathVisualData("Overlay", this._overlayPath);
            bulletGraphVisualData.UnderlayPath = new Synetors.PathVisualData("Underlay", this._underlayPath);

            bulletGraphVisualData.ScaleBackgroundPath = new Synetors.PathVisualData("ScaleBackground", this._scaleBackgroundPath);

            // labels
            foreach (TextBlock tb in this.PathCanvas.Children.OfType<TextBlock>())
            {
                // Font details are read from the text block itself, and they feed the label's
                // exported appearance.
                var fi = Synetors.FontUtil.GetFontInfo(tb, null);
                
                var lv = new MEui.LinearGraphScaleLabelVisualData();

                lv.LabelValue = tb.Text;
                lv.LabelPosition = new PointData(
                        Windows.Controls.Canvas.GetLeft(tb),
                        Windows.Controls.Canvas.GetTop(tb)
                    );
                // The size comes from GetLabelSize with no limit, that is, the label's natural
                // size.
                lv.LabelSize = SizeData.FromSize(this.GetLabelSize(tb));
                lv.Appearance = AppearanceHelper.FromTextElement(tb, fi);

                bulletGraphVisualData.ScaleLabels.Add(lv);
            }

            // Every path in PathCanvas is exported as a tickmark, including collapsed ones; only
            // ranges are filtered by visibility.
            foreach (var tickmark in this.PathCanvas.Children.OfType<System.Windows.Shapes.Path>())
            {
                var sv = new MEui.LinearGraphScaleTickmarkVisualData();

                sv.TickPath = new Synetors.PathVisualData("tickmarks", tickmark);
                bulletGraphVisualData.ScaleTickmarks.Add(sv);
            }

            // add ranges in the correct order
            foreach(var path in this._rangesInOrder)
            {
                // Collapsed ranges are skipped; the rest keep the order set by
                // SetRangeRenderOrder.
                if (path.Visibility == Windows.Visibility.Visible)
                {
                    var rv = new MEui.LinearGraphRangeVisualData();

                    var hdv = new PathVisualData("range", path);
                    rv.RangePath = hdv;


                    bulletGraphVisualData.Ranges.Add(rv);
                }
            }
        }

        /// <summary>
        /// Live updates
        /// </summary>
        internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Handles the event when <see cref="Synetors.Controls.Gauges.XamBulletGraph.RangeBrushes"/> is changed
        /// </summary>
        internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }

        /// <summary>
        /// Handles the event when <see cref="Synetors.Controls.Gauges.XamBulletGraph.RangeOutlines"/> is changed
        /// </summary>
        internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }

        /// <summary>
        /// Handles the event when <see cref="Synetors.Controls.Gauges.XamBulletGraph.ActualValueBrushes"/> is changed
        /// </summary>
        internal void OnActualValueBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }

        /// <summary>
        /// Handles the event when <see cref="Synetors.Controls.Gauges.XamBulletGraph.ActualValueOutlines"/> is changed
        /// </summary>
        internal void OnActualValueOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }

        /// <summary>
        /// Returns null when no tip context exists, such as before the first tip or after a hide;
        /// otherwise it returns a snapshot of the current tip.
        /// </summary>
        internal ToolTipInfo GetToolTipInfo()
        {
            return this.ToolTipContext != null ? new ToolTipInfo
            {
                Index = _tooltipIndex,
                Point = this._tooltipPoint,
                Type = this._tooltipType,
                DataContext = this.ToolTipContext
            } : null;
        }

        internal void PixelScalingRatioChanged()
        {
        }
	}
}
