/*
 * Hosts an XamMap's drawing surface: a Grid with a multiscale tile image underneath and a root
 * canvas on top that holds each map layer with its text and shape canvases, a grid-line canvas,
 * and the drag and zoom-preview rectangle paths. The map is found by walking up the LogicalParent
 * chain. Setting LogicalParent unhooks map events, input handlers and layer visuals from the old
 * map and hooks them to the new one, so mouse and key input go to the map's state machine. Map
 * events then drive the overlays: drag and zoom rect changes reshape the paths, and window rect
 * changes start the window animator and rescale stroke widths. The visual tree is built once the
 * template supplies a ContentPresenter, and grid lines are redrawn from the map projection
 * whenever a grid property or the display mode calls CreateGridContent.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors.Controls.Maps.Primitives;
using Synetors.Primitives;

namespace Synetors.Controls.Maps
{
	/// <inheritdoc/>
	[DesignTimeVisible(false)]
	[TemplatePart(Name = ContentPresenterName, Type = typeof(ContentPresenter))]
	[StyleTypedProperty(Property = "DragStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = "PreviewStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	public sealed class MapViewport : Control, ILogicalObject
	{
		/// <summary>
		/// Holds the grid shadow path and grid path, shadow first; it is added to RootCanvas once,
		/// when the first ContentPresenter is assigned, and GridDisplayMode sets its visibility and
		/// Z-index.
		/// </summary>
		private Canvas							GridCanvas;
		private System.Windows.Shapes.Path		GridPath;
		private System.Windows.Shapes.Path		GridShadowPath;
		private System.Collections.Generic.List<System.Windows.Controls.TextBlock> GridTexts;
		private System.Collections.Generic.List<System.Windows.Controls.TextBlock> GridShadowTexts;
		private MapGridDisplayMode				gridDisplayMode;
		/// <summary>
		/// Template part looked up in OnApplyTemplate and handed to the ContentPresenter setter,
		/// which builds the visual tree inside it.
		/// </summary>
		private const string ContentPresenterName = "RootElement";

		/// <summary>
		/// Initializes a new instance of the <see cref="MapViewport"/> class.
		/// </summary>
		public MapViewport()
		{
			this.DefaultStyleKey = typeof(MapViewport);
			// The DragPath and PreviewPath setters apply the style current at this point; styles
			// assigned later reach the paths through OnDragStyleChanged and OnPreviewStyleChanged.
			this.DragPath = new Path();
			this.PreviewPath = new Path();
			this.GridCanvas = new Canvas();
			this.GridPath = new Path();
			this.GridShadowPath = new Path();
			this.GridTexts = new System.Collections.Generic.List<System.Windows.Controls.TextBlock>();
			this.GridShadowTexts = new System.Collections.Generic.List<System.Windows.Controls.TextBlock>();
			this.windowAnimator = new WindowAnimator(this);
			// Makes the first CreateGridContent start the clip from the map's current WindowRect
			// instead of merging it with a ClipRect that has never been set.
			this.ResetClip = true;
			// Marking the request handled stops it from bubbling, so ancestors such as a
			// ScrollViewer do not scroll when the viewport asks to be brought into view, for
			// example on focus.
			this.RequestBringIntoView += (o, e) => { e.Handled = true; };
			this.GotFocus += (o, e) => { VisualStateManager.GoToState(this, FocusedState, true); };
			this.LostFocus += (o, e) => { VisualStateManager.GoToState(this, UnfocusedState, true); };
			this.SizeChanged += MapViewport_SizeChanged;
		}

		#region Grid Dependency Properties, Etc.
		/// <summary>
		/// Identifies the <see cref="GridStroke"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridStrokeProperty = DependencyProperty.Register("GridStroke", typeof(Brush), typeof(MapViewport), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(128, 255, 255, 255)), delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as MapViewport).CreateGridContent(); }));
		/// <summary>
		/// Identifies the <see cref="GridStrokeThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridStrokeThicknessProperty = DependencyProperty.Register("GridStrokeThickness", typeof(double), typeof(MapViewport), new PropertyMetadata(0.5, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as MapViewport).CreateGridContent(); }));
		/// <summary>
		/// Identifies the <see cref="GridShadowStroke"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridShadowStrokeProperty = DependencyProperty.Register("GridShadowStroke", typeof(Brush), typeof(MapViewport), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(64, 0, 0, 0)), delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as MapViewport).CreateGridContent(); }));
		/// <summary>
		/// Identifies the <see cref="GridShadowOffset"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GridShadowOffsetProperty = DependencyProperty.Register("GridShadowOffset", typeof(Point), typeof(MapViewport), new PropertyMetadata(new Point(1.2, 1.2), delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as MapViewport).CreateGridContent(); }));
		/// <summary>
		/// Visual state names; Focused and Unfocused are applied by the focus handlers wired in the
		/// constructor.
		/// </summary>
		internal static readonly string NormalState = "Normal";
		internal static readonly string MouseOverState = "MouseOver";
		private static readonly string FocusedState = "Focused";
		private static readonly string UnfocusedState = "Unfocused";
		internal static readonly string PanningState = "Panning";
		internal static readonly string SelectingState = "Selecting";
		internal static readonly string ZoomingState = "Zooming";
		internal static readonly string IdleState = "Idle";
		/// <inheritdoc/>
		public Brush GridStroke
		{
			get { return (Brush)GetValue(GridStrokeProperty); }
			set { SetValue(GridStrokeProperty, value); }
		}

		/// <inheritdoc/>
		public double GridStrokeThickness
		{
			get { return (double)GetValue(GridStrokeThicknessProperty); }
			set { SetValue(GridStrokeThicknessProperty, value); }
		}

		/// <inheritdoc/>
		public Brush GridShadowStroke
		{
			get { return (Brush)GetValue(GridShadowStrokeProperty); }
			set { SetValue(GridShadowStrokeProperty, value); }
		}

		/// <inheritdoc/>
		public Point GridShadowOffset
		{
			get { return (Point)GetValue(GridShadowOffsetProperty); }
			set { SetValue(GridShadowOffsetProperty, value); }
		}

		/// <summary>
		/// Hidden only collapses the canvas and returns, so a grid drawn earlier may be stale.
		/// Leaving Hidden rebuilds the content before showing it, because CreateGridContent draws
		/// nothing while Hidden. Switching between two visible modes only changes the Z-index: 1000
		/// for Front puts the grid level with PreviewPath and below DragPath (1001), and 0
		/// otherwise.
		/// </summary>
		internal MapGridDisplayMode GridDisplayMode
		{
			get { return this.gridDisplayMode; }
			set
			{
				MapGridDisplayMode old = this.gridDisplayMode;
				this.gridDisplayMode = value;
				if (this.gridDisplayMode == MapGridDisplayMode.Hidden)
				{
					this.GridCanvas.Visibility = Visibility.Collapsed;
					return;
				}
				if (old == MapGridDisplayMode.Hidden)
				{
					CreateGridContent();
					this.GridCanvas.Visibility = Visibility.Visible;
				}
				Panel.SetZIndex(this.GridCanvas, this.GridDisplayMode == MapGridDisplayMode.Front ? 1000 : 0);
			}
		}

		/// <summary>
		/// Children are cleared first, so every early return leaves the grid empty rather than
		/// stale.
		/// </summary>
		internal void CreateGridContent()
		{
			if (this.GridCanvas == null)
			{
				return;
			}
			this.GridCanvas.Children.Clear();
			double map_to_screen = GetCurrentViewportScale();
			// Drawing needs a visible mode, a map with a projection and a positive scale; a scale
			// of 0 would make the divisions below infinite.
			if (this.GridDisplayMode != MapGridDisplayMode.Hidden && this.Map != null && this.Map.MapProjection != null && map_to_screen > 0)
			{
				if (this.ResetClip)
				{
					this.ResetClip = false;
					this.ClipRect = this.Map.WindowRect;
				}
				else
				{
					// ClipRect grows to the union of the old clip and the current window, so the
					// rendered grid covers every area shown since the last reset. Example: clip
					// (0,0,10,10) and window (5,5,10,10) give left 0, top 0, width max(10,15)-0 =
					// 15, height 15, so the clip becomes (0,0,15,15).
					double left = Math.Min(this.ClipRect.Left, this.Map.WindowRect.Left);
					double top = Math.Min(this.ClipRect.Top, this.Map.WindowRect.Top);
					// A NaN or infinite corner would poison every later union, so the grid is left
					// empty and ClipRect is kept.
					if (double.IsInfinity(left) || double.IsInfinity(top) || double.IsNaN(left) || double.IsNaN(top))
					{
						return;
					}
					this.ClipRect = new Rect(left, top, Math.Max(this.ClipRect.Right, this.Map.WindowRect.Right) - left, Math.Max(this.ClipRect.Bottom, this.Map.WindowRect.Bottom) - top);
				}
				this.Map.MapProjection.RenderGrid(this.GridPath, this.Map.ActualWorldRect, this.ClipRect);
				this.GridPath.Stroke = this.GridStroke;
				// Dividing by the map-to-screen scale keeps grid lines at a constant on-screen
				// width as the view zooms: 0.5 at scale 4 becomes 0.125 in canvas units, which is
				// drawn as 0.5 pixels.
				this.GridPath.StrokeThickness = this.GridStrokeThickness / map_to_screen;
				// The shadow offset is also in screen pixels and scaled the same way, so (1.2,
				// 1.2) at scale 4 shifts the shadow by 0.3 canvas units.
				double shadow_offset_x = this.GridShadowOffset.X / map_to_screen;
				double shadow_offset_y = this.GridShadowOffset.Y / map_to_screen;
				this.GridShadowPath.RenderTransform = new TranslateTransform { X = shadow_offset_x, Y = shadow_offset_y };
				this.GridShadowPath.Stroke = this.GridShadowStroke;
				this.GridShadowPath.StrokeThickness = this.GridPath.StrokeThickness;
				// The shadow gets its own copy of the geometry, so the same Data is not shared by
				// two paths.
				this.GridShadowPath.Data = GeometryUtil.Duplicate(this.GridPath.Data);
				// The shadow is added before the grid path so the grid draws on top of it.
				this.GridCanvas.Children.Add(this.GridShadowPath);
				this.GridCanvas.Children.Add(this.GridPath);
			}
		}
		#endregion
		/// <summary>
		/// CurrentViewportScale set to NaN means no override, and the scale is derived from the
		/// map's ViewportScale times WindowScale; any other value, including 0, is returned as is.
		/// </summary>
		private double GetCurrentViewportScale()
		{
			if (double.IsNaN(CurrentViewportScale))
			{
				return Map.ViewportScale * Map.WindowScale;
			}
			else
			{
				return CurrentViewportScale;
			}
		}

		/// <summary>
		/// Until something assigns it, this holds 0, which GetCurrentViewportScale returns and
		/// CreateGridContent treats as no usable scale.
		/// </summary>
		internal double CurrentViewportScale { get; set; }

		/// <summary>
		/// When true, the next grid render restarts ClipRect from the current window;
		/// CreateGridContent clears the flag after using it.
		/// </summary>
		internal bool ResetClip { get; set; }

		/// <summary>
		/// Union of the window rects seen since the last reset, passed to RenderGrid as the area to
		/// draw.
		/// </summary>
		internal Rect ClipRect { get; private set; }

		/// <inheritdoc/>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Any infinite dimension is derived from the other using the ratio MathUtil.PHI, and
			// width falls back to 320 when both are infinite, giving height 320 / MathUtil.PHI.
			// Finite sizes are returned unchanged, so the viewport always claims all the space it
			// is offered.
			double ratio = MathUtil.PHI;
			if (availableSize.Height == double.PositiveInfinity)
			{
				if (availableSize.Width == double.PositiveInfinity)
				{
					availableSize.Width = 320;
				}
				availableSize.Height = availableSize.Width / ratio;
			}
			if (availableSize.Width == double.PositiveInfinity)
			{
				availableSize.Width = availableSize.Height * ratio;
			}
			return availableSize;
		}

		/// <summary>
		/// Start of the logical parent chain that the Map getter walks to find the owning XamMap.
		/// </summary>
		private ILogicalObject logicalParent;
		/// <inheritdoc/>
		public ILogicalObject LogicalParent
		{
			get
			{
				return this.logicalParent;
			}
			// Map is resolved through the parent, so the old map must be detached before the field
			// changes and the new one attached after. Input handlers are attached only while a map
			// is found, which lets the forwarding handlers use Map without a null check.
			set
			{
				if (this.logicalParent == value)
				{
					return;
				}
				if (this.Map != null)
				{
					this.Map.LayersChanged -= Map_LayersChanged;
					this.Map.WindowRectChanged -= Map_WindowRectChanged;
					this.Map.ZoomRectChanged -= Map_ZoomRectChanged;
					this.Map.DragRectChanged -= Map_DragRectChanged;

					this.MouseLeftButtonDown -= MapViewport_MouseLeftButtonDown;
					this.MouseMove -= MapViewport_MouseMove;
					this.MouseLeftButtonUp -= MapViewport_MouseLeftButtonUp;
					this.MouseLeave -= MapViewport_MouseLeave;
					this.MouseEnter -= MapViewport_MouseEnter;
					this.MouseWheel -= MapViewport_MouseWheel;
					this.KeyDown -= MapViewport_KeyDown;
					this.KeyUp -= MapViewport_KeyUp;

					if (this.RootCanvas != null && this.Map.Layers != null)
					{
						foreach (MapLayer mapLayer in this.Map.Layers)
						{
							// A layer's text and shape canvases are removed together with the
							// layer, and only when the layer itself is still a child.
							if (RootCanvas.Children.Contains(mapLayer))
							{
								RootCanvas.Children.Remove(mapLayer);
								RootCanvas.Children.Remove(mapLayer.TextCanvas);
								RootCanvas.Children.Remove(mapLayer.ShapeCanvas);
							}
						}
					}
				}
				this.logicalParent = value;
				if (this.Map != null)
				{
					this.Map.LayersChanged += Map_LayersChanged;
					this.Map.WindowRectChanged += Map_WindowRectChanged;
					this.Map.ZoomRectChanged += Map_ZoomRectChanged;
					this.Map.DragRectChanged += Map_DragRectChanged;

					if (this.RootCanvas != null && this.Map.Layers != null)
					{
						foreach (MapLayer mapLayer in this.Map.Layers)
						{
							if (!RootCanvas.Children.Contains(mapLayer))
							{
								RootCanvas.Children.Add(mapLayer);
								RootCanvas.Children.Add(mapLayer.TextCanvas);
								RootCanvas.Children.Add(mapLayer.ShapeCanvas);
								// Binds the shape canvas's Effect to the layer's Effect, so an
								// effect set on the layer also applies to its shapes.
								mapLayer.ShapeCanvas.SetBinding(MapViewport.EffectProperty, new System.Windows.Data.Binding("Effect") { Source = mapLayer });
							}
						}
					}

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
		/// Each input handler passes its trigger, the map and the event args to the map's state
		/// machine, which decides what panning, selecting or zooming follows.
		/// </summary>
		private void MapViewport_MouseLeftButtonDown(object o, MouseButtonEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeftButtonDown, Map, e); }
		private void MapViewport_MouseMove(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseMove, Map, e); }
		private void MapViewport_MouseLeftButtonUp(object o, MouseButtonEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeftButtonUp, Map, e); }
		private void MapViewport_MouseLeave(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseLeave, Map, e); }
		private void MapViewport_MouseEnter(object o, MouseEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseEnter, Map, e); }
		private void MapViewport_MouseWheel(object o, MouseWheelEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.MouseWheel, Map, e); }
		private void MapViewport_KeyDown(object o, KeyEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.KeyDown, Map, e); }
		private void MapViewport_KeyUp(object o, KeyEventArgs e) { Map.StateMachine.Dispatch(MapStateTrigger.KeyUp, Map, e); }

		/// <inheritdoc/>
		public XamMap Map
		{
			// Walks up the chain until it reaches an XamMap and returns null if none is found. The
			// result is computed on every access, so changing any parent in the chain changes it.
			get
			{
				ILogicalObject parent = LogicalParent;

				while (parent != null && parent as XamMap == null)
					parent = parent.LogicalParent;

				return (XamMap)parent;
			}
		}

		#region Rect
		/// <summary>
		/// Only Width and Height are ever written, so the position stays (0,0).
		/// </summary>
		private Rect _rect;
		/// <inheritdoc/>
		public Rect Rect
		{
			// The size tracks RootCanvas's actual size and is 0x0 before RootCanvas exists;
			// Map_WindowRectChanged relies on this to skip work until the surface has been laid
			// out.
			get
			{
				if (this.RootCanvas != null)
				{
					this._rect.Width = this.RootCanvas.ActualWidth;
					this._rect.Height = this.RootCanvas.ActualHeight;
				}
				else
				{
					this._rect.Width = 0;
					this._rect.Height = 0;
				}
				return this._rect;
			}
		}
		#endregion

		#region DragStyle
		/// <summary>
		/// Rubber-band rectangle shown while dragging; its Z-index of 1001 keeps it above the
		/// preview path and a front grid, both at 1000.
		/// </summary>
		private Path dragPath;
		/// <inheritdoc/>
		public Path DragPath
		{
			get
			{
				return this.dragPath;
			}
			private set
			{
				this.dragPath = value;
				if (this.dragPath != null)
				{
					this.DragPath.Style = this.DragStyle;
					Panel.SetZIndex(this.DragPath, 1001);
				}
			}
		}

		/// <inheritdoc/>
		public static readonly DependencyProperty DragStyleProperty = DependencyProperty.Register("DragStyle", typeof(Style), typeof(MapViewport), new PropertyMetadata(OnDragStyleChanged));
		/// <inheritdoc/>
		public Style DragStyle
		{
			get
			{
				return GetValue(DragStyleProperty) as Style;
			}
			set
			{
				SetValue(DragStyleProperty, value);
			}
		}
		/// <summary>
		/// Forwards the new style to the existing path; if the style changes before the path
		/// exists, the DragPath setter applies it when the path is assigned.
		/// </summary>
		private static void OnDragStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapViewport viewport = d as MapViewport;
			if (viewport != null && viewport.DragPath != null)
			{
				viewport.DragPath.Style = e.NewValue as Style;
			}
		}
		#endregion

		#region PreviewStyle
		/// <summary>
		/// Zoom preview outline, drawn at Z-index 1000.
		/// </summary>
		private Path previewPath;
		/// <inheritdoc/>
		public Path PreviewPath
		{
			get
			{
				return this.previewPath;
			}
			private set
			{
				this.previewPath = value;
				if (this.previewPath != null)
				{
					this.PreviewPath.Style = this.PreviewStyle;
					Panel.SetZIndex(this.PreviewPath, 1000);
				}
			}
		}

		/// <inheritdoc/>
		public static readonly DependencyProperty PreviewStyleProperty = DependencyProperty.Register("PreviewStyle", typeof(Style), typeof(MapViewport), new PropertyMetadata(OnPreviewStyleChanged));
		/// <inheritdoc/>
		public Style PreviewStyle
		{
			get
			{
				return GetValue(PreviewStyleProperty) as Style;
			}
			set
			{
				SetValue(PreviewStyleProperty, value);
			}
		}
		/// <summary>
		/// Same forwarding as OnDragStyleChanged, for the preview path.
		/// </summary>
		private static void OnPreviewStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapViewport viewport = d as MapViewport;
			if (viewport != null && viewport.PreviewPath != null)
			{
				viewport.PreviewPath.Style = e.NewValue as Style;
			}
		}
		#endregion

		/// <summary>
		/// Gates Map_WindowRectChanged so no animation starts before the template has been applied.
		/// </summary>
		private bool _isTemplateApplied = false;
		/// <inheritdoc/>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			ContentPresenter = GetTemplateChild(ContentPresenterName) as ContentPresenter;
			_isTemplateApplied = true;
		}

		/// <summary>
		/// Assigning this builds the viewport's content inside it the first time, and moves that
		/// content on later assignments.
		/// </summary>
		private ContentPresenter contentPresenter;
		/// <summary>
		/// Gets the <see cref="ContentPresenter"/> for the <see cref="MapViewport"/>.
		/// </summary>
		public ContentPresenter ContentPresenter
		{
			get
			{
				return this.contentPresenter;
			}
			set
			{
				// When a presenter already exists, its content is detached before it is put into
				// the new one, because an element can have only one visual parent. The grid
				// rebuild is queued with BeginInvoke and runs later on the UI thread.
				if (this.contentPresenter != null)
				{
					var element = this.contentPresenter.Content;
					this.contentPresenter.Content = null;
					this.contentPresenter = value;
					this.contentPresenter.Content = element;
					Dispatcher.BeginInvoke(new Action(CreateGridContent));
					return;
				}
				this.contentPresenter = value;
				// Children added later draw on top, so the tile image sits under RootCanvas.
				Grid grid = new Grid();
				if (this.MultiScaleImage == null)
				{
					this.MultiScaleImage = new XamMultiScaleImage();
					// With no MapImageStreamValid subscriber, every image stream is accepted.
					this.MultiScaleImage.ImageStreamValid += (o, e) => { return MapImageStreamValid != null ? MapImageStreamValid(o, e) : true; };
					this.MultiScaleImage.Visibility = Visibility.Collapsed;
					if (this.Map != null)
					{
						// The image stays collapsed unless the map has a tile source.
						this.MultiScaleImage.Source = (XamMultiScaleTileSource)this.Map.MapTileSource;
						this.MultiScaleImage.Visibility = this.Map.MapTileSource != null ? Visibility.Visible : Visibility.Collapsed;
					}
					grid.Children.Add(this.MultiScaleImage);
				}
				if (this.RootCanvas == null)
				{
					this.RootCanvas = new Canvas();
					if (contentPresenter.Parent is Border)
					{
						RootCanvas.SizeChanged += (o, e) => { };
					}

					if (this.Map != null && this.Map.Layers != null)
					{
						foreach (MapLayer mapLayer in this.Map.Layers)
						{
							if (!RootCanvas.Children.Contains(mapLayer))
							{
								RootCanvas.Children.Add(mapLayer);
								RootCanvas.Children.Add(mapLayer.TextCanvas);
								RootCanvas.Children.Add(mapLayer.ShapeCanvas);
							}
						}
					}
					// The grid canvas, drag path and preview path are added after the initial
					// layers; the Z-index values set on them decide their order against the
					// layers.
					RootCanvas.Children.Add(this.GridCanvas);
					if (this.DragPath != null)
					{
						RootCanvas.Children.Add(this.DragPath);
					}
					if (this.PreviewPath != null)
					{
						RootCanvas.Children.Add(this.PreviewPath);
					}
					grid.Children.Add(this.RootCanvas);
				}
				contentPresenter.Content = grid;
			}
		}

		/// <inheritdoc/>
		public Canvas RootCanvas { get; private set; }

		/// <summary>
		/// Gets a reference to the internal <see cref="Synetors.Controls.Maps.XamMultiScaleImage"/>.
		/// </summary>
		public XamMultiScaleImage MultiScaleImage { get; private set; }

		/// <summary>
		/// Occurs just prior to displaying an image from the <see cref="Synetors.Controls.Maps.XamMultiScaleImage"/>
		/// tile source.
		/// </summary>
		public event ImageStreamValidEventHandler MapImageStreamValid;

		/// <summary>
		/// Invoked when the map's layers change.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Arguments of the event.</param>
		private void Map_LayersChanged(object sender, MapLayersChangedEventArgs e)
		{
			// Before RootCanvas exists there is nothing to update; the ContentPresenter setter
			// adds the map's layers at that point.
			if (this.RootCanvas == null)
			{
				return;
			}
			// Contains checks stop a layer from being removed when it is absent or added twice
			// when it is already present.
			if (e.OldLayers != null)
			{
				foreach (MapLayer mapLayer in e.OldLayers)
				{
					if (RootCanvas.Children.Contains(mapLayer))
					{
						RootCanvas.Children.Remove(mapLayer);
						RootCanvas.Children.Remove(mapLayer.ShapeCanvas);
						RootCanvas.Children.Remove(mapLayer.TextCanvas);
					}
				}
			}
			if (e.NewLayers != null)
			{
				foreach (MapLayer mapLayer in e.NewLayers)
				{
					if (!RootCanvas.Children.Contains(mapLayer))
					{
						// Whether the child is added on top or below the grid
						// depends on whether these calls are made before
						// or after the grid is created.
						RootCanvas.Children.Add(mapLayer);
						RootCanvas.Children.Add(mapLayer.ShapeCanvas);
						RootCanvas.Children.Add(mapLayer.TextCanvas);
					}
				}
			}
		}

		/// <summary>
		/// An empty rect hides the drag path and keeps its geometry. Otherwise the existing
		/// RectangleGeometry is reused and resized, and the Z-index is set again to 1001.
		/// </summary>
		private void Map_DragRectChanged(object sender, MapRectChangedEventArgs e)
		{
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
				RectangleGeometry rectangle = DragPath.Data as RectangleGeometry;
				if (rectangle == null)
				{
					rectangle = new RectangleGeometry();
					DragPath.Data = rectangle;
				}
				rectangle.Rect = e.Rect;
				DragPath.Visibility = Visibility.Visible;
				Panel.SetZIndex(DragPath, 1001);
			}
		}

		/// <summary>
		/// An empty rect hides the preview. Otherwise the preview is a group of two rectangles, the
		/// current window and the adjusted zoom target.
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
			// The requested rect is passed through Map.AdjustWindowRect, so the preview shows the
			// window the map will actually use rather than the raw drag.
			Rect zoom_rect = Map.AdjustWindowRect(e.Rect);
			if (PreviewPath != null)
			{
				// The two-rectangle group is created once and then reused. Under GeometryGroup's
				// default even-odd fill rule, a fill from PreviewStyle covers only the area inside
				// exactly one of the rectangles, which marks the zoom target.
				GeometryGroup group = PreviewPath.Data as GeometryGroup;
				if (group == null)
				{
					group = new GeometryGroup();
					group.Children.Add(new RectangleGeometry());
					group.Children.Add(new RectangleGeometry());
					PreviewPath.Data = group;
				}
				Rect bbox = Map.WindowRect;
				(group.Children[0] as RectangleGeometry).Rect = bbox;
				(group.Children[1] as RectangleGeometry).Rect = zoom_rect;
				PreviewPath.Visibility = Visibility.Visible;
				Panel.SetZIndex(PreviewPath, 1000);
			}
		}

		/// <summary>
		/// Nothing runs until the template is applied and the root canvas has a non-zero size. The
		/// animator then moves the view toward the event's center and scale.
		/// </summary>
		private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
		{
			if (!_isTemplateApplied || this.Rect.Width == 0 || this.Rect.Height == 0)
			{
				return;
			}
			if (this.Map != null)
			{
				windowAnimator.Start(e.WindowCenter, e.WindowScale);
			}
			if (Map != null && Map.HasViewportMatrix && Map.ViewportScale > 0)
			{
				// Stroke widths are the inverse of the total scale, so the outlines stay about one
				// screen pixel wide: ViewportScale 2 times WindowScale 5 gives 10 and a thickness
				// of 0.1.
				double scale = 1.0 / (Map.ViewportScale * Map.WindowScale);
				if (PreviewPath != null)
				{
					PreviewPath.StrokeThickness = scale;
				}
				if (DragPath != null)
				{
					DragPath.StrokeThickness = scale;
				}
			}
		}

		/// <summary>
		/// Shared by window rect changes and resizes, and created with this viewport in the
		/// constructor.
		/// </summary>
		private readonly WindowAnimator windowAnimator;

		private void MapViewport_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// On resize, only animate window rect changes.
			if (windowAnimator != null && this.Map != null)
			{
				// A NaN center component means the map has no window position yet, so no animation
				// starts.
				if (!double.IsNaN(Map.WindowCenter.X))
				{
					if (!double.IsNaN(Map.WindowCenter.Y))
					{
						windowAnimator.Start(Map.WindowCenter, Map.WindowScale);
					}
				}
			}
		}

		/// <summary>
		/// Updates the viewport associated with the multiscale image, based on
		/// the current map and window rectangles.
		/// </summary>
		/// <remarks>
		/// The viewport on the MSI must be in a form that can be applied to 
		/// images of the world using standard web-mercator projection.
		/// It can't account for the fact that our current map projection
		/// might be something else, and it doesn't directly accept a 
		/// geographic coordinate range, but we can approximate this to a 
		/// high enough accuracy.
		/// </remarks>
		internal void UpdateMultiScaleImageViewport(Rect windowRect)
		{
			// The projection's longitude and latitude limits are projected to map coordinates to
			// find the area the tile image covers.
			Point top_left = this.Map.MapProjection.ProjectToMap(new Point(Map.MapProjection.MinLongitude, Map.MapProjection.MinLatitude));
			Point bottom_right = this.Map.MapProjection.ProjectToMap(new Point(Map.MapProjection.MaxLongitude, Map.MapProjection.MaxLatitude));
			double width = bottom_right.X - top_left.X;
			double height = top_left.Y - bottom_right.Y;
			// A projected world with no positive width or height cannot be mapped onto the tile
			// image, so the image is hidden.
			if (width > 0 && height > 0)
			{
				Rect map_rect = new Rect(top_left.X, bottom_right.Y, bottom_right.X - top_left.X, top_left.Y - bottom_right.Y);
				// The multiscale image measures its viewport in units of image width.
				// ViewportWidth is the visible fraction of that width, and origin_y is the
				// vertical offset divided by the map width. Example: map_rect (0,0,400,200) and
				// window (100,50,100,50) give scale 4, ViewportWidth 0.25, origin_x 100/400 = 0.25
				// and origin_y (50/200)/2 = 0.125, which equals 50/400.
				double scale = map_rect.Width / windowRect.Width;
				double origin_x = (windowRect.Left - map_rect.Left) / map_rect.Width;
				double origin_y = ((windowRect.Top - map_rect.Top) / map_rect.Height) / (map_rect.Width / map_rect.Height);
				MultiScaleImage.ViewportWidth = 1 / scale;
				MultiScaleImage.ViewportOrigin = new Point(origin_x, origin_y);
				MultiScaleImage.Visibility = Visibility.Visible;
			}
			else
			{
				MultiScaleImage.Visibility = Visibility.Collapsed;
			}
		}
	}
}
