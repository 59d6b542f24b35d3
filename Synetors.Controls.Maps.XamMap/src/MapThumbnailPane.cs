/*
 * Draws a small overview of a XamMap and lets the user pan it by dragging. Three paths sit on a
 * canvas placed inside the template's content presenter: the world rectangle, the map's current
 * window, and a zoom preview. Update builds a scale-and-offset matrix that fits the map's
 * ActualWorldRect into the canvas, and uses it to position the world and window shapes. Mouse
 * handlers run the inverse matrix to turn canvas points into world points for Map.WindowCenter,
 * and Escape during a drag restores the centre saved at the press. The map is found by walking the
 * LogicalParent chain, and nothing is positioned until the template has supplied a presenter and
 * the canvas has a real size.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a <see cref="XamMap"/> thumbnail.
    /// </summary>
    [TemplatePart(Name = ContentPresenterName, Type = typeof(ContentPresenter))]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Panning", GroupName = "ActionStates")]
    [TemplateVisualState(Name = "Idle", GroupName = "ActionStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [StyleTypedProperty(Property = "WorldStyle", StyleTargetType = typeof(Path))]
    [StyleTypedProperty(Property = "WindowStyle", StyleTargetType = typeof(Path))]
    [StyleTypedProperty(Property = "PreviewStyle", StyleTargetType = typeof(Path))]
    public sealed class MapThumbnailPane : ContentControl, ILogicalObject
    {
        #region Static Fields

        /// <summary>
        /// Visual state names passed to VisualStateManager; they must match the TemplateVisualState
        /// attributes on the class for the template's storyboards to be found.
        /// </summary>
        private static readonly string NormalState = "Normal";

        private static readonly string MouseOverState = "MouseOver";

        private static readonly string PanningState = "Panning";

        private static readonly string IdleState = "Idle";

        private static readonly string FocusedState = "Focused";

        private static readonly string UnfocusedState = "Unfocused";

        #endregion

        #region Public Fields

        /// <summary>
        /// Template part looked up in OnApplyTemplate; if the template lacks it, ContentPresenter
        /// becomes null, no canvas is shown and mouse input is ignored.
        /// </summary>
        public const string ContentPresenterName = "RootElement";

        /// <summary>
        /// Registered with no default value; the change callback copies each new brush onto
        /// worldPath.Fill.
        /// </summary>
        public static readonly DependencyProperty WorldBackgroundProperty = DependencyProperty.Register("WorldBackground", typeof(Brush), typeof(MapThumbnailPane), new PropertyMetadata(OnWorldBackgroundChanged));

        public static readonly DependencyProperty WorldStyleProperty = DependencyProperty.Register("WorldStyle", typeof(Style), typeof(MapThumbnailPane), new PropertyMetadata(null, OnWorldStyleChanged));

        public static readonly DependencyProperty WindowStyleProperty = DependencyProperty.Register("WindowStyle", typeof(Style), typeof(MapThumbnailPane), new PropertyMetadata(null, OnWindowStyleChanged));

        public static readonly DependencyProperty PreviewStyleProperty = DependencyProperty.Register("PreviewStyle", typeof(Style), typeof(MapThumbnailPane), new PropertyMetadata(null, OnPreviewStyleChanged));

        /// <summary>
        /// The change callback copies each new cursor onto the control's own Cursor, so it applies
        /// whenever the pointer is over the pane.
        /// </summary>
        public static readonly DependencyProperty DragCursorProperty = DependencyProperty.Register("DragCursor", typeof(Cursor), typeof(MapThumbnailPane), new PropertyMetadata(Cursors.Hand, OnDragCursorChanged));

        #endregion

        #region Private Fields

        private ContentPresenter contentPresenter;

        /// <summary>
        /// Start of the chain that the Map property walks; changing it through the property moves
        /// the map event subscriptions.
        /// </summary>
        private ILogicalObject logicalParent;

        /// <summary>
        /// Control that had focus inside the map when a drag began; focus goes back to it when the
        /// drag ends or is cancelled, then it is cleared.
        /// </summary>
        private Control focussedElement;

        /// <summary>
        /// True from a successful CaptureMouse until capture is lost; MouseMove and Escape handling
        /// only act while it is set.
        /// </summary>
        private bool isMouseCaptured;

        /// <summary>
        /// Created once, the first time a non-null presenter is assigned, and reused if the
        /// template is applied again.
        /// </summary>
        private Canvas RootCanvas;

        /// <summary>
        /// World-to-canvas transform with uniform scale in M11/M22 and a translation; rebuilt by
        /// Update and inverted by the mouse handlers.
        /// </summary>
        private Matrix matrix;

        private Path worldPath;

        /// <summary>
        /// Child 0 is the inflated control bounds and child 1 the map window; under GeometryGroup's
        /// default even-odd fill rule the window area is left unfilled.
        /// </summary>
        private Path windowPath;

        /// <summary>
        /// Same two-child layout as windowPath, but child 1 holds the zoom rectangle; collapsed
        /// while no zoom is pending.
        /// </summary>
        private Path previewPath;

        #endregion

        #region Methods

        #region Public

        public MapThumbnailPane()
        {
            BrushCollection brushes = new BrushCollection();
            
            DefaultStyleKey = typeof(MapThumbnailPane);

            matrix = new Matrix();

            // At construction the style properties still hold their registered defaults, so later
            // values reach the paths through the change callbacks.
            worldPath = new Path()
            {
                Data = new RectangleGeometry()
                {
                    RadiusX = 3,
                    RadiusY = 3
                },
                Style = WorldStyle
            };

            if (WorldBackground != null)
            {
                worldPath.Fill = WorldBackground;
            }

            // Both child rectangles start empty: child 0 is set in RootCanvas_SizeChanged and
            // child 1 in Update.
            windowPath = new Path()
            {
                Data = new GeometryGroup(),
                Style = WindowStyle
            };

            ((GeometryGroup)windowPath.Data).Children.Add(new RectangleGeometry());
            ((GeometryGroup)windowPath.Data).Children.Add(new RectangleGeometry());

            previewPath = new Path()
            {
                Data = new GeometryGroup(),
                Visibility = Visibility.Collapsed,
                Style = PreviewStyle
            };

            ((GeometryGroup)previewPath.Data).Children.Add(new RectangleGeometry());
            ((GeometryGroup)previewPath.Data).Children.Add(new RectangleGeometry());

            // These handlers drive press-to-jump, drag-to-pan and Escape-to-cancel.
            MouseLeftButtonDown += MapThumbnail_MouseLeftButtonDown;
            MouseMove += MapThumbnail_MouseMove;
            MouseLeftButtonUp += MapThumbnail_MouseLeftButtonUp;
            KeyDown += MapThumbnail_KeyDown;

            GotFocus += (o, e) =>
            {
                VisualStateManager.GoToState(this, FocusedState, true);
            };

            LostFocus += (o, e) =>
            {
                VisualStateManager.GoToState(this, UnfocusedState, true);
            };

            MouseEnter += (o, e) =>
            {
                VisualStateManager.GoToState(this, MouseOverState, true);
            };

            MouseLeave += (o, e) =>
            {
                VisualStateManager.GoToState(this, NormalState, true);
            };

            // Runs whether capture ends through ReleaseMouseCapture or is taken away, so the flag
            // cannot stay true after capture is gone.
            LostMouseCapture += (o, e) =>
            {
                isMouseCaptured = false;
                VisualStateManager.GoToState(this, IdleState, true);
            };
        }

        /// <summary>
        /// Fills any finite available size. Only an infinite dimension is derived, from an aspect
        /// ratio taken from the world rectangle.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Fallback ratio used when there is no map or its world rectangle is empty.
            double aspectRatio = MathUtil.PHI;

            if (Map != null)
            {
                if (!Map.ActualWorldRect.IsEmpty)
                {
                    aspectRatio = Map.ActualWorldRect.Width / Map.ActualWorldRect.Height;

                    // A zero-height world gives Infinity and a zero-by-zero one gives NaN; both
                    // fall back to 1 before rounding.
                    if (double.IsNaN(aspectRatio) || double.IsInfinity(aspectRatio))
                    {
                        aspectRatio = 1;
                    }

                    // Rounds the ratio up to a whole multiple of MathUtil.PHI, so the thumbnail's
                    // shape changes in steps rather than tracking the world exactly.
                    aspectRatio = MathUtil.PHI * Math.Ceiling(aspectRatio / MathUtil.PHI);
                }
            }

            // With both dimensions unbounded the width becomes 128 and the height follows from the
            // ratio.
            if (availableSize.Height == double.PositiveInfinity)
            {
                if (availableSize.Width == double.PositiveInfinity)
                {
                    availableSize.Width = 128;
                }

                availableSize.Height = availableSize.Width / aspectRatio;
            }

            // Only reached with a finite height, since an infinite height was already replaced
            // above.
            if (availableSize.Width == double.PositiveInfinity)
            {
                availableSize.Width = availableSize.Height * aspectRatio;
            }

            return availableSize;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Moves the shared canvas into the new presenter, which lets the template be reapplied.
        /// </summary>
        public ContentPresenter ContentPresenter
        {
            get
            {
                return contentPresenter;
            }

            set
            {
                // Detaches the canvas from the old presenter first, because an element can have
                // only one visual parent.
                if (contentPresenter != null)
                {
                    contentPresenter.Content = null;
                }

                contentPresenter = value;

                if (contentPresenter != null)
                {
                    if (RootCanvas == null)
                    {
                        RootCanvas = new Canvas();
                        RootCanvas.Clip = new RectangleGeometry();
                        RootCanvas.Children.Add(worldPath);
                        RootCanvas.Children.Add(windowPath);
                        RootCanvas.Children.Add(previewPath);

                        // Clip and the outer rectangles depend on the canvas size, so they are
                        // recomputed in the SizeChanged handler.
                        RootCanvas.SizeChanged += RootCanvas_SizeChanged;
                    }

                    contentPresenter.Content = RootCanvas;

                    Update();
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The setter attaches the canvas; a missing or wrongly typed part yields null.
            ContentPresenter = GetTemplateChild(ContentPresenterName) as ContentPresenter;

            VisualStateManager.GoToState(this, NormalState, true);

            Update();
        }

        #endregion

        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Setting it moves the three map event subscriptions from the old map to the new one and
        /// redraws.
        /// </summary>
        public ILogicalObject LogicalParent
        {
            get
            {
                return logicalParent;
            }

            set
            {
                // Must run before the assignment, because Map is derived from logicalParent and
                // would otherwise name the new map.
                if (Map != null)
                {
                    Map.ActualWorldRectChanged -= Map_WorldRectChanged;
                    Map.WindowRectChanged -= Map_WindowRectChanged;
                    Map.ZoomRectChanged -= Map_ZoomRectChanged;
                }

                logicalParent = value;

                if (Map != null)
                {
                    Map.ActualWorldRectChanged += Map_WorldRectChanged;
                    Map.WindowRectChanged += Map_WindowRectChanged;
                    Map.ZoomRectChanged += Map_ZoomRectChanged;
                }

                Update();
            }
        }

        /// <summary>
        /// Returns the first XamMap found starting at LogicalParent itself, or null when the chain
        /// ends without one.
        /// </summary>
        public XamMap Map
        {
            get
            {
                ILogicalObject owner = LogicalParent;

                while (owner != null)
                {
                    if (owner is XamMap)
                    {
                        break;
                    }

                    owner = owner.LogicalParent;
                }

                return (XamMap)owner;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used to by the background of the map thumbnail
        /// </summary>
        public Brush WorldBackground
        {
            get
            {
                return (Brush)GetValue(WorldBackgroundProperty);
            }

            set
            {
                SetValue(WorldBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Keeps the world shape's fill in step with the property.
        /// </summary>
        private static void OnWorldBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapThumbnailPane mapThumbnailPane = d as MapThumbnailPane;

            if (mapThumbnailPane.worldPath != null)
            {
                mapThumbnailPane.worldPath.Fill = mapThumbnailPane.WorldBackground;
            }
        }

        /// <summary>
        /// The style used to create the background of the map thumbnail.
        /// </summary>
        public Style WorldStyle
        {
            get
            {
                return (Style)GetValue(WorldStyleProperty);
            }

            set
            {
                SetValue(WorldStyleProperty, value);
            }
        }

        private static void OnWorldStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapThumbnailPane mapThumbnailPane = d as MapThumbnailPane;

            if (mapThumbnailPane != null && mapThumbnailPane.worldPath != null)
            {
                mapThumbnailPane.worldPath.Style = (Style)e.NewValue;
            }
        }

        /// <summary>
        /// Gets or sets the style used to draw the visible window of the map thumbnail.
        /// </summary>
        public Style WindowStyle
        {
            get
            {
                return (Style)GetValue(WindowStyleProperty);
            }

            set
            {
                SetValue(WindowStyleProperty, value);
            }
        }

        private static void OnWindowStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapThumbnailPane mapThumbnailPane = d as MapThumbnailPane;

            if (mapThumbnailPane != null && mapThumbnailPane.windowPath != null)
            {
                mapThumbnailPane.windowPath.Style = (Style)e.NewValue;
            }
        }

        /// <summary>
        /// Gets or sets the style used to draw the zoom preview of the map thumbnail.
        /// </summary>
        public Style PreviewStyle
        {
            get
            {
                return (Style)GetValue(PreviewStyleProperty);
            }

            set
            {
                SetValue(PreviewStyleProperty, value);
            }
        }

        private static void OnPreviewStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapThumbnailPane mapThumbnailPane = d as MapThumbnailPane;

            if (mapThumbnailPane != null && mapThumbnailPane.previewPath != null)
            {
                mapThumbnailPane.previewPath.Style = (Style)e.NewValue;
            }
        }

        /// <summary>
        /// Gets or sets the Cursor to use during dragging.
        /// </summary>
        public Cursor DragCursor
        {
            get
            {
                return (Cursor)GetValue(DragCursorProperty);
            }

            set
            {
                SetValue(DragCursorProperty, value);
            }
        }

        private static void OnDragCursorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MapThumbnailPane mapThumbnailPane = d as MapThumbnailPane;

            if (mapThumbnailPane != null)
            {
                mapThumbnailPane.Cursor = (Cursor)e.NewValue;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Map.WindowCenter saved when a drag starts; the Escape handler writes it back to cancel
        /// the pan.
        /// </summary>
        private Point WindowCenter
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region Events

        #region Private

        /// <summary>
        /// Pressing jumps the map's window centre to the clicked point. Example: with scale 0.5 and
        /// offset (10, 10), canvas point (60, 60) maps back to world (100, 100).
        /// </summary>
        private void MapThumbnail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Map != null && RootCanvas != null)
            {
                // Capture may fail; then no panning state is entered and the event is not marked
                // handled.
                isMouseCaptured = CaptureMouse();

                if (isMouseCaptured)
                {
                    WindowCenter = Map.WindowCenter;

                    Map.WindowCenter = MatrixUtil.GetInverse(matrix).Transform(e.GetPosition(RootCanvas));
                    e.Handled = true;

                    // Remembered before Focus() so it can be restored; the pane takes focus so its
                    // KeyDown sees Escape.
                    focussedElement = FocusManager.GetFocusedElement(Map) as Control;

                    Focus();

                    VisualStateManager.GoToState(this, PanningState, true);
                }
            }
        }

        /// <summary>
        /// Keeps the window centre under the pointer for as long as capture is held.
        /// </summary>
        private void MapThumbnail_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseCaptured && Map != null && RootCanvas != null)
            {
                Map.WindowCenter = MatrixUtil.GetInverse(matrix).Transform(e.GetPosition(RootCanvas));
            }
        }

        /// <summary>
        /// Ending a drag leaves the map where it is; the LostMouseCapture handler clears
        /// isMouseCaptured.
        /// </summary>
        private void MapThumbnail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isMouseCaptured)
            {
                ReleaseMouseCapture();

                VisualStateManager.GoToState(this, IdleState, true);

                if (focussedElement != null)
                {
                    focussedElement.Focus();

                    focussedElement = null;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Escape during a drag cancels the pan by restoring the centre saved at the press; any
        /// other key is left unhandled so it keeps routing.
        /// </summary>
        private void MapThumbnail_KeyDown(object sender, KeyEventArgs e)
        {
            if (isMouseCaptured && e.Key == Key.Escape)
            {
                ReleaseMouseCapture();

                VisualStateManager.GoToState(this, IdleState, true);

                Map.WindowCenter = WindowCenter;

                if (focussedElement != null)
                {
                    focussedElement.Focus();

                    focussedElement = null;
                }

                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Shows the map's pending zoom rectangle in thumbnail coordinates, or hides the preview
        /// when the rectangle is empty.
        /// </summary>
        private void Map_ZoomRectChanged(object sender, MapRectChangedEventArgs e)
        {
            Rect rc = e.Rect;

            if (rc.IsEmpty)
            {
                previewPath.Visibility = Visibility.Collapsed;
            }
            else
            {
                XamMap map = Map;

                // The map adjusts the rectangle before it is drawn, so the preview uses the map's
                // adjusted rectangle rather than the raw one.
                Rect actualZoomWindow = map.AdjustWindowRect(rc);

                Rect zoomWindow = MatrixUtil.Transform(matrix, actualZoomWindow);

                // Enlarged to at least 4 pixels so a deep zoom still gives a visible mark.
                zoomWindow = MinimumRect(zoomWindow, 4, 4);

                ((RectangleGeometry)((GeometryGroup)previewPath.Data).Children[1]).Rect = zoomWindow;

                previewPath.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Window and world changes both need the matrix and shapes rebuilt.
        /// </summary>
        private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
        {
            Update();
        }

        private void Map_WorldRectChanged(object sender, MapWorldRectChangedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Keeps the clip equal to the canvas bounds and the outer rectangles of both masks on the
        /// control's bounds.
        /// </summary>
        private void RootCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ((RectangleGeometry)RootCanvas.Clip).Rect = new Rect(0, 0, RootCanvas.ActualWidth, RootCanvas.ActualHeight);

            // The rectangle from GetInflated(2, 2) is used for child 0 of both paths; the clip
            // hides anything drawn past the canvas edge.
            Rect rc = new Rect(0, 0, ActualWidth, ActualHeight).GetInflated(2, 2);

            ((RectangleGeometry)((GeometryGroup)previewPath.Data).Children[0]).Rect = rc;
            ((RectangleGeometry)((GeometryGroup)windowPath.Data).Children[0]).Rect = rc;

            // The matrix depends on the canvas size, so it is rebuilt here.
            Update();
        }

        /// <summary>
        /// If either side is at or below its minimum, both sides are scaled by one factor about the
        /// centre so the smaller relative side reaches its minimum. Example: a 2×8 rectangle with
        /// minimum 4 gives delta = min(0.5, 2) = 0.5, size 4×16, shifted left by 1 and up by 4.
        /// </summary>
        private Rect MinimumRect(Rect rc, double minimumWidth, double minimumHeight)
        {
            if (rc.Width <= minimumWidth || rc.Height <= minimumHeight)
            {
                double delta = Math.Min(rc.Width / minimumWidth, rc.Height / minimumHeight);

                double w = rc.Width / delta;
                double h = rc.Height / delta;

                return new Rect(rc.Left + 0.5 * (rc.Width - w), rc.Top + 0.5 * (rc.Height - h), w, h);
            }

            return rc;
        }

        /// <summary>
        /// Recomputes the matrix and the world and window shapes. If there is no map, any of the
        /// world, window or viewport rectangles is empty, or the canvas is 4 pixels or less in
        /// either direction, the previous geometry is kept.
        /// </summary>
        private void Update()
        {
            XamMap map = Map;

            if (map != null)
            {
                Rect actualWorldRect = map.ActualWorldRect;

                if (!actualWorldRect.IsEmpty)
                {
                    Rect windowRect = map.WindowRect;

                    if (!windowRect.IsEmpty)
                    {
                        // The viewport rectangle is only checked for emptiness and is not used in
                        // the computation.
                        Rect viewportRect = map.ViewportRect;

                        if (!viewportRect.IsEmpty)
                        {
                            Canvas rootCanvas = RootCanvas;

                            if (rootCanvas != null)
                            {
                                if (rootCanvas.ActualWidth > 4 && rootCanvas.ActualHeight > 4)
                                {
                                    Rect rc = actualWorldRect;

                                    // Two-pixel inset on each side, matching the 4 subtracted from
                                    // the width and height.
                                    Rect clipRect = new Rect(2, 2, rootCanvas.ActualWidth - 4, rootCanvas.ActualHeight - 4);

                                    // Uniform scale that fits the whole world inside the inset
                                    // area. Example: canvas 104×54 and world 200×100 give clipRect
                                    // (2, 2, 100, 50) and delta = min(0.5, 0.5) = 0.5.
                                    double delta = Math.Min(clipRect.Width / rc.Width, clipRect.Height / rc.Height);

                                    Point center = clipRect.GetCenter();
                                    Point viewportCenter = rc.GetCenter();

                                    // M21 and M12 stay zero, so the matrix is pure scale and
                                    // translation. The offsets put the world centre on the clip
                                    // centre: (100, 50) maps to (52, 27), giving OffsetX = OffsetY
                                    // = 2.
                                    matrix.M11 = delta;
                                    matrix.M21 = 0;
                                    matrix.OffsetX = -delta * viewportCenter.X + center.X;

                                    matrix.M12 = 0;
                                    matrix.M22 = delta;
                                    matrix.OffsetY = -delta * viewportCenter.Y + center.Y;

                                    // A minimum of 6 pixels keeps the window marker visible when
                                    // the map is zoomed far in.
                                    Rect windowMapRect = MinimumRect(MatrixUtil.Transform(matrix, map.WindowRect), 6, 6);

                                    ((RectangleGeometry)worldPath.Data).Rect = MatrixUtil.Transform(matrix, rc);
                                    ((RectangleGeometry)((GeometryGroup)windowPath.Data).Children[1]).Rect = windowMapRect;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Supplies the automation peer used by UI automation clients for this pane.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AutomationPeers.MapThumbnailPaneAutomationPeer(this);
        }

        #endregion

        #endregion
    }
}
