/*
 * Hosts a map's visuals in a template-built grid: a tile image sits behind a root canvas that
 * holds each layer with its text and shape canvases, a grid canvas, and the drag and preview
 * rectangle paths. Setting LogicalParent finds the owning XamMap, moves event subscriptions and
 * layer canvases from the old map to the new one, and sends mouse and key input to the map's state
 * machine. Map events then drive the rest: window changes start the window animator and rescale
 * strokes, zoom and drag rectangles show the preview and drag paths, and layer changes add or
 * remove canvases.
 */
using Synetors.Primitives;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a viewport for rendering map content.
    /// </summary>
    [TemplatePartAttribute(Name = ContentPresenterName, Type = typeof(ContentPresenter))]
    [StyleTypedPropertyAttribute(Property = "DragStyle", StyleTargetType = typeof(Path))]
    [StyleTypedPropertyAttribute(Property = "PreviewStyle", StyleTargetType = typeof(Path))]
    [DesignTimeVisibleAttribute(false)]
    public sealed class MapViewport : Control, ILogicalObject
    {
        #region Members
        /// <summary>
        /// Template part looked up in OnApplyTemplate; the ContentPresenter setter then fills that
        /// part with the grid built by this class.
        /// </summary>
        private const string ContentPresenterName = "RootElement";

        /// <summary>
        /// Holds the grid shadow path and grid path; it is added to RootCanvas once, and
        /// CreateGridContent clears and refills its children on each rebuild.
        /// </summary>
        private Canvas GridCanvas;
        private Path GridPath;
        private Path GridShadowPath;
        private List<TextBlock> GridTexts;
        private List<TextBlock> GridShadowTexts;
        /// <summary>
        /// Backing field for GridDisplayMode; it is written only through that setter, which keeps
        /// the canvas visibility and z-order in step with the mode.
        /// </summary>
        private MapGridDisplayMode gridDisplayMode;

        private ILogicalObject logicalParent;
        /// <summary>
        /// Only Width and Height are written, by the Rect getter; X and Y stay at zero.
        /// </summary>
        private Rect _rect;
        private Path dragPath;
        private Path previewPath;
        /// <summary>
        /// Set only in OnApplyTemplate; until it is true Map_WindowRectChanged ignores window
        /// changes.
        /// </summary>
        private bool _isTemplateApplied;
        ContentPresenter contentPresenter;
        /// <summary>
        /// Created once in the constructor for this viewport and restarted with a window center and
        /// scale on window and size changes.
        /// </summary>
        private readonly WindowAnimator windowAnimator;

        /// <summary>
        /// Read by GetCurrentViewportScale, where NaN selects the map-derived scale; left unset it
        /// is 0, and CreateGridContent stops before drawing when the scale is not positive.
        /// </summary>
        internal double CurrentViewportScale { get; set; }
        /// <summary>
        /// True makes the next CreateGridContent start ClipRect afresh from the map window; false
        /// makes it grow ClipRect to include the current window.
        /// </summary>
        internal bool ResetClip { get; set; }
        /// <summary>
        /// Region passed to the projection when the grid is rendered; between resets it only grows,
        /// never shrinks.
        /// </summary>
        internal Rect ClipRect { get; private set; }

        #endregion Members

        #region Visual States

        /// <summary>
        /// Visual state names; within this class only FocusedState and UnfocusedState are used, by
        /// the focus handlers in the constructor.
        /// </summary>
        internal static readonly string NormalState = "Normal";
        internal static readonly string MouseOverState = "MouseOver";
        private static readonly string FocusedState = "Focused";
        private static readonly string UnfocusedState = "Unfocused";
        internal static readonly string PanningState = "Panning";
        internal static readonly string SelectingState = "Selecting";
        internal static readonly string ZoomingState = "Zooming";
        internal static readonly string IdleState = "Idle";

        #endregion Visual States

        #region Public Properties

        #region GridStroke

        /// <summary>
        /// Identifies the <see cref="GridStroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GridStrokeProperty = DependencyProperty.Register("GridStroke", typeof(Brush), typeof(MapViewport), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(128, 255, 255, 255)), (sender, e) => { ((MapViewport)sender).CreateGridContent(); }));

        /// <summary>
        /// Gets or sets the brush used when rendering geometric lines to the viewport.
        /// </summary>
        public Brush GridStroke
        {
            // A change to this brush runs the registered callback, which rebuilds the whole grid
            // through CreateGridContent.
            get { return (Brush)GetValue(GridStrokeProperty); }
            set { SetValue(GridStrokeProperty, value); }
        }

        #endregion GridStroke

        #region GridStrokeThickness

        /// <summary>
        /// Identifies the <see cref="GridStrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GridStrokeThicknessProperty = DependencyProperty.Register("GridStrokeThickness", typeof(double), typeof(MapViewport), new PropertyMetadata((double).5, (sender, e) => { ((MapViewport)sender).CreateGridContent(); }));

        /// <summary>
        /// Gets or sets the width of the stroke used to render geometric lines to the viewport.
        /// </summary>
        public double GridStrokeThickness
        {
            // Given in screen units: CreateGridContent divides it by the viewport scale, so the
            // default 0.5 at scale 2 becomes 0.25 in map units and the line keeps its on-screen
            // width.
            get { return (double)GetValue(GridStrokeThicknessProperty); }
            set { SetValue(GridStrokeThicknessProperty, value); }
        }

        #endregion GridStrokeThickness

        #region GridShadowStroke

        /// <summary>
        /// Identifies the <see cref="GridShadowStroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GridShadowStrokeProperty = DependencyProperty.Register("GridShadowStroke", typeof(Brush), typeof(MapViewport), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(64, 0, 0, 0)), (sender, e) => { ((MapViewport)sender).CreateGridContent(); }));

        /// <summary>
        /// Gets or sets the brush used when rendering grid shadows to the viewport.
        /// </summary>
        public Brush GridShadowStroke
        {
            // Applied to GridShadowPath on each rebuild; the shadow reuses the grid path's
            // thickness rather than a separate value.
            get { return (Brush)GetValue(GridShadowStrokeProperty); }
            set { SetValue(GridShadowStrokeProperty, value); }
        }

        #endregion GridShadowStroke

        #region GridShadowOffset

        /// <summary>
        /// Identifies the <see cref="GridShadowOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GridShadowOffsetProperty = DependencyProperty.Register("GridShadowOffset", typeof(Point), typeof(MapViewport), new PropertyMetadata(new Point(1.2, 1.2), (sender, e) => { ((MapViewport)sender).CreateGridContent(); }));

        /// <summary>
        /// Gets or sets the offset used when rendering grid shadows to the viewport.
        /// </summary>
        public Point GridShadowOffset
        {
            // Also divided by the scale, so the shadow keeps a fixed screen offset: the default
            // (1.2, 1.2) at scale 4 becomes a translate of (0.3, 0.3).
            get { return (Point)GetValue(GridShadowOffsetProperty); }
            set { SetValue(GridShadowOffsetProperty, value); }
        }

        #endregion GridShadowOffset
        #endregion Public Properties
        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="MapViewport"/> class.
        /// </summary>
        public MapViewport()
        {
            // Lets the theme style supplying the control template be found for this type.
            this.DefaultStyleKey = typeof(MapViewport);
            // Assigning through the private setters applies the current styles and sets the
            // z-indexes, 1001 for the drag path and 1000 for the preview path.
            DragPath = new Path();
            PreviewPath = new Path();

            // Grid objects exist from construction so CreateGridContent's null check passes and
            // the ContentPresenter setter can add GridCanvas to the root canvas.
            GridCanvas = new Canvas();
            GridPath = new Path();
            GridShadowPath = new Path();
            GridTexts = new List<TextBlock>();
            GridShadowTexts = new List<TextBlock>();

            windowAnimator = new WindowAnimator(this);

            // Makes the first grid build start its clip region from the map window.
            ResetClip = true;

            // Marking every bring-into-view request handled stops the routed event before
            // ancestors such as a ScrollViewer can scroll to this control.
            this.RequestBringIntoView += (o, e) =>
            {
                e.Handled = true;
            };

            this.GotFocus += (o, e) => { VisualStateManager.GoToState(this, FocusedState, true); };
            this.LostFocus += (o, e) => { VisualStateManager.GoToState(this, UnfocusedState, true); };

            // Size changes restart the window animator so the view is refitted to the new size.
            this.SizeChanged += MapViewport_SizeChanged;
        }

        /// <summary>
        /// None only collapses the canvas and keeps its children. Leaving None rebuilds the grid
        /// and shows it, while moving between other modes only changes the z-index: 1000 for Front,
        /// which places the grid above the layers, and 0 otherwise.
        /// </summary>
        internal MapGridDisplayMode GridDisplayMode
        {
            get { return gridDisplayMode; }
            set
            {
                // The previous mode is kept so a change away from None can be detected after the
                // field is overwritten.
                var old = gridDisplayMode;
                gridDisplayMode = value;

                if (GridDisplayMode == MapGridDisplayMode.None)
                {
                    GridCanvas.Visibility = Visibility.Collapsed;
                    return;
                }
                else
                {
                    if (old == MapGridDisplayMode.None)
                    {
                        CreateGridContent();
                        GridCanvas.Visibility = Visibility.Visible;
                    }
                    Panel.SetZIndex(GridCanvas, GridDisplayMode == MapGridDisplayMode.Front ? 1000 : 0);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid: clears the canvas, works out the clip region, has the map projection
        /// render into GridPath, scales strokes and shadow offset by the viewport scale, and adds
        /// the shadow and grid paths. Each grid dependency property change and each change away
        /// from None calls it.
        /// </summary>
        internal void CreateGridContent()
        {
            if (GridCanvas == null)
                return;

            // Cleared first, so every early return below leaves no grid drawn rather than a stale
            // one.
            GridCanvas.Children.Clear();

            var scale = GetCurrentViewportScale();

            // Without a visible mode, a map, a projection or a positive scale there is nothing to
            // draw.
            if (this.GridDisplayMode == MapGridDisplayMode.None || Map == null || Map.MapProjection == null || scale <= 0)
                return;

            // First build, or one after ResetClip was set: the clip region is exactly the current
            // map window.
            if (ResetClip)
            {
                ResetClip = false;
                ClipRect = Map.WindowRect;
            }
            else
            {
                // The clip becomes the union of the old clip and the window. Example: clip
                // (0,0,10,10) and window (5,5,10,10) give l = 0, t = 0, width max(10,15) − 0 = 15,
                // height 15, so (0,0,15,15).
                var l = Math.Min(ClipRect.Left, Map.WindowRect.Left);
                var t = Math.Min(ClipRect.Top, Map.WindowRect.Top);

                // An empty WPF Rect has infinite coordinates, so when both rects are empty the
                // corner is infinite and the grid stays cleared.
                if (double.IsInfinity(l) || double.IsInfinity(t) || double.IsNaN(l) || double.IsNaN(t))
                    return;

                ClipRect = new Rect(
                    l,
                    t,
                    Math.Max(ClipRect.Right, Map.WindowRect.Right) - l,
                    Math.Max(ClipRect.Bottom, Map.WindowRect.Bottom) - t);
            }
            // GridPath is passed in and its Data is read below, so this call is what supplies the
            // grid lines for the world rect and clip region.
            Map.MapProjection.RenderGrid(this.GridPath, Map.ActualWorldRect, ClipRect);

            GridPath.Stroke = this.GridStroke;
            // Dividing by the scale keeps the line width constant on screen however far the map is
            // zoomed.
            GridPath.StrokeThickness = this.GridStrokeThickness / scale;

            var xSO = this.GridShadowOffset.X / scale;
            var ySO = this.GridShadowOffset.Y / scale;
            // The shadow is the same geometry shifted by the scaled offset.
            GridShadowPath.RenderTransform = new TranslateTransform() { X = xSO, Y = ySO };
            GridShadowPath.Stroke = this.GridShadowStroke;
            GridShadowPath.StrokeThickness = GridPath.StrokeThickness;
            // The shadow draws the grid's geometry, taken from GridPath.Data through
            // GeometryUtil.Duplicate, with the shadow brush at the grid line's thickness.
            GridShadowPath.Data = Synetors.GeometryUtil.Duplicate(GridPath.Data);

            // Order matters: the shadow is added first so the grid path draws over it.
            GridCanvas.Children.Add(GridShadowPath);
            GridCanvas.Children.Add(GridPath);
        }

        /// <summary>
        /// NaN selects the map's ViewportScale times WindowScale, for example 2 × 1.5 = 3; any
        /// other value, including 0, is used as it stands.
        /// </summary>
        double GetCurrentViewportScale()
        {
            return double.IsNaN(this.CurrentViewportScale)
                ? this.Map.ViewportScale * this.Map.WindowScale
                : this.CurrentViewportScale;
        }
        #endregion Constructor

        #region Overrides
        /// <summary>
        /// Only infinite dimensions are replaced, using the ratio MathUtil.PHI. With both infinite,
        /// width becomes 320 and height 320 / PHI; with only height infinite and width 300, height
        /// becomes 300 / PHI.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double PHI = MathUtil.PHI;

            if (availableSize.Height == double.PositiveInfinity)
            {
                if (availableSize.Width == double.PositiveInfinity)
                    availableSize.Width = 320;

                availableSize.Height = availableSize.Width / PHI;
            }

            // After the block above only the width can still be infinite, with a finite height,
            // and it becomes height × PHI.
            if (availableSize.Width == double.PositiveInfinity)
                availableSize.Width = availableSize.Height * PHI;

            // Finite offered sizes come back unchanged, so the control asks for all the space it
            // is offered.
            return availableSize;
        }

        #endregion Overrides

        #region ILogicalObject

        /// <summary>
        /// The object on the logical element tree.
        /// </summary>
        public ILogicalObject LogicalParent
        {
            get { return logicalParent; }
            set
            {
                // Assigning the same parent returns early, so handlers are not attached twice.
                if (logicalParent == value)
                {
                    return;
                }

                // Map still resolves through the old parent here, so handlers and layer canvases
                // are taken from the old map before the field changes.
                if (Map != null)
                {
                    Map.LayersChanged -= Map_LayersChanged;
                    Map.WindowRectChanged -= Map_WindowRectChanged;
                    Map.ZoomRectChanged -= Map_ZoomRectChanged;
                    Map.DragRectChanged -= Map_DragRectChanged;

                    this.MouseLeftButtonDown -= MapViewport_MouseLeftButtonDown;
                    this.MouseMove -= MapViewport_MouseMove;
                    this.MouseLeftButtonUp -= MapViewport_MouseLeftButtonUp;
                    this.MouseLeave -= MapViewport_MouseLeave;
                    this.MouseEnter -= MapViewport_MouseEnter;
                    this.MouseWheel -= MapViewport_MouseWheel;
                    this.KeyDown -= MapViewport_KeyDown;
                    this.KeyUp -= MapViewport_KeyUp;

                    // Only layers actually hosted here are removed, each together with its text
                    // and shape canvases.
                    if (RootCanvas != null && Map.Layers != null)
                    {
                        foreach (var layer in Map.Layers)
                        {
                            if (this.RootCanvas.Children.Contains(layer))
                            {
                                this.RootCanvas.Children.Remove(layer);
                                this.RootCanvas.Children.Remove(layer.TextCanvas);
                                this.RootCanvas.Children.Remove(layer.ShapeCanvas);
                            }
                        }
                    }
                }

                logicalParent = value;

                // Map now resolves through the new parent, which can be null, leaving the viewport
                // unattached and ignoring input.
                if (Map != null)
                {
                    Map.LayersChanged += Map_LayersChanged;
                    Map.WindowRectChanged += Map_WindowRectChanged;
                    Map.ZoomRectChanged += Map_ZoomRectChanged;
                    Map.DragRectChanged += Map_DragRectChanged;

                    // RootCanvas is null until the template builds it; in that case the
                    // ContentPresenter setter adds the layers later.
                    if (RootCanvas != null && Map.Layers != null)
                    {
                        foreach (var layer in Map.Layers)
                        {
                            if (!this.RootCanvas.Children.Contains(layer))
                            {
                                this.RootCanvas.Children.Add(layer);
                                this.RootCanvas.Children.Add(layer.TextCanvas);
                                this.RootCanvas.Children.Add(layer.ShapeCanvas);
                                // Binds the shape canvas's Effect to the layer's Effect, so an
                                // effect set on the layer also applies to its shapes.
                                layer.ShapeCanvas.SetBinding(UIElement.EffectProperty, new Binding() { Path = new PropertyPath("Effect"), Source = layer });
                            }
                        }
                    }

                    // Input handlers are attached only while a map is found, and the code above
                    // detaches them first, so each is attached at most once.
                    this.MouseLeftButtonDown += MapViewport_MouseLeftButtonDown;
                    this.MouseMove += MapViewport_MouseMove;
                    this.MouseLeftButtonUp += MapViewport_MouseLeftButtonUp;
                    this.MouseLeave += MapViewport_MouseLeave;
                    this.MouseEnter += MapViewport_MouseEnter;
                    this.MouseWheel += MapViewport_MouseWheel;
                    this.KeyDown += MapViewport_KeyDown;
                    this.KeyUp += MapViewport_KeyUp;
                }
            }
        }
        
        /// <summary>
        /// Access the parent map, if any.
        /// </summary>
        public XamMap Map
        {
            // Walks up the logical chain and returns the first XamMap, which may be the parent
            // itself, or null when the chain ends; it is recomputed on every access.
            get
            {
                ILogicalObject container = this.LogicalParent;
                while (container != null && !(container is XamMap))
                {
                    container = container.LogicalParent;
                }
                return container as XamMap;
            }
        }
        #endregion ILogicalObject

        #region Rect

        /// <summary>
        /// Gets the actual bounds of the map.
        /// </summary>
        public Rect Rect
        {
            // The size follows RootCanvas's laid-out size, and is 0 × 0 before the template has
            // built the canvas.
            get
            {
                if (RootCanvas != null)
                {
                    _rect.Width = RootCanvas.ActualWidth;
                    _rect.Height = RootCanvas.ActualHeight;
                }
                else
                {
                    _rect.Width = 0;
                    _rect.Height = 0;
                }

                return _rect;
            }
        }

        #endregion Rect

        #region DragPath

        /// <summary>
        /// Gets the <see cref="Path"/> object used to preview drag operations.
        /// </summary>
        public Path DragPath
        {
            get { return dragPath; }
            private set
            {
                // The assignment is inside the condition: the value is stored, and only a non-null
                // path gets the current DragStyle and z-index 1001, which places it above the
                // preview path's 1000.
                if ((dragPath = value) != null)
                {
                    this.DragPath.Style = this.DragStyle;
                    Panel.SetZIndex(DragPath, 1001);
                }
            }
        }

        #region DragStyle

        /// <summary>
        /// Identifies the <see cref="DragStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragStyleProperty = DependencyProperty.Register("DragStyle", typeof(Style), typeof(MapViewport), new PropertyMetadata(OnDragStyleChanged));

        /// <summary>
        /// Gets or sets the <see cref="Style"/> of the drag <see cref="Path"/> object;
        /// </summary>
        public Style DragStyle
        {
            get { return GetValue(DragStyleProperty) as Style; }
            set { SetValue(DragStyleProperty, value); }
        }

        /// <summary>
        /// Pushes a new style onto the existing drag path; a null or non-Style value clears its
        /// style.
        /// </summary>
        private static void OnDragStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mv = d as MapViewport;

            if (mv != null && mv.DragPath != null)
                mv.DragPath.Style = e.NewValue as Style;
        }
        #endregion

        #endregion DragPath

        #region PreviewPath

        /// <summary>
        /// Gets the <see cref="Path"/> object used to preview drag operations.
        /// </summary>
        public Path PreviewPath
        {
            [DebuggerStepThrough]
            get { return this.previewPath; }
            private set
            {
                // Same pattern as DragPath, with PreviewStyle and z-index 1000.
                if ((this.previewPath = value) != null)
                {
                    PreviewPath.Style = PreviewStyle;
                    Panel.SetZIndex(PreviewPath, 1000);
                }
            }
        }

        #region PreviewStyle

        /// <summary>
        /// Identifies the <see cref="PreviewStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PreviewStyleProperty = DependencyProperty.Register("PreviewStyle", typeof(Style), typeof(MapViewport), new PropertyMetadata(OnPreviewStyleChanged));

        /// <summary>
        /// Gets or sets the <see cref="Style"/> of the preview <see cref="Path"/> object;
        /// </summary>
        public Style PreviewStyle
        {
            get { return GetValue(PreviewStyleProperty) as Style; }
            set { SetValue(PreviewStyleProperty, value); }
        }

        /// <summary>
        /// Pushes a new style onto the existing preview path; a null or non-Style value clears its
        /// style.
        /// </summary>
        private static void OnPreviewStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mv = d as MapViewport;

            if (mv != null && mv.PreviewPath != null)
                mv.PreviewPath.Style = e.NewValue as Style;
        }
        #endregion

        #endregion PreviewPath

        #region Template

        /// <summary>
        /// When overridden in a derived class, is invoked whenever 
        /// application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In 
        /// simplest terms, this means the method is called just before a UI element displays in an 
        /// application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Assigns through the ContentPresenter setter, which builds or moves the viewport's
            // content into the part.
            this.ContentPresenter = this.GetTemplateChild(ContentPresenterName) as ContentPresenter;
            
            // Enables Map_WindowRectChanged to act on window changes.
            _isTemplateApplied = true;
        }

        /// <summary>
        /// Gets the root level <see cref="ContentPresenter"/> for a display surface.
        /// </summary>
        public ContentPresenter ContentPresenter
        {
            get 
            { 
                return contentPresenter; 
            }
            set
            {
                
                // On a later template, the existing grid is moved to the new presenter. The old
                // presenter releases it first because an element can have only one visual parent.
                if (contentPresenter != null)
                {
                    var content = this.contentPresenter.Content;
                    this.contentPresenter.Content = null;
                    this.contentPresenter = value;
                    this.contentPresenter.Content = content;

                    // The grid rebuild is queued on the dispatcher rather than run inline, so it
                    // runs after the current work.
                    this.Dispatcher.BeginInvoke((Action)CreateGridContent);
                }
                else
                {
                    // First template: builds a grid with the tile image added before the root
                    // canvas, so the tiles draw behind all canvas content.
                    this.contentPresenter = value;

                    var grid = new Grid();
                    
                    if (this.MultiScaleImage == null)
                    {
                        this.MultiScaleImage = new XamMultiScaleImage();
                        // Reports a tile stream as valid when nobody subscribes to
                        // MapImageStreamValid; otherwise the subscriber's result is returned.
                        this.MultiScaleImage.ImageStreamValid += (o, e) => MapImageStreamValid == null || MapImageStreamValid(o, e);
                        // Hidden until a map supplies a tile source; with a map, visibility
                        // follows whether MapTileSource is set.
                        this.MultiScaleImage.Visibility = Visibility.Collapsed;

                        if (this.Map != null)
                        {
                            this.MultiScaleImage.Source = this.Map.MapTileSource;
                            this.MultiScaleImage.Visibility = this.Map.MapTileSource != null ? Visibility.Visible : Visibility.Collapsed;
                        }

                        grid.Children.Add(this.MultiScaleImage);
                    }

                    // Children go in this order: layer canvases, grid canvas, drag path, preview
                    // path. The paths' z-indexes, and the grid's in Front mode, override that
                    // order.
                    if (this.RootCanvas == null)
                    {
                        this.RootCanvas = new Canvas();

                        if (this.Map != null && this.Map.Layers != null)
                        {
                            foreach (var layer in this.Map.Layers)
                            {
                                if (!this.RootCanvas.Children.Contains(layer))
                                {
                                    this.RootCanvas.Children.Add(layer);
                                    this.RootCanvas.Children.Add(layer.TextCanvas);
                                    this.RootCanvas.Children.Add(layer.ShapeCanvas);
                                }
                            }
                        }

                        this.RootCanvas.Children.Add(this.GridCanvas);

                        if (this.DragPath != null)
                        {
                            this.RootCanvas.Children.Add(this.DragPath);
                        }

                        if (this.PreviewPath != null)
                        {
                            this.RootCanvas.Children.Add(this.PreviewPath);
                        }

                        grid.Children.Add(this.RootCanvas);
                    }

                    this.contentPresenter.Content = grid;
                }
            }
        }

        /// <summary>
        /// Gets the root <see cref="Canvas"/> which hosts the visual layer content.
        /// </summary>
        public Canvas RootCanvas { get; private set; }

        /// <summary>
        /// Gets the root multi-scale image for rendering georeferenced tiles.
        /// </summary>
        public XamMultiScaleImage MultiScaleImage { get; private set; }

        #endregion Template

        #region Event Handling

        /// <summary>
        /// Does nothing before the root canvas exists, because the ContentPresenter setter later
        /// adds the map's current layers. Here each layer's shape canvas is added before its text
        /// canvas, and with equal z-index later children draw on top.
        /// </summary>
        private void Map_LayersChanged(object sender, MapLayersChangedEventArgs e)
        {
            if (RootCanvas == null)
            {
                return;
            }

            if (e.OldLayers != null)
            {
                foreach (var item in e.OldLayers)
                {
                    if (RootCanvas.Children.Contains(item))
                    {
                        RootCanvas.Children.Remove(item);
                        RootCanvas.Children.Remove(item.ShapeCanvas);
                        RootCanvas.Children.Remove(item.TextCanvas);
                    }
                }
            }

            if (e.NewLayers != null)
            {
                foreach (var item in e.NewLayers)
                {
                    if (!RootCanvas.Children.Contains(item))
                    {
                        RootCanvas.Children.Add(item);
                        RootCanvas.Children.Add(item.ShapeCanvas);
                        RootCanvas.Children.Add(item.TextCanvas);
                    }
                }
            }
        }

        private void Map_DragRectChanged(object sender, MapRectChangedEventArgs e)
        {
            // An empty drag rectangle hides the drag path and leaves its geometry for reuse.
            if (e.Rect.IsEmpty)
            {
                if (DragPath != null)
                {
                    DragPath.Visibility = Visibility.Collapsed;
                }
                return;
            }

            if (DragPath != null)
            {
                // Existing RectangleGeometry is reused and only its Rect is updated, with a new
                // one created the first time.
                var rg = DragPath.Data as RectangleGeometry;
                if (rg == null)
                {
                    rg = new RectangleGeometry();
                    DragPath.Data = rg;
                }
                rg.Rect = e.Rect;
                DragPath.Visibility = Visibility.Visible;
                // The z-index is set again on every drag update, keeping the path at 1001.
                Panel.SetZIndex(DragPath, 1001);
            }
        }

        /// <summary>
        /// The preview holds two rectangles, the current window and the adjusted zoom target. A
        /// GeometryGroup's default even-odd fill paints only where the two rectangles do not
        /// overlap.
        /// </summary>
        private void Map_ZoomRectChanged(object sender, MapRectChangedEventArgs e)
        {
            if (e.Rect.IsEmpty)
            {
                if (PreviewPath != null)
                {
                    PreviewPath.Visibility = Visibility.Collapsed;
                }
                return;
            }

            // The zoom rectangle is passed through Map.AdjustWindowRect before it is shown.
            Rect r = Map.AdjustWindowRect(e.Rect);

            if (PreviewPath != null)
            {
                // The two-rectangle group is created once and reused; index 0 is the window and
                // index 1 is the target.
                GeometryGroup gg = PreviewPath.Data as GeometryGroup;
                if (gg == null)
                {
                    gg = new GeometryGroup();
                    gg.Children.Add(new RectangleGeometry());
                    gg.Children.Add(new RectangleGeometry());
                    PreviewPath.Data = gg;
                }

                var r2 = Map.WindowRect;
                
                (gg.Children[0] as RectangleGeometry).Rect = r2;
                (gg.Children[1] as RectangleGeometry).Rect = r;

                PreviewPath.Visibility = Visibility.Visible;
                Panel.SetZIndex(PreviewPath, 1000);
            }
        }

        private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
        {
            // Window changes are ignored before the template is applied or while the canvas has no
            // size, for example before the first layout.
            if (!_isTemplateApplied || this.Rect.Width == 0 || this.Rect.Height == 0)
            {
                return;
            }

            if (Map != null)
            {
                windowAnimator.Start(e.WindowCenter, e.WindowScale);
            }

            if (Map != null && Map.HasViewportMatrix && Map.ViewportScale > 0)
            {
                // The inverse of the map-to-screen scale gives strokes one screen unit wide:
                // ViewportScale 2 and WindowScale 5 give 1 / 10 = 0.1.
                var internalScale = 1 / (Map.ViewportScale * Map.WindowScale);

                if (this.PreviewPath != null)
                    this.PreviewPath.StrokeThickness = internalScale;

                if (this.DragPath != null)
                    this.DragPath.StrokeThickness = internalScale;
            }
        }

        private void MapViewport_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (windowAnimator != null)
            {
                // The animator is restarted only when the map's window center is a number, so an
                // unset center does not start it.
                var wc = this.Map.WindowCenter;

                if (!double.IsNaN(wc.X) && !double.IsNaN(this.Map.WindowCenter.Y))
                    windowAnimator.Start(this.Map.WindowCenter, this.Map.WindowScale);
            }
        }

        /// <summary>
        /// Each input handler passes its trigger, the map and the event args to the map's state
        /// machine, which decides panning, zooming or selecting.
        /// </summary>
        private void MapViewport_MouseLeftButtonDown(object o, MouseButtonEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeftButtonDown, Map, e); }
        private void MapViewport_MouseMove(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseMove, Map, e); }
        private void MapViewport_MouseLeftButtonUp(object o, MouseButtonEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeftButtonUp, Map, e); }
        private void MapViewport_MouseLeave(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeave, Map, e); }
        private void MapViewport_MouseEnter(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseEnter, Map, e); }
        private void MapViewport_MouseWheel(object o, MouseWheelEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseWheel, Map, e); }
        private void MapViewport_KeyDown(object o, KeyEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.KeyDown, Map, e); }
        private void MapViewport_KeyUp(object o, KeyEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.KeyUp, Map, e); }
        #endregion Event Handling

        /// <summary>
        /// Fits the tile image to a window rect by projecting the projection's minimum and maximum
        /// longitude and latitude to map coordinates. Latitude runs toward smaller Y, so the bounds
        /// rect starts at (min.X, max.Y).
        /// </summary>
        internal void UpdateMultiScaleImageViewport(Rect windowRect)
        {
            var min = Map.MapProjection.ProjectToMap(new Point(Map.MapProjection.MinLongitude, Map.MapProjection.MinLatitude));
            var max = Map.MapProjection.ProjectToMap(new Point(Map.MapProjection.MaxLongitude, Map.MapProjection.MaxLatitude));
                        
            var left = max.X - min.X;
            var top = min.Y - max.Y;

            // Bounds with no positive width or height fall through and hide the tile image.
            if (left > 0 && top > 0)
            {
                var r = new Rect(min.X, max.Y, max.X - min.X, min.Y - max.Y);

                // The viewport is given as a fraction of the image width on both axes. Example:
                // bounds (0,0,100,50) and window (25,10,50,25) give scale 2, ViewportWidth 0.5,
                // origin X 25 / 100 = 0.25, and origin Y (10 / 50) / (100 / 50) = 0.1.
                var scale = r.Width / windowRect.Width;
                var translateX = (windowRect.Left - r.Left) / r.Width;
                var translateY = ((windowRect.Top - r.Top) / r.Height) / (r.Width / r.Height);

                this.MultiScaleImage.ViewportWidth = 1 / scale;
                this.MultiScaleImage.ViewportOrigin = new Point(translateX, translateY);
                this.MultiScaleImage.Visibility = Visibility.Visible;
                return;
            }

            MultiScaleImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Occurs when a tile is obtained
        /// </summary>
        public event ImageStreamValidEventHandler MapImageStreamValid;
    }
}
