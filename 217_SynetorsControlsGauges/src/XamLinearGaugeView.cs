using Synetors.Controls.Gauges.Primitives;
using Synetors.Controls.Gauges.VisualData;
namespace Synetors.Controls.Gauges
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Synetors;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Windows.Documents;
    using System.Windows.Interop;

    /// <summary>
    /// View for <see cref="XamLinearGauge"/> that provides WPF-specific rendering and behavior.
    /// </summary>
    public class XamLinearGaugeView
    {
        #region Member Variables

        #region Tooltips
        private string _tooltipType;
        private Point _tooltipPoint;
        private int _showTooltipTimeout;
        private EventHandler _showTooltipCallback;
        private EventHandler _hideTooltipCallback;
        private DispatcherTimer _showTooltipTimer;
        private DispatcherTimer _hideTooltipTimer;
        #endregion //Tooltips

        #region Rendering
        private Path _needlePath = new Path();
        private Path _scalePath = new Path();
        private Path _backingPath = new Path();
        private Path _overlayPath = new Path();
        private Path _underlayPath = new Path();
        private List<Path> _rangesInOrder;

        #endregion //Rendering

        private int _tooltipIndex = -1;
        private int _itemIndex = -1;

        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Creates a new container for <see cref="XamLinearGauge"/> relevant data.
        /// </summary>
        public XamLinearGaugeView(XamLinearGauge linearGauge)
        {
            // Layers are added to this canvas in PrepareLayout, so the canvases it adds must exist
            // before that call.
            this.DrawingCanvas = new Canvas();

            // Two auto-height rows give the titles panel room for a title and a subtitle; the text
            // blocks from TitleCreate are added to this grid.
            this.TitlesPanel = new Grid();
            this.TitlesPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.TitlesPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.PathCanvas = new Canvas();
            this.RangeCanvas = new Canvas();

            // PrepareLayout fixes the paint order of the layers: scale, ranges, underlay, labels
            // and ticks, needle, then overlay. Later children draw on top.
            this.PrepareLayout();

            // The popup's content control is not hit-testable, so a tooltip under the pointer
            // cannot take mouse events from the gauge.
            this.ToolTipPopup = new Popup
            {
                DataContext = new LinearGraphTooltipDataContext(),
                Child = new ContentControl()
                {
                    IsHitTestVisible = false,
                },
            };

            // The gauge is stored last, and nothing above reads it. OnInit and the tooltip methods
            // read it later and expect it to be set.
            this.LinearGauge = linearGauge;
        }
        #endregion //Constructor
        #region Members

        #region OnAttachedToUI

        /// <summary>
        /// Called to notify the view of attaching to the the <see cref="XamLinearGauge"/>'s UI.
        /// </summary>
        public void OnAttachedToUI()
        {
            // nothing to do currently
        }
        #endregion OnAttachedToUI

        #region OnDetachedFromUI

        /// <summary>
        /// Called to notify the view when it is about to be detached from the control's UI.
        /// </summary>
        public void OnDetachedFromUI()
        {
            // nothing to do currently
        }
        #endregion OnDetachedFromUI

        #region Properties

        #region LayoutRoot

        internal UIElement LayoutRoot { get; set; }
        #endregion //LayoutRoot

        #region RootCanvas

        internal Canvas RootCanvas { get; set; }
        #endregion // RootCanvas

        #region TitlesPanel

        internal Grid TitlesPanel { get; set; }
        #endregion // TitlesPanel

        #region RangeCanvas
        private Canvas RangeCanvas { get; set; }
        #endregion // RangeCanvas

        #region PathCanvas
        private Canvas PathCanvas { get; set; }
        #endregion // PathCanvas

        #region DrawingCanvas

        internal Canvas DrawingCanvas { get; set; }
        #endregion //DrawingCanvas

        #region LinearGauge

        /// <summary>
        /// Gets the <see cref="XamLinearGauge"/> instance which is associated with the standard view.
        /// </summary>
        protected XamLinearGauge LinearGauge { get; set; }
        #endregion //LinearGauge

        #endregion //Properties

        #region Methods
        #region Label Methods
        #region LabelActivate
        /// <summary>
        /// Not used in WPF.
        /// </summary>
        public void LabelActivate(TextBlock tb)
        {
            tb.Visibility = Visibility.Visible;
        }
        #endregion //LabelActivate

        #region LabelDeactivate
        /// <summary>
        /// Not used in WPF.
        /// </summary>
        public void LabelDeactivate(TextBlock tb)
        {
            tb.Visibility = Visibility.Collapsed;
        }
        #endregion //LabelDeactivate

        #region LabelDestroy
        /// <summary>
        /// Not used in WPF.
        /// </summary>
        public void LabelDestroy(TextBlock tb)
        {
            PathCanvas.Children.Remove(tb);
        }
        #endregion //LabelDestroy

        #region LabelCreate
        /// <summary>
        /// Creates a new instance of a label and returns an object.
        /// </summary>
        public TextBlock LabelCreate()
        {
            TextBlock p = new TextBlock();
            this.PathCanvas.Children.Add(p);
            return p;
        }
        #endregion //LabelCreate
        #endregion //Label Methods

        #region Title
        #region TitleActivate
        /// <summary>
        /// Makes the title text block visible.
        /// </summary>
        public void TitleActivate(TextBlock tb)
        {
            tb.Visibility = Visibility.Visible;
        }
        #endregion //TitleActivate

        #region TitleDeactivate
        /// <summary>
        /// Makes the title text block not visible.
        /// </summary>
        public void TitleDeactivate(TextBlock tb)
        {
            tb.Visibility = Visibility.Collapsed;
        }
        #endregion //TitleDeactivate

        #region TitleDestroy
        /// <summary>
        /// Removes the specified text block from the titles panel.
        /// </summary>
        public void TitleDestroy(TextBlock tb)
        {
            this.TitlesPanel.Children.Remove(tb);
        }
        #endregion //TitleDestroy

        #region TitleCreate
        /// <summary>
        /// Creates a new instance of a text block and returns an object.
        /// </summary>
        public TextBlock TitleCreate()
        {
            TextBlock p = new TextBlock();
            this.TitlesPanel.Children.Add(p);
            return p;
        }
        #endregion //TitleCreate

        #endregion //Title

        #region Path

        #region PathActivate
        /// <summary>
        /// Makes the specified path visible.
        /// </summary>
        public void PathActivate(Path p)
        {
            p.Visibility = Visibility.Visible;
        }
        #endregion //PathActivate

        #region PathDeactivate
        /// <summary>
        /// Not used in WPF.
        /// </summary>
        public void PathDeactivate(Path p)
        {
            p.Visibility = Visibility.Collapsed;
        }
        #endregion //PathDeactivate

        #region PathDestroy
        /// <summary>
        /// Removes the specified path from the path canvas.
        /// </summary>
        public void PathDestroy(Path p)
        {
            PathCanvas.Children.Remove(p);
        }
        #endregion //PathDestroy

        #region PathCreate
        /// <summary>
        /// Creates a new instance of a path and returns an object.
        /// </summary>
        public Path PathCreate()
        {
            Path p = new Path();
            this.PathCanvas.Children.Add(p);
            return p;
        }
        #endregion //PathCreate

        #endregion //Path

        #region Range Path

        /// <summary>
        /// Makes the passed in range visible.
        /// </summary>
        public void RangePathActivate(Path p)
        {
            p.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Unused in WPF.
        /// </summary>
        public void RangePathDeactivate(Path p)
        {
            p.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Removes the specified path from the container.
        /// </summary>
        public void RangePathDestroy(Path p)
        {
            this.RangeCanvas.Children.Remove(p);
        }
        /// <summary>
        /// Creates a new instance of a path and returns an object.
        /// </summary>
        public Path RangePathCreate()
        {
            Path p = new Path();
            this.RangeCanvas.Children.Add(p);
            return p;
        }

        #endregion //Path
        #region PrepareLayout
        private void PrepareLayout()
        {
            // create the various layers of the gauge
            this.DrawingCanvas.Children.Add(this._scalePath);
            // Ranges live in their own canvas, so the Z-index set by SetRangeRenderOrder only
            // orders ranges among themselves.
            this.DrawingCanvas.Children.Add(this.RangeCanvas);
            this.DrawingCanvas.Children.Add(this._underlayPath);
            // Scale labels and tick paths share PathCanvas; ExportViewShapes tells them apart by
            // element type.
            this.DrawingCanvas.Children.Add(this.PathCanvas);            
            this.DrawingCanvas.Children.Add(this._needlePath);
            this.DrawingCanvas.Children.Add(this._overlayPath);

            // defaults - there is no need to expose these
            this._needlePath.StrokeLineJoin = PenLineJoin.Round;
        }
        #endregion //PrepareLayout
        /// <summary>
        /// Children are cleared from the previous root canvas so the shared layer elements can be
        /// added to a new template root; a WPF element can have only one visual parent.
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
        #region OnTemplateProvided
        /// <summary>
        /// Method used to apply the <see cref="XamLinearGauge.Template"/> visual tree which may be defined in
        /// a XAML style or specified via the <see cref="XamLinearGaugeView.OnTemplateProvided"/> method.
        /// </summary>
        /// <param name="getTemplateChild">A delegate reference which may be invoked to search within a given
        /// visual tree for a particular named child element.</param>
        /// <remarks>
        /// <para class="body">
        /// The delegate provided expects a single argument - the string name of the templatechild to locate.
        /// </para>
        /// </remarks>
        public virtual void OnTemplateProvided(Func<string, DependencyObject> getTemplateChild)
        {
            // This runs before the template children are looked up, so a second template never
            // finds the layers still parented to the old root.
            ClearRootChildren();

            // fetch the template child by its key
            this.RootCanvas = getTemplateChild("RootCanvas") as Canvas;
            // attempt to get the UIElement layout root for hosting other elements within the visual tree
            this.LayoutRoot = getTemplateChild("Root") as UIElement;

            // A template with no element named "Root" falls back to the root canvas, which may
            // itself be null.
            if (this.LayoutRoot == null)
                this.LayoutRoot = this.RootCanvas;

            // only proceed if the root canvas was available
            if (this.RootCanvas != null)
            {
                // The backing path is added first so it draws beneath the drawing canvas, and the
                // titles draw above everything.
                this.RootCanvas.Children.Add(this._backingPath);
                this.RootCanvas.Children.Add(this.DrawingCanvas);
                this.RootCanvas.Children.Add(this.TitlesPanel);
            }
        }
        #endregion // OnTemplateProvided

        #region Tooltips

        #region Brushes

        #endregion

        #region Properties

        private Popup ToolTipPopup { get; set; }

        /// <summary>
        /// Gets or sets the data context for the current active tooltip on the gauge.
        /// </summary>
        protected LinearGraphTooltipDataContext ToolTipContext { get; set; }

        /// <summary>
        /// Gets or sets whether the ToolTip is currently visible on the gauge.
        /// </summary>
        protected bool ToolTipVisible { get; set; }

        /// <summary>
        /// Gets or sets whether showing the ToolTip on the gauge is pending.
        /// </summary>
        protected bool ToolTipShowPending { get; set; }

        #endregion

        #region Methods

        #region Show/HideTooltip

        internal void ShowTooltip(Point p, object data, int index, string type)
        {
            // The arguments are packed into an array so the timer callback can pass them to
            // UpdateTooltip as one state object.
            var objects = new[] { p, data, index, type };
            // ResetTooltip runs before the new timer is made. It cancels any pending show and
            // closes a visible tooltip, and in that second case it halves the delay.
            this.ResetTooltip();

            this._showTooltipTimer = new DispatcherTimer();
            // The callback stops its own timer first, so the tooltip is shown once per ShowTooltip
            // call.
            this._showTooltipCallback = delegate
            {
                this._showTooltipTimer.Stop();
                this.UpdateTooltip(objects);
            };

            this._showTooltipTimer.Tick += this._showTooltipCallback;
            // The delay is _showTooltipTimeout in milliseconds. It is half the gauge's
            // ShowToolTipTimeout when a tooltip was open, for example 200 becomes 100, and the
            // full value otherwise.
            this._showTooltipTimer.Interval = TimeSpan.FromMilliseconds(this._showTooltipTimeout);
            this._showTooltipTimer.Start();

            this.ToolTipShowPending = true;
        }

        internal void HideTooltip()
        {
            // Unlike ResetTooltip, this path also clears the show callback.
            if (this.ToolTipShowPending)
            {
                if (this._showTooltipTimer != null)
                {
                    this._showTooltipTimer.Stop();
                    this._showTooltipTimer.Tick -= this._showTooltipCallback;
                    this._showTooltipCallback = null;
                    this._showTooltipTimer = null;
                }

                this.ToolTipShowPending = false;
            }

            // _hideTooltipTimer is set whenever ToolTipVisible is true, because UpdateTooltip sets
            // both together.
            if (this.ToolTipVisible)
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
            }

            // After a hide, the next tooltip waits the full timeout again and no longer uses the
            // halved value from ResetTooltip.
            this._showTooltipTimeout = this.LinearGauge.ShowToolTipTimeout;
        }

        private void ResetTooltip()
        {
            if (this.ToolTipShowPending)
            {
                if (this._showTooltipTimer != null)
                {
                    this._showTooltipTimer.Stop();
                    this._showTooltipTimer.Tick -= this._showTooltipCallback;
                    this._showTooltipTimer = null;
                }

                this.ToolTipShowPending = false;
            }

            if (this.ToolTipVisible)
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

                // Cut timeout in half if we're already showing a tooltip
                this._showTooltipTimeout = this.LinearGauge.ShowToolTipTimeout / 2;
            }
        }

        /// <summary>
        /// The state is the array built in ShowTooltip: point, mouse event args, item index and
        /// type string. The second element must be MouseEventArgs or the cast throws.
        /// </summary>
        private void UpdateTooltip(object state)
        {
            var data = (object[])state;
            this._tooltipPoint = (Point)data[0];
            var current = data[1];
            var index = this._tooltipIndex = (int)data[2];
            // _tooltipType is assigned here before the comparison below, so the type test is
            // always false. Only an index change sets forceUpdate.
            var currentType = this._tooltipType = (string)data[3];
            var forceUpdate = false;
            if (currentType != this._tooltipType || this._itemIndex != index)
            {
                this._tooltipType = currentType;
                this._itemIndex = index;
                forceUpdate = true;
            }

            var args = (MouseEventArgs)current;
            
            var source = args.Source as UIElement;
            this.ToolTipPopup.PlacementTarget = args.Source as UIElement;
            this.ToolTipPopup.Placement = PlacementMode.Custom;
            // The delegate is combined with the existing one on every update, so placePopup is
            // appended again each time a tooltip is shown.
            this.ToolTipPopup.CustomPopupPlacementCallback = this.ToolTipPopup.CustomPopupPlacementCallback + this.placePopup;
            this.ToolTipPopup.AllowsTransparency = true;

            // test against ToolTipData instead of _tooltipItem which may not exist for linear
            bool shouldUpdate = !this.ToolTipPopup.IsOpen && this.RetorneVooltip(currentType) != null;

            // update the tootip data context to match the series and index that we are tooltipping
            this.ToolTipContext = this.RetorneVooltipContext(currentType, index);

            var toolTipControl = (ContentControl)this.ToolTipPopup.Child;

            // ToolTipContext is never null here, because RetorneVooltipContext always returns a
            // new object. Item stays null for any type other than "range" or "needle".
            bool hasValidToolTipData = this.RetorneVooltip(currentType) != null && this.ToolTipContext.Item != null;
            // && binds tighter than ||, so a new index forces the content refresh even when the
            // popup is already open.
            if (shouldUpdate && hasValidToolTipData || forceUpdate)
            {
                // once we have a new tooltip context, we can set data context to update properly
                this.ToolTipPopup.DataContext = this.ToolTipContext;

                this.UpdateToolTipContent(toolTipControl, this.ToolTipContext, currentType);
                // since tooltips are new for each series it needs to be updated in case the series does not have one
                // so that it will not use the last series single visible tooltip
                this.ToolTipPopup.UpdateLayout();
                this.ToolTipPopup.IsOpen = true;

                // Measuring with infinite space fills in DesiredSize, which the offset calculation
                // below depends on.
                this.EnsureTooltipMeasured(toolTipControl);
            }

            // Required to flip tool tip around window from any corner
            Point mouseLoc = args.GetPosition(source);
            // The tooltip is placed 15 pixels right of and below the pointer, in coordinates
            // relative to the event source.
            double toolTipX = mouseLoc.X + 15;
            double toolTipY = mouseLoc.Y + 15;

            double xOffSet = 0, yOffSet = 0;
            try
            {
                // Window.GetWindow returns null for a gauge hosted outside a WPF window, and the
                // main window is used instead. If both are unavailable, the catch below falls back
                // to no horizontal shift.
                var parentWindow = Window.GetWindow(args.Source as DependencyObject) ?? Application.Current.MainWindow;
                Size window = parentWindow.RenderSize;
                if (mouseLoc.Y < toolTipControl.DesiredSize.Height)
                {
                    // Near the top edge and close to the right edge, the downward offset is
                    // reduced from 15 to 10.
                    if (mouseLoc.X > window.Width - toolTipControl.DesiredSize.Width)
                    {
                        toolTipY = mouseLoc.Y + 10;
                    }
                }

                yOffSet = Math.Max(0, toolTipY);
                // The horizontal shift is however far the tooltip would extend past the window's
                // right edge. Example: pointer x 900 gives toolTipX 915; with width 200 and a
                // window 1000 wide the shift is 115, so the tooltip starts at 800.
                xOffSet = Math.Max(0, toolTipX + toolTipControl.DesiredSize.Width - window.Width);
            }
            catch
            {
                xOffSet = 0;
                yOffSet = toolTipY;
            }

            this.ToolTipPopup.HorizontalOffset = toolTipX - xOffSet;
            this.ToolTipPopup.VerticalOffset = yOffSet;

            this.ToolTipVisible = true;
            this.ToolTipShowPending = false;

            this._hideTooltipCallback = delegate
            {
                this._hideTooltipTimer.Stop();
                this.HideTooltip();
            };

            this._hideTooltipTimer = new DispatcherTimer();
            // The tooltip closes by itself after ten times the show timeout; a 400 ms timeout
            // gives 4 seconds.
            this._hideTooltipTimer.Interval = TimeSpan.FromMilliseconds(10 * this.LinearGauge.ShowToolTipTimeout);
            this._hideTooltipTimer.Tick += this._hideTooltipCallback;
            this._hideTooltipTimer.Start();
        }

        /// <summary>
        /// Callback function for positioning a tooltip to the top left corner.
        /// </summary>
        /// <param name="popupSize"><see cref="Size"/></param>
        /// <param name="targetSize"><see cref="Size"/> of target element.</param>
        /// <param name="p">Desired <see cref="Point"/> relative to the target element.</param>
        /// <returns><see cref="CustomPopupPlacement"/></returns>
        private CustomPopupPlacement[] placePopup(Size popupSize, Size targetSize, Point p)
        {
            // Every placement puts the popup at the target's origin, so only HorizontalOffset and
            // VerticalOffset set in UpdateTooltip decide where it appears.
            CustomPopupPlacement cpp = new CustomPopupPlacement(new Point(0, 0), PopupPrimaryAxis.Horizontal);
            return new CustomPopupPlacement[] { cpp };
        }

        /// <summary>
        /// Measures the available space for the tooltip.
        /// </summary>
        private void EnsureTooltipMeasured(ContentControl toolTipControl)
        {
            Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
            toolTipControl.Measure(size);
        }
        #endregion // Show/HideTooltip

        #region PointToClient

        /// <summary>
        /// Converts the points supplied back to a local client position
        /// </summary>
        internal Point PointToClient(MouseEventArgs args)
        {
            // Positions are relative to the drawing canvas, which PositionDrawingCanvas may shift
            // inside the root canvas.
            return args.GetPosition(this.DrawingCanvas);
        }

        #endregion // PointToClient

        #region UpdateToolTipContent
        private void UpdateToolTipContent(ContentControl toolTipControl, LinearGraphTooltipDataContext dc, string tooltipType)
        {
            // Tooltip template will either be a string, or a UIElement or template
            object tooltipTemplate = this.RetorneVooltip(tooltipType);

            // If it's a Template or a UIElement, we can directly assign it
            if (tooltipTemplate != null && (tooltipTemplate is UIElement || tooltipTemplate is DataTemplate))
            {
                // Don't set the template if it's the same as what we have currently
                if (toolTipControl.Content != tooltipTemplate)
                {
                    // We can't set a resource as the content since it logically belongs
                    // to the host window, so we have to load the template into a
                    // new instance
                    if (tooltipTemplate is DataTemplate)
                        tooltipTemplate = ((DataTemplate)tooltipTemplate).LoadContent();

                    // A UIElement used directly as content can only have one parent at a time. A
                    // DataTemplate gets a fresh instance each time the content changes.
                    toolTipControl.Content = tooltipTemplate as UIElement;
                }
            }
            else if (tooltipTemplate is string)
            {
                // If it's a string, then create use the XamLinearGauge Formatter to build
                // a new formatted string and assign that as the content
                StringFormatter formatter = this.RetorneVooltipFormatter(tooltipType);
                // With a null item, as for an unknown type, the previous content is left in place.
                if (formatter != null && dc.Item != null)
                {
                    // Update the format before using it - if the format string changed we
                    // want to see it next time you hover over the same item
                    formatter.FormatString = tooltipTemplate as string;
                    toolTipControl.Content = formatter.Format(dc);
                }
            }
        }

        #region RetorneVooltip
        /// <summary>
        /// Returns the object value that is the tooltip specified for the data item located at the provided index.
        /// </summary>
        private object RetorneVooltip(string tooltipType)
        {
            // Only "range" and "needle" are recognised; any other string gives null, and in that
            // case no tooltip content is set.
            switch (tooltipType)
            {
                case "range":
                    return this.LinearGauge.RangeToolTip;
                case "needle":
                    return this.LinearGauge.NeedleToolTip;
            }

            return null;
        }
        #endregion // RetorneVooltip

        #region RetorneVooltipFormatter
        /// <summary>
        /// Returns the string format specified for the tooltip at the given index.
        /// </summary>
        private StringFormatter RetorneVooltipFormatter(string tooltipType)
        {
            switch (tooltipType)
            {
                case "range":
                    return this.LinearGauge.RangeToolTipFormatter;
                case "needle":
                    return this.LinearGauge.NeedleToolTipFormatter;
            }

            return null;
        }
        #endregion // RetorneVooltipFormatter

        #region RetorneVooltipContext

        /// <summary>
        /// Creates a new <see cref="LinearGraphTooltipDataContext"/> object with the appropriate data set based
        /// on the given series and index of item.
        /// </summary>
        private LinearGraphTooltipDataContext RetorneVooltipContext(string tooltipType, int index)
        {
            var context = new LinearGraphTooltipDataContext();
            string ttType = tooltipType;
            switch (ttType)
            {
                case "range":
                    // The index must be valid for the gauge's Ranges, or the indexer throws.
                    var range = this.LinearGauge.Ranges[index];
                    context.Item = range;
                    context.ItemName = range.Caption;
                    context.Label = range.Caption + ": " + range.StartValue.ToString() + "-" + range.EndValue.ToString();
                    context.Outline = range.Outline;
                    context.Thickness = range.StrokeThickness;
                    // If the range has no brush of its own, the brush at its position in
                    // RangeBrushes is used.
                    context.Brush = (range.Brush != null) ? range.Brush : this.LinearGauge.GetBrushByIndex(index, this.LinearGauge.RangeBrushes);
                    break;
                case "needle":
                    context.Item = this.LinearGauge.Value;
                    context.ItemName = this.LinearGauge.NeedleName;
                    // With no needle name the label is just the value; otherwise it reads "name:
                    // value".
                    context.Label = (this.LinearGauge.NeedleName != null) ? string.Format("{0}: {1}", this.LinearGauge.NeedleName, this.LinearGauge.Value) : this.LinearGauge.Value.ToString();
                    context.Brush = this.LinearGauge.NeedleBrush;
                    context.Outline = this.LinearGauge.NeedleOutline;
                    context.Thickness = this.LinearGauge.NeedleStrokeThickness;
                    break;
            }

            return context;
        }
        #endregion // RetorneVooltipContext

        #endregion // UpdateToolTipContent

        #endregion // Methods
        #endregion //Tooltips

        #region Ready
        /// <summary>
        /// Returns true if the gauge is ready for rendering pixels; false if gauge geometry is on the main thread only.
        /// </summary>
        public bool Ready()
        {
            // Rendering needs a root canvas, which exists only after a template that contains
            // "RootCanvas" has been applied.
            return this.RootCanvas != null;
        }
        #endregion //Ready

        #region GetNeedlePath
        /// <summary>
        /// Returns a reference to the needle drawing surface.
        /// </summary>
        public Path GetNeedlePath()
        {
            return this._needlePath;
        }
        #endregion GetNeedlePath

        #region GetScalePath
        /// <summary>
        /// Returns a reference to the scale drawing surface.
        /// </summary>
        public Path GetScalePath()
        {
            return this._scalePath;
        }
        #endregion //GetScalePath

        #region GetLabelSize
        /// <summary>
        /// Returns the size of the text block when measured.
        /// </summary>
        public Size GetLabelSize(TextBlock tb, Size availableSize = default(Size))
        {
            // The popup renderer wants to measure the label before it
            // attaches it the visual tree (for various reasons), so
            // it needs to create a fake proxy to measure with if the 
            // available size was not specified
            if (availableSize.Width == 0 && availableSize.Width == 0)
            {
                // Width is tested twice, so the Height of the given size is never checked. A size
                // with zero width is replaced by infinity in both directions.
                availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
            }

            // The label is measured through a separate proxy, which avoids adding the text block
            // to a second parent and works even before the label is in the tree.
            TextBlock proxy = new TextBlock()
            {
                Text = tb.Text,
                Style = tb.Style
            };

            // the proxy only copies the Text and Style explcitly. If no Style
            // exists then we need to make sure the font-related properties are
            // set correctly since they are inherited from the template
            if (proxy.Style == null)
            {
                // Without a style, the proxy has no inherited fonts of its own, so it takes the
                // gauge's fonts to measure the same as the real label.
                proxy.FontFamily = this.LinearGauge.FontFamily;
                proxy.FontSize = this.LinearGauge.FontSize;
                proxy.FontStretch = this.LinearGauge.FontStretch;
                proxy.FontStyle = this.LinearGauge.FontStyle;
                proxy.FontWeight = this.LinearGauge.FontWeight;
            }

            Grid container = new Grid
            {
                Children = { proxy }
            };
            // Measuring the proxy inside a grid yields its desired size without it ever being
            // displayed.
            container.Measure(availableSize);
            return container.DesiredSize;
        }
        #endregion //GetLabelSize

        #region OnInit
        /// <summary>
        /// Called by <see cref="XamLinearGauge"/> to notify the view that its instance has been initialized.
        /// </summary>
        public void OnInit()
        {
            // Each formatter is created once here. UpdateToolTipContent replaces its FormatString
            // before each use.
            this.LinearGauge.RangeToolTipFormatter = new StringFormatter();
            this.LinearGauge.NeedleToolTipFormatter = new StringFormatter();
            this._showTooltipTimeout = this.LinearGauge.ShowToolTipTimeout;
            this._showTooltipTimer = null;
            this._hideTooltipTimer = null;
        }
        #endregion //OnInit

        #region ScheduleArrange
        /// <summary>
        /// Used to layout items within the extent of the canvas.
        /// </summary>
        public void ScheduleArrange()
        {
            this.LinearGauge.InvalidateMeasure();
        }
        #endregion //ScheduleArrange

        #region PositionLabel
        /// <summary>
        /// Methods to set the position of labels.
        /// </summary>
        internal void PositionLabel(TextBlock tb, double x, double y)
        {
            Canvas.SetLeft(tb, x);
            Canvas.SetTop(tb, y);
        }
        #endregion //PositionLabel

        #region PositionDrawingCanvas
        /// <summary>
        /// Used to position the drawing surface on the canvas.
        /// </summary>
        internal void PositionDrawingCanvas(double x, double y)
        {
            Canvas.SetLeft(this.DrawingCanvas, x);
            Canvas.SetTop(this.DrawingCanvas, y);
        }
        #endregion //PositionDrawingCanvas

        #region PositionTitlesCanvas
        /// <summary>
        /// Used to position the titles canvas with the titles.
        /// </summary>
        internal void PositionTitlesCanvas(double x, double y)
        {
            Canvas.SetLeft(this.TitlesPanel, x);
            Canvas.SetTop(this.TitlesPanel, y);
        }
        #endregion //PositionTitlesCanvas

        #region ArrangeComplete
        /// <summary>
        /// Placeholder - not used in WPF.
        /// </summary>
        public void ArrangeComplete()
        {
			// unused in WPF
		}
        #endregion // ArrangeComplete

        #region SetRangeRenderOrder
        /// <summary>
        /// Sets the Z-index of ranges based on the render order of the gauge ranges collection.
        /// </summary>
        public void SetRangeRenderOrder(List<Path> ranges)
        {
            this._rangesInOrder = ranges;
            // A range's Z-index equals its position in the list, so later ranges draw over earlier
            // ones. The list is also kept for ExportViewShapes, which relies on it.
            for (var i = 0; i < ranges.Count; i++) {
                // Set the Z-index to be the same as the index of the gauge range
                Canvas.SetZIndex(ranges[i], i);
            }
        }
        #endregion // SetRangeRenderOrder

        #region SetNeedlesRenderOrder
        /// <summary>
        /// Sets the Z-index of needles based on the render order of the gauge needles collection.
        /// </summary>
        public void SetNeedlesRenderOrder(List<Path> needles)
        {
            for (var i = 0; i < needles.Count; i++) {
                // Set the Z-index to be the same as the index of the gauge needle
                Canvas.SetZIndex(needles[i], i);
            }
        }
        #endregion // SetNeedlesRenderOrder

        #region GetBackingPath
        /// <summary>
        /// Returns the backing path.
        /// </summary>
        public Path GetBackingPath()
        {
            return this._backingPath;
        }
        #endregion //GetBackingPath

        #region GetUnderlayPath
        /// <summary>
        /// Returns the underlay path.
        /// </summary>
        public Path GetUnderlayPath()
        {
            return this._underlayPath;
        }
        #endregion //GetUnderlayPath

        #region GetOverlayPath
        /// <summary>
        /// Returns the overlay path.
        /// </summary>
        public Path GetOverlayPath()
        {
            return this._overlayPath;
        }
        #endregion //GetOverlayPath

        #region SetTextBrush
        /// <summary>
        /// Safely sets the foreground brush for the element, allowing it to be
        /// inherited if no local value was specified.
        /// </summary>
        internal void SetTextBrush(TextBlock tb, Brush b)
        {
            // A null brush clears the local value, so the text falls back to the inherited
            // Foreground instead of turning transparent.
            if (b != null)
            {
                tb.Foreground = b;
                return;
            }

            tb.ClearValue(TextBlock.ForegroundProperty);
        }
        #endregion // SetTextBrush
        #endregion //Methods

        #region Serialization

        #region ExportViewShapes

        /// <summary>
        /// Used to export view shapes for image server data generation.  Do not use.
        /// </summary>
        protected internal virtual void ExportViewShapes(LinearGaugeVisualData linearGaugeVisualData)
        {
            linearGaugeVisualData.ScalePath = new PathVisualData("Scale", _scalePath);
            linearGaugeVisualData.NeedlePath = new PathVisualData("Needle", _needlePath);
            linearGaugeVisualData.BackingPath = new PathVisualData("Backing", _backingPath);
            linearGaugeVisualData.OverlayPath = new PathVisualData("Overlay", _overlayPath);
            linearGaugeVisualData.UnderlayPath = new PathVisualData("Underlay", _underlayPath);

            // Only text blocks in PathCanvas, which are the scale labels, are exported. Title
            // blocks in TitlesPanel are left out.
            foreach (TextBlock block in this.PathCanvas.Children.OfType<TextBlock>())
            {
                FontInfo finfo = FontUtil.GetFontInfo(block);
                LinearGraphScaleLabelVisualData graphScaleLabelVisualData = new LinearGraphScaleLabelVisualData();
                graphScaleLabelVisualData.LabelValue = block.Text;
                graphScaleLabelVisualData.LabelPosition = new PointData(Canvas.GetLeft(block), Canvas.GetTop(block));
                // The label size is measured again at infinite size, not taken from the laid-out
                // element.
                graphScaleLabelVisualData.LabelSize = SizeData.FromSize(GetLabelSize(block));
                graphScaleLabelVisualData.Appearance = AppearanceHelper.FromTextElement(block, finfo);
                linearGaugeVisualData.ScaleLabels.Add(graphScaleLabelVisualData);
            }

            foreach (Path path in this.PathCanvas.Children.OfType<Path>())
            {
                LinearGraphScaleTickmarkVisualData graphScaleTickmarkVisualData = new LinearGraphScaleTickmarkVisualData();
                graphScaleTickmarkVisualData.TickPath = new PathVisualData("tickmarks", path);
                linearGaugeVisualData.ScaleTickmarks.Add(graphScaleTickmarkVisualData);
            }

            // _rangesInOrder must have been set by SetRangeRenderOrder before export, because a
            // null list throws here. Hidden ranges are skipped.
            foreach (var path in this._rangesInOrder)
            {
                if (path.Visibility == Visibility.Visible)
                {
                    var range = new LinearGraphRangeVisualData();
                    var rangePath = new PathVisualData("range", path);
                    range.RangePath = rangePath;
                    linearGaugeVisualData.Ranges.Add(range);
                }
            }
        }
        #endregion // ExportViewShapes

        #region OnBrushChanged

        internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
        {
        }
        #endregion // OnBrushChanged

        #region OnRangeBrushesChanged

        internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }
        #endregion // OnRangeBrushesChanged

        #region OnRangeOutlinesChanged
        internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }
        #endregion // OnRangeOutlinesChanged

        #region OnNeedleBrushesChanged
        internal void OnNeedleBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }
        #endregion // OnNeedleBrushesChanged

        #region OnNeedleOutlinesChanged
        internal void OnNeedleOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
        }
        #endregion // OnNeedleOutlinesChanged

        #endregion //Serialization

        #region GetToolTipInfo

        internal ToolTipInfo GetToolTipInfo()
        {
            var tooltipContext = this.ToolTipContext;
            if (tooltipContext == null)
                return null;

            // Returns null when no tooltip context exists, which is the state whenever no tooltip
            // is showing.
            return new ToolTipInfo { Index = this._tooltipIndex, Point = this._tooltipPoint, Type = _tooltipType, DataContext = tooltipContext };
        }
        #endregion //GetToolTipInfo

        #region PixelScalingRatioChanged
        internal void PixelScalingRatioChanged()
        {
        }
        #endregion // PixelScalingRatioChanged            
        #endregion //Members
    }
}
