/*
 * Draws a small overview of the map's world area, with a framed rectangle for the map's current
 * window and a second framed rectangle previewing a pending zoom, and lets the user pan the map by
 * pressing and dragging inside it. Setting LogicalParent locates the XamMap ancestor and
 * subscribes to its world, window and zoom rectangle events; applying the template hands a lazily
 * built canvas holding the three paths to the content presenter. Update computes one
 * scale-and-offset matrix from world coordinates to canvas pixels, which is used forwards to draw
 * and inverted to turn mouse positions into new map window centers. The mouse handlers share the
 * capture flag, the saved window center and the element whose focus is restored when panning ends.
 */
#region Using directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
using Synetors.Controls.Maps.AutomationPeers;

using Synetors;

#endregion // Using directives

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a control that provides a navigable thumbnail view of map content.
	/// </summary>
	[StyleTypedProperty(Property="WindowStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = "PreviewStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[StyleTypedProperty(Property = "WorldStyle", StyleTargetType = typeof(System.Windows.Shapes.Path))]
	[TemplatePart(Name = "RootElement", Type = typeof(ContentPresenter))]
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Panning", GroupName = "ActionStates")]
	[TemplateVisualState(Name = "Idle", GroupName = "ActionStates")]
	[TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
	[TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
	
	public sealed class MapThumbnailPane : ContentControl, ILogicalObject
	{
        #region Member Variables

        private ContentPresenter contentPresenter;
		private ILogicalObject logicalParent;
		/// <summary>
		/// Element that had focus within the map when panning started; focus is handed back to it
		/// on button release or Escape, then the field is cleared.
		/// </summary>
		private Control focussedElement;
		/// <summary>
		/// True only between a successful CaptureMouse and the loss of capture; the move, up and
		/// Escape handlers act only while it is set.
		/// </summary>
		private bool isMouseCaptured;
		/// <summary>
		/// Built once by the ContentPresenter setter and reused when the template is applied again,
		/// so the three paths are never recreated.
		/// </summary>
		private Canvas RootCanvas;
		/// <summary>
		/// World-to-canvas transform rebuilt by Update; it starts as the identity, so a press that
		/// happens before any Update maps canvas points to world points unchanged.
		/// </summary>
		private Matrix matrix;
		/// <summary>
		/// The window and preview paths each hold a GeometryGroup of two rectangles: child 0 is an
		/// oversized outer rectangle and child 1 the marked area. A GeometryGroup fills with
		/// EvenOdd by default, so the overlap is left unfilled and each path paints a frame around
		/// a hole.
		/// </summary>
		private Path worldPath, windowPath, previewPath;

		#endregion // Member Variables

		#region Constants

		/// <summary>
		/// The name of the content presenter template part.
		/// </summary>
		public const string ContentPresenterName = "RootElement";

		/// <summary>
		/// Visual state names, matching the TemplateVisualState attributes on the class.
		/// </summary>
		private static readonly string NormalState			= "Normal";
		private static readonly string MouseOverState		= "MouseOver";
		private static readonly string PanningState			= "Panning";
		private static readonly string IdleState			= "Idle";
		private static readonly string FocusedState			= "Focused";
		private static readonly string UnfocusedState		= "Unfocused";

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MapThumbnailPane"/> class.
		/// </summary>
		public MapThumbnailPane()
		{
			this.DefaultStyleKey = typeof(MapThumbnailPane);

			this.matrix = new Matrix();

			// The style properties still hold their defaults here, so later style changes reach
			// the paths through the property-changed callbacks rather than through these
			// initializers.
			this.worldPath = new Path
			{
				Data = new RectangleGeometry { RadiusX = 3, RadiusY = 3 },
				Style = this.WorldStyle
			};

			if (this.WorldBackground != null)
				this.worldPath.Fill = this.WorldBackground;

			this.windowPath = new Path
			{
				Data = new GeometryGroup(),
				Style = this.WindowStyle
			};
			(this.windowPath.Data as GeometryGroup).Children.Add(new RectangleGeometry());
			(this.windowPath.Data as GeometryGroup).Children.Add(new RectangleGeometry());

			this.previewPath = new Path
			{
				Data = new GeometryGroup(),
				Visibility = Visibility.Collapsed,
				Style = this.PreviewStyle
			};

			(this.previewPath.Data as GeometryGroup).Children.Add(new RectangleGeometry());
			(this.previewPath.Data as GeometryGroup).Children.Add(new RectangleGeometry());

			this.MouseLeftButtonDown += new MouseButtonEventHandler(this.MapThumbnail_MouseLeftButtonDown);
			this.MouseMove += new MouseEventHandler(this.MapThumbnail_MouseMove);
			this.MouseLeftButtonUp += new MouseButtonEventHandler(this.MapThumbnail_MouseLeftButtonUp);
			this.KeyDown += new KeyEventHandler(this.MapThumbnail_KeyDown);

			this.GotFocus += delegate
			{
				VisualStateManager.GoToState(this, FocusedState, true);
			};

			this.LostFocus += delegate
			{
				VisualStateManager.GoToState(this, UnfocusedState, true);
			};

			this.MouseEnter += delegate
			{
				VisualStateManager.GoToState(this, MouseOverState, true);
			};

			this.MouseLeave += delegate
			{
				VisualStateManager.GoToState(this, NormalState, true);
			};

			// Runs for every loss of capture, including the explicit releases in the button-up and
			// Escape handlers, so the flag cannot stay set after a drag ends.
			this.LostMouseCapture += delegate
			{
				this.isMouseCaptured = false;

				VisualStateManager.GoToState(this, IdleState, true);
			};
		}

		#endregion // Constructor

        #region Methods
        #region Protected

        #region OnApplyTemplate

        /// <exclude />
		public override void OnApplyTemplate()
		{

            base.OnApplyTemplate();


            // If the template has no RootElement part this assigns null, which only detaches the
            // canvas from the previous presenter.
            this.ContentPresenter = this.GetTemplateChild(MapThumbnailPane.ContentPresenterName) as ContentPresenter;


            VisualStateManager.GoToState(this, NormalState, true);

            // Redraws now in case the map and canvas size were already known before the template
            // arrived.
            this.Update();
        }

		#endregion // OnApplyTemplate

		#region MeasureOverride
      
		/// <summary>
		/// Provides the behavior for the Measure pass of layout. Measures the
		/// <see cref="T:System.Windows.FrameworkElement"/> by returning a <see cref="T:System.Windows.Size"/>
		/// representing the size it requires in layout.
		/// </summary>
		/// <param name="availableSize">The available <see cref="T:System.Windows.Size"/> that was given
		/// by the layout system. Often (but not always) represents the resulting size of the parent in layout.
		/// </param>
		/// <returns>
		/// The <see cref="T:System.Windows.Size"/> that represents the required size after measuring.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Without a map, or with an empty world rectangle, the pane defaults to an aspect
			// ratio of PHI.
			double aspect = MathUtil.PHI;

			if (this.Map != null)
			{
				var rect = this.Map.ActualWorldRect;

				if (!rect.IsEmpty)
				{
					aspect = this.Map.ActualWorldRect.Width / this.Map.ActualWorldRect.Height;

					// A zero-height world rectangle gives Infinity and 0/0 gives NaN; either falls
					// back to an aspect of 1 before snapping.
					if (Double.IsNaN(aspect) || Double.IsInfinity(aspect))
						aspect = 1;

					// Snaps the aspect up to a whole multiple of PHI, so small changes in the
					// world's shape do not resize the pane: a world aspect of 1.5 × PHI gives
					// Ceiling(1.5) = 2 and an aspect of 2 × PHI.
					aspect = MathUtil.PHI * Math.Ceiling(aspect / MathUtil.PHI);
				}
			}

			// Any infinite dimension is derived from the other one; when both are unconstrained
			// the width becomes 128, so with no map the height is 128 / PHI.
			if (availableSize.Height == Double.PositiveInfinity)
			{
				if (availableSize.Width == Double.PositiveInfinity)
					availableSize.Width = 128;

				availableSize.Height = availableSize.Width / aspect;
			}

			if (availableSize.Width == Double.PositiveInfinity)
			{
				availableSize.Width = availableSize.Height * aspect;
			}

			// Finite constraints are returned as given, so the pane fills whatever finite space it
			// is offered.
			return availableSize;
		}

        #endregion // MeasureOverride 

        #endregion // Protected
        #endregion // Methods
        #region Properties
        #region Public
        #region Content Presenter

        /// <summary>
		/// Gets or sets the content presenter.
		/// </summary>
		public ContentPresenter ContentPresenter
        {
            get
            {
                return contentPresenter;
            }
            set
            {
                // Detaching the canvas from the old presenter first lets it be placed in the new
                // one, since an element can only have one visual parent.
                if (contentPresenter != null)
                    contentPresenter.Content = null;

                contentPresenter = value;

                if (contentPresenter != null)
                {
                    if (this.RootCanvas == null)
                    {
                        this.RootCanvas = new Canvas
                        {
                            Clip = new RectangleGeometry()
                        };

                        this.RootCanvas.Children.Add(this.worldPath);
                        this.RootCanvas.Children.Add(this.windowPath);
                        this.RootCanvas.Children.Add(this.previewPath);

                        // Resizes of the canvas rebuild the clip, the outer frame rectangles and
                        // the matrix.
                        this.RootCanvas.SizeChanged += new SizeChangedEventHandler(this.RootCanvas_SizeChanged);
                    }

                    contentPresenter.Content = this.RootCanvas;

                    this.Update();
                }
            }
        }
        #endregion

        #region LogicalParent

        /// <summary>
		/// Gets or sets the logical parent of the thumbnail pane.
		/// </summary>
		public ILogicalObject LogicalParent
		{
			get
			{
				return this.logicalParent;
			}
			set
			{
				// Unsubscribes while Map still resolves through the old parent; Map is derived
				// from LogicalParent, so doing this after the assignment would detach from the
				// wrong map or none.
				if (this.Map != null)
				{
					// Removal works with a freshly created delegate because delegates compare
					// equal when they have the same target and method.
					this.Map.ActualWorldRectChanged -= new MapWorldRectChangedEventHandler(this.Map_WorldRectChanged);
					this.Map.WindowRectChanged -= new MapWindowRectChangedEventHandler(this.Map_WindowRectChanged);
					this.Map.ZoomRectChanged -= new MapRectChangedEventHandler(this.Map_ZoomRectChanged);
				}

				this.logicalParent = value;

				if (this.Map != null)
				{
					this.Map.ActualWorldRectChanged += new MapWorldRectChangedEventHandler(this.Map_WorldRectChanged);
					this.Map.WindowRectChanged += new MapWindowRectChangedEventHandler(this.Map_WindowRectChanged);
					this.Map.ZoomRectChanged += new MapRectChangedEventHandler(this.Map_ZoomRectChanged);
				}

				// Redraws against the new map, or leaves the paths unchanged when no map is found.
				this.Update();
			}
		}

		#endregion // LogicalParent

		#region Map

		/// <summary>
		/// Gets the map associated with the map thumbnail pane.
		/// </summary>
		public XamMap Map
		{
			get 
			{ 
				// Walks up the LogicalParent chain to the nearest XamMap, returning null when no
				// ancestor is one; the pane itself can sit below other logical objects.
				ILogicalObject logicalParent = this.LogicalParent;

				while (logicalParent != null && !(logicalParent is XamMap))
					logicalParent = logicalParent.LogicalParent;

				return (XamMap)logicalParent; 
			}
		}
		
		#endregion // Map

		#region WorldBackground Property

		/// <summary>
		/// Identifies the <see cref="WorldBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WorldBackgroundProperty = DependencyProperty.Register(
			"WorldBackground",
			typeof(Brush),
			typeof(MapThumbnailPane), new PropertyMetadata(new PropertyChangedCallback(OnWorldBackgroundChanged)));

		/// <summary>
		/// Gets or sets the Brush for painting the world rectangle.
		/// </summary>
		public Brush WorldBackground
		{
			get
			{
				return (Brush)this.GetValue(WorldBackgroundProperty);
			}
			set
			{
				this.SetValue(WorldBackgroundProperty, value);
			}
		}

		private static void OnWorldBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapThumbnailPane thumb = d as MapThumbnailPane;

			// Assigns the fill directly, which also overrides any Fill set by WorldStyle.
			if (thumb.worldPath != null)
				thumb.worldPath.Fill = thumb.WorldBackground;
		}
		#endregion // WorldBackground Property

		#region WorldStyle Property

		/// <summary>
		/// Identifies the <see cref="WorldStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WorldStyleProperty = DependencyProperty.Register(
			"WorldStyle",
			typeof(Style),
			typeof(MapThumbnailPane), new PropertyMetadata(null, new PropertyChangedCallback(OnWorldStyleChanged)));

		/// <summary>
		/// Gets or sets the style for painting the world rectangle.
		/// </summary>
		public Style WorldStyle
		{
			get
			{
				return (Style)this.GetValue(WorldStyleProperty);
			}
			set
			{
				this.SetValue(WorldStyleProperty, value);
			}
		}

		private static void OnWorldStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapThumbnailPane thumb = d as MapThumbnailPane;

			if (thumb != null && thumb.worldPath != null)
				thumb.worldPath.Style = (Style)e.NewValue;
		}

		#endregion // WorldStyle Property

		#region WindowStyle

		/// <summary>
		/// Identifies the <see cref="WindowStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowStyleProperty = DependencyProperty.Register(
			"WindowStyle",
			typeof(Style),
			typeof(MapThumbnailPane), new PropertyMetadata(null, new PropertyChangedCallback(OnWindowStyleChanged)));

		/// <summary>
		/// Gets or sets the style for painting the current window indicator.
		/// </summary>
		public Style WindowStyle
		{
			get
			{
				return (Style)this.GetValue(WindowStyleProperty);
			}
			set
			{
				this.SetValue(WindowStyleProperty, value);
			}
		}

		private static void OnWindowStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapThumbnailPane thumb = d as MapThumbnailPane;

			if (thumb != null && thumb.windowPath != null)
				thumb.windowPath.Style = (Style)e.NewValue;
		}
		#endregion // WindowStyle

		#region PreviewStyle

		/// <summary>
		/// Identifies the <see cref="PreviewStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PreviewStyleProperty = DependencyProperty.Register(
			"PreviewStyle",
			typeof(Style),
			typeof(MapThumbnailPane), new PropertyMetadata(null, new PropertyChangedCallback(OnPreviewStyleChanged)));

		/// <summary>
		/// Gets or sets the style for painting the window preview indicator.
		/// </summary>
		public Style PreviewStyle
		{
			get
			{
				return (Style)this.GetValue(PreviewStyleProperty);
			}
			set
			{
				this.SetValue(PreviewStyleProperty, value);
			}
		}

		private static void OnPreviewStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MapThumbnailPane thumb = d as MapThumbnailPane;

			if (thumb != null && thumb.previewPath != null)
				thumb.previewPath.Style = (Style)e.NewValue;
		}
		#endregion // PreviewStyle

		#region DragCursor
		/// <summary>
		/// Identifies the <see cref="DragCursor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DragCursorProperty = DependencyProperty.Register(
			"DragCursor",
			typeof(Cursor),
			typeof(MapThumbnailPane),
			new PropertyMetadata(Cursors.Hand, new PropertyChangedCallback(OnDragCursorChanged)));

		/// <summary>
		/// Gets or sets the drag cursor.
		/// </summary>
		public Cursor DragCursor
		{
			get
			{
				return (Cursor)this.GetValue(DragCursorProperty);
			}
			set
			{
				this.SetValue(DragCursorProperty, value);
			}
		}

		private static void OnDragCursorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as MapThumbnailPane).previewPath.Cursor = (Cursor)e.NewValue;
		}
		
		#endregion // DragCursor

		#endregion // Public
		#region Private

		#region WindowCenter

		/// <summary>
		/// Gets or sets the window center.
		/// </summary>
		private Point WindowCenter
		{
			// Map window center saved when a drag starts, so Escape can put the map back where it
			// was.
			get;
			set;
		}
		#endregion // WindowCenter

		#endregion // Private
		#endregion // Properties

        #region Methods
        #region Private

        #region MapThumbnail_MouseLeftButtonDown

        private void MapThumbnail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press is ignored when there is no map to pan or no canvas to measure positions
            // against.
            if (this.Map == null)
                return;

            if (this.RootCanvas == null)
                return;

            // Capture keeps move and up events coming to the pane even when the pointer leaves it
            // during the drag.
            this.isMouseCaptured = this.CaptureMouse();

            if (this.isMouseCaptured)
            {
                // Saved before the map is moved, since the next line changes the map's window
                // center.
                this.WindowCenter = this.Map.WindowCenter;

                // The inverted matrix turns the canvas point back into world coordinates, so a
                // single click already recenters the map on the clicked spot.
                this.Map.WindowCenter = this.matrix.GetInverse().Transform(e.GetPosition(this.RootCanvas));

                e.Handled = true;

                this.focussedElement = FocusManager.GetFocusedElement(this.Map) as Control;

                // The pane takes keyboard focus so its KeyDown handler can receive Escape during
                // the drag.
                this.Focus();

                VisualStateManager.GoToState(this, PanningState, true);
            }
        }

        #endregion // MapThumbnail_MouseLeftButtonDown

        #region MapThumbnail_MouseMove

        private void MapThumbnail_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseCaptured && this.Map != null && this.RootCanvas != null)
            {
                // Each move recenters the map under the pointer; the map's WindowRectChanged then
                // drives Update, which moves the window frame.
                this.Map.WindowCenter = this.matrix.GetInverse().Transform(e.GetPosition(this.RootCanvas));
            }
        }

        #endregion // MapThumbnail_MouseMove

        #region MapThumbnail_MouseLeftButtonUp

        private void MapThumbnail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Button-up without a drag in progress is left unhandled for other handlers.
            if (this.isMouseCaptured)
            {
                // The LostMouseCapture handler also clears isMouseCaptured as a result of this
                // release.
                this.ReleaseMouseCapture();

                VisualStateManager.GoToState(this, IdleState, true);

                if (this.focussedElement != null)
                {
                    this.focussedElement.Focus();
                    this.focussedElement = null;
                }

                e.Handled = true;
            }
        }

        #endregion // MapThumbnail_MouseLeftButtonUp

        #region MapThumbnail_KeyDown

        private void MapThumbnail_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape during a drag is consumed; every other key, or Escape when not dragging,
            // is marked unhandled so it can reach other handlers.
            if (this.isMouseCaptured && e.Key == Key.Escape)
            {
                this.ReleaseMouseCapture();

                VisualStateManager.GoToState(this, IdleState, true);

                // Cancels the pan by restoring the center saved at button-down, which undoes every
                // move made during the drag.
                this.Map.WindowCenter = this.WindowCenter;

                if (this.focussedElement != null)
                {
                    this.focussedElement.Focus();
                    this.focussedElement = null;
                }

                e.Handled = true;
            }
            else
                e.Handled = false;
        }

        #endregion // MapThumbnail_KeyDown 
        #region Map_ZoomRectChanged

        private void Map_ZoomRectChanged(object sender, MapRectChangedEventArgs e)
        {
            // An empty zoom rectangle hides the preview; otherwise the rectangle, as adjusted by
            // the map, is drawn in thumbnail coordinates.
            if (e.Rect.IsEmpty)
                this.previewPath.Visibility = System.Windows.Visibility.Collapsed;
            else
            {
                var rect = this.matrix.Transform(this.Map.AdjustWindowRect(e.Rect));

                ((this.previewPath.Data as GeometryGroup).Children[1] as RectangleGeometry).Rect = this.MinimumRect(rect, 4, 4);

                this.previewPath.Visibility = System.Windows.Visibility.Visible;
            }
        }


        #endregion // Map_ZoomRectChanged

        #region Map_WindowRectChanged

        private void Map_WindowRectChanged(object sender, MapWindowRectChangedEventArgs e)
        {
            // Both window and world changes call Update, which rebuilds the matrix, so the world
            // shape and the window frame are redrawn together.
            this.Update();
        }

        #endregion // Map_WindowRectChanged

        #region Map_WorldRectChanged

        private void Map_WorldRectChanged(object sender, MapWorldRectChangedEventArgs e)
        {
            this.Update();
        }

        #endregion // Map_WorldRectChanged
        #region RootCanvas_SizeChanged

        /// <summary>
        /// The clip keeps the oversized outer frame rectangles from drawing outside the canvas.
        /// </summary>
        private void RootCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            (this.RootCanvas.Clip as RectangleGeometry).Rect = new Rect(
                0,
                0,
                this.RootCanvas.ActualWidth,
                this.RootCanvas.ActualHeight
            );

            // Uses the pane's own size rather than the canvas size, enlarged with GetInflated(2,
            // 2) so the outer edge of each frame lies beyond the clipped area and only the shaded
            // surround shows.
            var r = new Rect(0, 0, this.ActualWidth, this.ActualHeight).GetInflated(2, 2);

            ((this.previewPath.Data as GeometryGroup).Children[0] as RectangleGeometry).Rect = r;
            ((this.windowPath.Data as GeometryGroup).Children[0] as RectangleGeometry).Rect = r;

            this.Update();
        }
        #endregion // RootCanvas_SizeChanged

        #region MinimumRect

        /// <summary>
        /// Grows a rectangle uniformly about its center when either side is at or below its
        /// minimum, keeping its proportions. Example with minimums 6 and 6 on a 2 × 10 rectangle:
        /// factor = Min(2/6, 10/6) = 1/3, giving 6 × 30, moved left by 2 and up by 10 to stay
        /// centered.
        /// </summary>
        private Rect MinimumRect(Rect rc, double minimumWidth, double minimumHeight)
        {
            // Rectangles larger than both minimums are returned unchanged.
            if (rc.Width <= minimumWidth || rc.Height <= minimumHeight)
            {
                double factor = Math.Min(rc.Width / minimumWidth, rc.Height / minimumHeight);

                double width = rc.Width / factor;
                double height = rc.Height / factor;

                return new Rect(rc.Left + 0.5 * (rc.Width - width), rc.Top + 0.5 * (rc.Height - height), width, height);
            }

            return rc;
        }

        #endregion // MinimumRect

        #region Update

        /// <summary>
        /// Redraws only when the map and its world, window and viewport rectangles are all
        /// non-empty and the canvas is wider and taller than 4 pixels; otherwise the paths keep
        /// their previous geometry.
        /// </summary>
        private void Update()
        {
            if (this.Map != null)
            {
                Rect worldRect = this.Map.ActualWorldRect;

                if (!worldRect.IsEmpty)
                {
                    Rect windowRect = this.Map.WindowRect;

                    if (!windowRect.IsEmpty)
                    {
                        Rect viewportRect = this.Map.ViewportRect;

                        if (!viewportRect.IsEmpty && this.RootCanvas != null && this.RootCanvas.ActualWidth > 4 && this.RootCanvas.ActualHeight > 4)
                        {
                            var targetRect = this.Map.ActualWorldRect;
                            // Inner area inset by 2 pixels on each side, leaving room for the
                            // frame strokes.
                            var rect = new Rect(2, 2, this.RootCanvas.ActualWidth - 4, this.RootCanvas.ActualHeight - 4);

                            // Uniform scale, so the world keeps its shape and fits the tighter
                            // dimension. Example: a 200 × 100 canvas gives a 196 × 96 area; a
                            // world of 360 × 180 gives Min(0.544, 0.533) = 0.533.
                            double factor = Math.Min(rect.Width / targetRect.Width, rect.Height / targetRect.Height);

                            Point rc1 = rect.GetCenter();
                            Point rc2 = targetRect.GetCenter();

                            // Scale and translate only, with no rotation or shear; the offsets
                            // move the world center onto the area center. With the example above
                            // and a world centered on (0, 0), the offsets are (100, 50), so world
                            // (0, 0) lands at canvas (100, 50).
                            this.matrix.M11 = factor;
                            this.matrix.M21 = 0;
                            this.matrix.OffsetX = -factor * rc2.X + rc1.X;
                            this.matrix.M12 = 0;
                            this.matrix.M22 = factor;
                            this.matrix.OffsetY = -factor * rc2.Y + rc1.Y;

                            // The window frame is never drawn smaller than 6 pixels on a side, so
                            // a deeply zoomed map still shows a visible marker.
                            Rect r = this.MinimumRect(this.matrix.Transform(this.Map.WindowRect), 6, 6);

                            ((this.worldPath.Data as RectangleGeometry)).Rect = this.matrix.Transform(targetRect);
                            ((this.windowPath.Data as GeometryGroup).Children[1] as RectangleGeometry).Rect = r;
                        }
                    }
                }
            }
        }

        #endregion // Update 
        #region OnCreateAutomationPeer

        /// <exclude />
		protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies the automation peer for UI automation clients.
            return new MapThumbnailPaneAutomationPeer(this);
        }

        #endregion // OnCreateAutomationPeer
        #endregion // Private
        #endregion // Methods


    }
}
