using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// An XY (cartesian) series that renders with user-defined shapes.
	/// </summary>
    [System.Windows.StyleTypedProperty(Property = ShapeStylePropertyName, StyleTargetType = typeof(Path))]
	public class ShapeSeries : ShapeSeriesBase
	{
		#region Member Variables

		/// <summary>
		/// These start as unit-rectangle placeholders. RenderWithView replaces both on every pass
		/// that gets past the validity check.
		/// </summary>
		private ScalerParams xParams = new ScalerParams(unitRect, unitRect, false);
		private ScalerParams yParams = new ScalerParams(unitRect, unitRect, false);

		/// <summary>
		/// This static field is declared below the instance fields that use it, but static
		/// initializers run before any instance initializer, so xParams and yParams always see the
		/// unit rectangle.
		/// </summary>
		private static Rect unitRect = new Rect(0, 0, 1, 1);
		#endregion // Member Variables

		#region Properties

		#region Public Properties

		#region ShapeStyleSelector

		private const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";

        /// <summary>
        /// Identifies the <see cref="ShapeStyleSelector"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register(
			ShapeStyleSelectorPropertyName,
			typeof(StyleSelector),
			typeof(ShapeSeries),
			new PropertyMetadata(
				null, 
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(ShapeStyleSelectorPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets a style selector that will be applied on all <see cref="Shape"/> objects that the series is set as Data Source for.
        /// </summary>
        /// <value>A set of rules by which styles will be determined and later applied to the <see cref="Shape"/> objects (members).</value>
		public StyleSelector ShapeStyleSelector
		{
			get
			{
				return (StyleSelector)this.GetValue(ShapeStyleSelectorProperty);
			}
			set
			{
				this.SetValue(ShapeStyleSelectorProperty, value);
			}
		}

		#endregion // ShapeStyleSelector

		#region ShapeStyle

		private const string ShapeStylePropertyName = "ShapeStyle";

        /// <summary>
        /// Identifies the <see cref="ShapeStyle"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register(
			ShapeStylePropertyName,
			typeof(Style),
			typeof(ShapeSeries),
			new PropertyMetadata(
				null, 
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(ShapeStylePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets a style that will be applied on all <see cref="Shape"/> objects that the series is set as Data Source for.
        /// </summary>
        /// <value>A style to apply on all members of this series.</value>
		public Style ShapeStyle
		{
			get
			{
				return (Style)this.GetValue(ShapeStyleProperty);
			}
			set
			{
				this.SetValue(ShapeStyleProperty, value);
			}
		}

		#endregion // ShapeStyle

		#region MarkerType

		internal const string MarkerTypePropertyName = "MarkerType";

        /// <summary>
        /// Identifies the <see cref="MarkerType"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register(
			MarkerTypePropertyName,
			typeof(MarkerType),
			typeof(ShapeSeries),
            new PropertyMetadata(MarkerType.None,
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerTypePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the type of marker to use.
        /// </summary>
        /// <value>The type of marker to use.</value>
		[WidgetDefaultString("none")]
		public MarkerType MarkerType
		{
			get
			{
				return (MarkerType)this.GetValue(MarkerTypeProperty);
			}
			set
			{
				this.SetValue(MarkerTypeProperty, value);
			}
		}

		#endregion // MarkerType

		#region MarkerTemplate

		internal const string MarkerTemplatePropertyName = "MarkerTemplate";

        /// <summary>
        /// Identifies the <see cref="MarkerTemplate"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register(
            MarkerTemplatePropertyName,
            typeof(DataTemplate),
            typeof(ShapeSeries),
            new PropertyMetadata(
                null,
                (sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerTemplatePropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets or sets the template to use for the markers of this series.
		/// </summary>
		public DataTemplate MarkerTemplate
		{
			get
			{
				return (DataTemplate)this.GetValue(MarkerTemplateProperty);
			}
			set
			{
				this.SetValue(MarkerTemplateProperty, value);
			}
		}

        #endregion // MarkerTemplate

        #region ActualMarkerTemplate

        internal const string ActualMarkerTemplatePropertyName = "ActualMarkerTemplate";

        /// <summary>
        /// Identifies the <see cref="ActualMarkerTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActualMarkerTemplateProperty = DependencyProperty.Register(
            ActualMarkerTemplatePropertyName,
            typeof(DataTemplate),
            typeof(ShapeSeries),
            new PropertyMetadata(
                null,
                (sender, e) => (sender as ShapeSeries).RaisePropertyChanged(ActualMarkerTemplatePropertyName, e.OldValue, e.NewValue)));

        /// <summary> 
        /// Gets the actual value of the <see cref="ShapeSeries"/> MarkerTemplate property. 
        /// </summary> 
        public DataTemplate ActualMarkerTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ActualMarkerTemplateProperty);
            }
            internal set
            {
                this.SetValue(ActualMarkerTemplateProperty, value);
            }
        }

        #endregion // ActualMarkerTemplate

		#region MarkerBrush

		internal const string MarkerBrushPropertyName = "MarkerBrush";

        /// <summary>
        /// Identifies the <see cref="MarkerBrush"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register(
			MarkerBrushPropertyName,
			typeof(Brush),
			typeof(ShapeSeries),
			new PropertyMetadata(
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerBrushPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the brush used for rendering markers.
        /// </summary>
        /// <value>The brush used for rendering markers.</value>
		public Brush MarkerBrush
		{
			get
			{
				return (Brush)this.GetValue(MarkerBrushProperty);
			}
			set
			{
				this.SetValue(MarkerBrushProperty, value);
			}
		}

		#endregion // MarkerBrush

		#region ActualMarkerBrush

		internal const string ActualMarkerBrushPropertyName = "ActualMarkerBrush";

        /// <summary>
        /// Identifies the <see cref="ActualMarkerBrush"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty ActualMarkerBrushProperty = DependencyProperty.Register(
			ActualMarkerBrushPropertyName,
			typeof(Brush),
			typeof(ShapeSeries),
			new PropertyMetadata(
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(ActualMarkerBrushPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets the actual brush used for rendering markers.
        /// </summary>
        /// <value>The brush used for rendering markers.</value>
		public Brush ActualMarkerBrush
		{
			get
			{
				return (Brush)this.GetValue(ActualMarkerBrushProperty);
			}
			internal set
			{
				this.SetValue(ActualMarkerBrushProperty, value);
			}
		}

		#endregion // ActualMarkerBrush

		#region MarkerOutline

		internal const string MarkerOutlinePropertyName = "MarkerOutline";

        /// <summary>
        /// Identifies the <see cref="MarkerOutline"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register(
			MarkerOutlinePropertyName,
			typeof(Brush),
			typeof(ShapeSeries),
			new PropertyMetadata(
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerOutlinePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the brush to use to outline markers.
        /// </summary>
        /// <value>The brush used for rendering marker outlines.</value>
		public Brush MarkerOutline
		{
			get
			{
				return (Brush)this.GetValue(MarkerOutlineProperty);
			}
			set
			{
				this.SetValue(MarkerOutlineProperty, value);
			}
		}

		#endregion // MarkerOutline

		#region ActualMarkerOutline

		internal const string ActualMarkerOutlinePropertyName = "ActualMarkerOutline";

        /// <summary>
        /// Identifies the <see cref="ActualMarkerOutline"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty ActualMarkerOutlineProperty = DependencyProperty.Register(
			ActualMarkerOutlinePropertyName,
			typeof(Brush),
			typeof(ShapeSeries),
			new PropertyMetadata(
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(ActualMarkerOutlinePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets the actual brush used to outline markers.
        /// </summary>
        /// <value>The brush used for rendering marker outlines.</value>
		public Brush ActualMarkerOutline
		{
			get
			{
				return (Brush)this.GetValue(ActualMarkerOutlineProperty);
			}
			internal set
			{
				this.SetValue(ActualMarkerOutlineProperty, value);
			}
		}

		#endregion // ActualMarkerOutline

		
		#region MarkerStyle

		internal const string MarkerStylePropertyName = "MarkerStyle";

        /// <summary>
        /// Identifies the <see cref="MarkerStyle"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerStyleProperty = DependencyProperty.Register(
			MarkerStylePropertyName,
			typeof(System.Windows.Style),
			typeof(ShapeSeries),
			new PropertyMetadata(
				(sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerStylePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the custom style to apply to the marker.
        /// </summary>
        /// <value>The custom style to apply to the marker.</value>
		[SuppressWidgetMember]
		public System.Windows.Style MarkerStyle
		{
			get
			{
				return (System.Windows.Style)this.GetValue(MarkerStyleProperty);
			}
			set
			{
				this.SetValue(MarkerStyleProperty, value);
			}
		}

		#endregion // MarkerStyle

		
		#region MarkerCollisionAvoidance

		internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";

        /// <summary>
        /// Identifies the <see cref="MarkerCollisionAvoidance"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register(
			MarkerCollisionAvoidancePropertyName,
			typeof(CollisionAvoidanceType),
			typeof(ShapeSeries),
            new PropertyMetadata(CollisionAvoidanceType.None,
                (sender, e) => (sender as ShapeSeries).RaisePropertyChanged(MarkerCollisionAvoidancePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets or sets the collision avoidance mode used for markers.
        /// </summary>
        /// <value>The collision avoidance mode used for markers.</value>
		public CollisionAvoidanceType MarkerCollisionAvoidance
		{
			get
			{
				return (CollisionAvoidanceType)this.GetValue(MarkerCollisionAvoidanceProperty);
			}
			set
			{
				this.SetValue(MarkerCollisionAvoidanceProperty, value);
			}
		}
			
        #endregion // MarkerCollisionAvoidance
		#endregion // Public Properties

		#region Internal Properties

		internal ShapeSeriesView ShapeView 
		{ 
			get;
			set;
		}

		#endregion Internal Properties

		internal ShapeAxisInfoCache AxisInfoCache { get; set; }

		#endregion // Properties

		#region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeSeries"/> class.
        /// </summary>
        public ShapeSeries()
            : base()
		{
            // The default style key points at this type, so the theme looks up the ShapeSeries
            // style and not the base series style.
            this.DefaultStyleKey = typeof(ShapeSeries);
        }

		#endregion // Constructor

		#region Overrides

		/// <summary>
		/// Gets whether this type of series has markers.
		/// </summary>
		public override bool HasMarkers { get { return true; } }

		/// <summary>
		/// Gets the actual marker brush for this series.
		/// </summary>
		/// <returns></returns>
		public override Brush GetActualMarkerBrush()
		{
			return this.ActualMarkerBrush; 
		}

		/// <summary>
		/// Gets the marker outline brush for this series.
		/// </summary>
		/// <returns></returns>
		public override Brush GetActualMarkerOutlineBrush()
		{
			return this.ActualMarkerOutline;
		}

		/// <summary>
		/// Gets the actual marker template for this series.
		/// </summary>
		/// <returns></returns>
		public override DataTemplate GetActualMarkerTemplate()
		{
            return this.ActualMarkerTemplate;
		}

		/// <summary>
		/// Returns true if markers will be displayed for this series.
		/// </summary>
		/// <returns>True if markers are shown.</returns>
		protected override bool ShouldRecordMarkerPositions()
		{
			return this.ShouldDisplayMarkers();
		}

		/// <summary>
		/// Renders the series, but only using the particular view.
		/// </summary>
		/// <param name="view">The series view to render with.</param>
		protected override void RenderWithView(SeriesView view)
		{
			// The shape style and selector are pushed to the view before the base render, so
			// shapes created or reused during this pass already carry the current styling.
			ShapeSeriesView shapeView = (ShapeSeriesView)view;
			shapeView.ShapeStyleChanged(this.ShapeStyle);
			shapeView.ShapeStyleSelectorChanged(this.ShapeStyleSelector);

			base.RenderWithView(view);

			// The check comes after the base render. On an invalid state the view is cleared and
			// nothing below runs, so the scaler params and AxisInfoCache keep their values from
			// the last valid pass.
			if (this.ClearAndAbortIfInvalid(view))
			{
				return;
			}

			Rect windowRect, viewport;
			view.GetViewInfo(out windowRect, out viewport);
            Rect effectiveViewport = this.GetEffectiveViewport(view);
			// Each axis keeps its own inversion flag. Both scalers share the same effective
			// viewport.
			this.xParams = new ScalerParams(viewport, windowRect, ((Axis)this.XAxis).IsInverted);
            this.xParams.EffectiveViewportRect = effectiveViewport;
			this.yParams = new ScalerParams(viewport, windowRect, ((Axis)this.YAxis).IsInverted);
            this.yParams.EffectiveViewportRect = effectiveViewport;

			// There is no chart to draw
			if ( windowRect.Width < 1 || windowRect.Height < 1 ) return;

			// This snapshot of axes, inversion and data columns is taken once per render.
			// GetMarkerLocations reads its item count and expects it to be set before that call.
			this.AxisInfoCache = new ShapeAxisInfoCache()
			{
				XAxis = XAxis,
				YAxis = YAxis,
				XAxisIsInverted = ((Axis)XAxis).IsInverted,
				YAxisIsInverted = ((Axis)YAxis).IsInverted,
				FastItemsSource = FastItemsSource,
				ShapeColumn = ShapeColumn
			};

			// Markers
			if(this.ShouldDisplayMarkers())
			{
				// The marker list is filled fresh on every render, so markers that are no longer
				// winnowed in can be found by their missing keys.
				Dictionary<object, OwnedPoint> markerList = new Dictionary<object, OwnedPoint>();

				// downsample using the same algorithm
				shapeView.MarkerManager.WinnowMarkers(markerList,
					400, viewport, windowRect, this.Resolution);
				shapeView.MarkerManager.Render(markerList, false);
			}
		}

		/// <summary>
		/// Markers need a resolved template and one of two things: a real marker type (not None and
		/// not Unset), or an explicit MarkerTemplate. Because &amp;&amp; binds tighter than ||, an
		/// explicit template shows markers even when MarkerType is None.
		/// </summary>
		private bool ShouldDisplayMarkers()
		{
			return this.ActualMarkerTemplate != null && 
				( this.MarkerType != MarkerType.None && this.MarkerType != MarkerType.Unset || this.MarkerTemplate != null );
		}

		/// <summary>
		/// Stale keys are collected first and removed afterwards, so the pool is never changed
		/// while its ActiveKeys are being enumerated. A key is stale when it is absent from the
		/// current marker list.
		/// </summary>
		internal void RemoveUnusedMarkers(IDictionary<object, OwnedPoint> list, HashPool<object, Marker> markers)
		{
			// This list holds the keys to remove, not the keys in use.
			var usedMarkers = new List<object>();
			foreach(var key in markers.ActiveKeys)
			{
				if(!list.ContainsKey(key))
					usedMarkers.Add(key);
			}
			
			foreach(var key in usedMarkers)
				markers.Remove(key);
		}

		/// <summary>
		/// The caller's array is reused when its length matches the item count, and reallocated
		/// otherwise. Each slot gets the centre of that item's shape bounds. Items without a
		/// recorded shape, or whose centre falls outside the viewport rectangle, get NaN in both
		/// coordinates.
		/// </summary>
		internal Point[] GetMarkerLocations(ShapeSeriesView view, HashPool<object, Marker> markers, Point[] locations, Rect windowRect, Rect viewport)
		{
			// AxisInfoCache must already be set by RenderWithView, or this dereference fails.
			if (locations == null || locations.Length != this.AxisInfoCache.FastItemsSource.Count)
				locations = new Point[AxisInfoCache.FastItemsSource.Count];

			var localXParams = new ScalerParams(windowRect, viewport, ((Axis)XAxis).IsInverted);
            localXParams.EffectiveViewportRect = this.GetEffectiveViewport(view);
			var localYParams = new ScalerParams(windowRect, viewport, ((Axis)YAxis).IsInverted);
            localYParams.EffectiveViewportRect = this.GetEffectiveViewport(view);

			double resultX, resultY;
			double viewportMinX = localXParams.ViewportRect.Left;
			double viewportMaxX = localXParams.ViewportRect.Right;
			double viewportMinY = localYParams.ViewportRect.Top;
			double viewportMaxY = localYParams.ViewportRect.Bottom;
			for (int i = 0; i < AxisInfoCache.FastItemsSource.Count; i++)
			{
				// Every slot is rewritten on each pass, so values from a reused array never leak
				// through.
				resultX = 0;
				resultY = 0;

				FlattenedShape s = null;

				view.MarkerPositions.TryGetValue(i, out s);

				if (s == null)
				{
					locations[i].X = double.NaN;
					locations[i].Y = double.NaN;
					continue;
				}

				Point positionCenter = RectUtil.GetCenter(s.FullBounds);

				resultX = positionCenter.X;
				resultY = positionCenter.Y;

				// The bounds are inclusive, so a centre that lies exactly on the viewport edge
				// still counts as visible.
				if (resultX >= viewportMinX && resultX <= viewportMaxX &&
					resultY >= viewportMinY && resultY <= viewportMaxY)
				{
					locations[i].X = resultX;
					locations[i].Y = resultY;
				}
				else
				{
					locations[i].X = double.NaN;
					locations[i].Y = double.NaN;
				}
			}

			return locations;
		}

		/// <summary>
		/// The caller's array is reused when its length equals the pool's active count. Entry n is
		/// the items-source index of the nth active key, in the pool's enumeration order.
		/// </summary>
		internal int[] GetActiveIndexes(HashPool<object, Marker> markers, int[] indexes)
		{
			if (indexes == null || indexes.Length != markers.ActiveCount)
				indexes = new int[markers.ActiveCount];

			var cur = 0;
			var src = FastItemsSource;

			foreach(var key in markers.ActiveKeys)
			{
				indexes[cur] = src.IndexOf(key);
				cur++;
			}
			return indexes;
		}

		#endregion

		#region Indexed Properties

		/// <summary>
		/// Each marker property resolves in a fixed order. An explicit series value is bound
		/// through to its Actual counterpart. Otherwise a chart-level default is used. For
		/// templates, a resolved marker type with no template property name gets the null marker
		/// template. Otherwise the actual template is bound to the named template.
		/// </summary>
		protected override void UpdateIndexedProperties()
		{
			base.UpdateIndexedProperties();

			if (this.MarkerTemplate != null)
			{

				// An explicit MarkerTemplate wins even when MarkerType is None, which matches
				// ShouldDisplayMarkers.
				this.ShapeView.BindMarkerTemplateToActual();
			}
			else if (MarkerSeries.GetMarkerTemplatePropertyName(MarkerSeries.ResolveMarkerType(this, this.MarkerType)) == null)
			{
                this.ActualMarkerTemplate = MarkerSeries.NullMarkerTemplate;
			}
			else
			{                
				this.ShapeView.BindActualToMarkerTemplate(MarkerSeries.GetMarkerTemplatePropertyName(MarkerSeries.ResolveMarkerType(this, this.MarkerType)));
			}
			if (this.MarkerBrush != null)
			{
				this.ShapeView.BindMarkerBrushToActual();
			}
			else
			{
				// The fallback brush is chosen by this series' Index, so series in one chart get
				// distinct default marker brushes. With no viewer attached it is null.
				this.ActualMarkerBrush = this.SeriesViewer == null ? null : this.SeriesViewer.GetMarkerBrushByIndex(this.Index);
			}

			if (this.MarkerOutline != null)
			{
				this.ShapeView.BindMarkerOutlineToActual();
			}
			else
			{
				// The outline falls back by series Index in the same way as the brush.
				this.ActualMarkerOutline = this.SeriesViewer == null ? null : this.SeriesViewer.GetMarkerOutlineByIndex(this.Index);
			}
		}

		#endregion // Indexed Properties

		#region Base Class Overrides

		/// <summary>
		/// Called when a property is updated on the object.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				// Any change to these inputs can change which Actual values apply, so they are
				// resolved again before the re-render.
				case MarkerTypePropertyName:
				case MarkerTemplatePropertyName:
				case MarkerBrushPropertyName:
				case MarkerOutlinePropertyName:
					{
						this.UpdateIndexedProperties();
						this.RenderSeries(false);
					}
					break;
				case ActualMarkerTemplatePropertyName:
					{
						// Marker templates are refreshed unless the template goes from a real one
						// to null. That covers switching to or from the null marker template,
						// gaining a template, and replacing one template with another. The series
						// is re-rendered in all cases.
						if (oldValue == MarkerSeries.NullMarkerTemplate || newValue == MarkerSeries.NullMarkerTemplate
                            || oldValue == null || newValue != null)
						{
							this.ShapeView.DoUpdateMarkerTemplates();
							this.RenderSeries(false);
						}
						this.RenderSeries(false);
						// The thumbnail depends on marker appearance, so it is told about every
						// change to the actual template.
						this.NotifyThumbnailAppearanceChanged();
					}
					break;
				case ShapeStylePropertyName:
					{
						// Style changes go straight to the view as well as triggering a render, so
						// shapes that already exist are restyled.
						this.ShapeView.ShapeStyleChanged(this.ShapeStyle);
						this.RenderSeries(false);
						this.NotifyThumbnailAppearanceChanged();
					}
					break;
				case ShapeStyleSelectorPropertyName:
					{
						this.ShapeView.ShapeStyleSelectorChanged(this.ShapeStyleSelector);
						this.RenderSeries(false);
						this.NotifyThumbnailAppearanceChanged();
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Creates a series view to use for rendering.
		/// </summary>
		/// <returns>The new instance of the series view.</returns>
		protected override SeriesView CreateView()
		{
			return new ShapeSeriesView(this);
		}

		/// <summary>
		/// Callback for when the series view is created.
		/// </summary>
		/// <param name="view">The view created.</param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// ShapeView is only set here. UpdateIndexedProperties and the property-change handlers
			// dereference it, so they rely on the view having been created first.
			this.ShapeView = (ShapeSeriesView)view;
		}

		#endregion // Base Class Overrides
	}

	/// <summary>
	/// This holds a per-render snapshot of the axes and data columns. The inversion flags are
	/// copied from the axes at the time the snapshot is built.
	/// </summary>
	internal class ShapeAxisInfoCache
	{
		public NumericXAxis XAxis { get; set; }
		public NumericYAxis YAxis { get; set; }

		public bool XAxisIsInverted { get; set; }
		public bool YAxisIsInverted { get; set; }

		public IFastItemsSource FastItemsSource { get; set; }
		public IFastItemColumn<object> ShapeColumn { get; set; }
	}
}
