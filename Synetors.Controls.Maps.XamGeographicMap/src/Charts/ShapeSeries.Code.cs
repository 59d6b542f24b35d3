using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

using Synetors.Controls.Charts.Resources.Text;
using Synetors.Controls.Charts.Util;
using Synetors.Collections;
using Synetors.Windows.Reporting;
using Synetors.Windows.Licensing;
using CCF = Synetors.Shared.CoreUtilities.ComponentModel.CollectionForwarder;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a series which renders a set of shapes.
	/// </summary>
	public class ShapeSeries : ShapeSeriesBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of ShapeSeries.
		/// </summary>
		public ShapeSeries()
		{
			// The default style key makes the theme look up the ShapeSeries style.
			DefaultStyleKey = typeof(ShapeSeries);

			// The marker manager reaches the series through these callbacks; it keys markers by
			// data item and locates them by index.
			this.markerManager = new NumericMarkerManager(
				GetMarkerFromOwner: o => (this.ShapeView.Markers[o]),
			    GetDataItemFromIndex: i => AxisInfoCache.FastItemsSource[i],
				WinnowMarkersFromList: delegate(IDictionary<object, OwnedPoint> list)
				{
					// get list of all currently displayed markers
					// remove any that aren't in the new list
					List<object> toRemove = new List<object>();
					// A separate pass collects the keys first, because removing from Markers while
					// enumerating ActiveKeys would change the collection.
					foreach (object itemKey in this.ShapeView.Markers.ActiveKeys)
					{
						if (list.ContainsKey(itemKey) == false) 
						{ 
							toRemove.Add(itemKey); 
						}
					}
					foreach (object itemKey in toRemove)
					{
						this.ShapeView.Markers.Remove(itemKey);
					}
				},
				GetLocations: delegate()
				{
					// Make sure we have a pre-existing struct array with a correct size.
					if (Locations == null || Locations.Length != AxisInfoCache.FastItemsSource.Count)
						Locations = new Point[AxisInfoCache.FastItemsSource.Count];

					// These axis bounds are computed but not used below; visibility is tested
					// against the pixel viewport instead.
					double xvpStart = AxisInfoCache.XAxis.GetUnscaledValue(xParams.ViewportRect.Left, xParams);
					double xvpEnd   = AxisInfoCache.XAxis.GetUnscaledValue(xParams.ViewportRect.Right, xParams);
					double yvpStart = AxisInfoCache.YAxis.GetUnscaledValue(yParams.ViewportRect.Bottom, yParams);
					double yvpEnd   = AxisInfoCache.YAxis.GetUnscaledValue(yParams.ViewportRect.Top, yParams);
                    // On an inverted axis the unscaled start lies on the far side, so the pair is
                    // swapped to keep start before end.
                    if(AxisInfoCache.XAxisIsInverted)
					{
						double tmp = xvpStart;
						xvpStart   = xvpEnd;
						xvpEnd     = tmp;
					}
					if(AxisInfoCache.YAxisIsInverted)
					{
						double tmp = yvpStart;
						yvpStart   = yvpEnd;
						yvpEnd     = tmp;
					}

					double sx, sy, viewStartX, viewEndX, viewStartY, viewEndY;
					int i;
					FlattenedShape flat;
					Rect bounds;
					Point center;

                    // Marker centres are in pixel space, so the pixel viewport edges are the range
                    // they are tested against.
                    var xpr=xParams.ViewportRect;
					viewStartX = xpr.Left;
					viewEndX = xpr.Right;
					var ypr = yParams.ViewportRect;
					viewStartY = ypr.Top;
					viewEndY = yParams.ViewportRect.Bottom;

					// For every data point...
					for (i = 0; i < AxisInfoCache.FastItemsSource.Count; i++)
					{
						// Read the item and evaluate it
						sx = 0;
						sy = 0;
						flat = null;
						// A shape with no recorded position gets a NaN location, which marks it as
						// hidden.
						MarkerPositions.TryGetValue(i, out flat);

						// If this point is supposed to be hidden, set the Location to Null
						if (flat == null)
						{
							Locations[i].X = double.NaN;
							Locations[i].Y = double.NaN;
							continue;
						}

						bounds = flat.FullBounds;
						// The marker goes at the centre of the full bounds. For example, bounds at
						// (10,20) of size 40 by 30 give a centre of (30,35).
						center = RectUtil.GetCenter(bounds);
						sx = center.X;
						sy = center.Y;

						// A shape whose centre lies outside the viewport gets no marker, even when
						// part of the shape is visible.
						if (sx >= viewStartX && sx <= viewEndX && sy >= viewStartY && sy <= viewEndY)
						{
							Locations[i].X = sx;
							Locations[i].Y = sy;
						}
						else
						{
							Locations[i].X = double.NaN;
							Locations[i].Y = double.NaN;
						}
                        
					}

					return Locations;
				},
				GetIndexesFromMarkers: delegate()
				{
					// The array is reallocated only when the count of active markers changes, so
					// steady redraws reuse it.
					if (Indexes == null || Indexes.Length != ShapeView.Markers.ActiveCount)
						Indexes = new int[ShapeView.Markers.ActiveCount];

					// For every data point...
					int i = 0;
					FastItemsSource items = base.FastItemsSource;
					foreach (object dataItem in ShapeView.Markers.ActiveKeys)
					{
						// IndexOf gives -1 for a marker whose item is no longer in the source.
						Indexes[i] = items.IndexOf(dataItem);
						i++;
					}
					return Indexes;
				},
				GetCollisionAvoidance: () => MarkerCollisionAvoidance);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns true if the markers are possible to display.
		/// </summary>
		/// <returns></returns>
		protected override bool ShouldRecordMarkerPositions()
		{
			// Positions are recorded only when a marker would be drawn, sparing the work when
			// markers are off.
			return ShouldDisplayMarkers();
		}

		#region RenderSeries
		/// <summary>
		/// Calls to render the series.
		/// </summary>
		/// <param name="animate">Whether to animate the series.</param>
		protected override void RenderSeriesOverride(bool animate)
		{
			base.RenderSeriesOverride(animate);
			// The axis parameters are built only after the base render, and only when the view is
			// still valid.
			if (ClearAndAbortIfInvalid(this.View))
				return;
			Rect windowRect, viewport;
			this.GetViewInfo(out windowRect, out viewport);
			Rect effectiveViewport = this.SeriesViewer.EffectiveViewport;
			// Create new ScalingOptions with two pseudo dimensions (vps/wrs) to be used to scale x and y 
			// values. Then set the scaling stepsize to make the appropriate step size for this axis derived 
			// from subdividing the TotalSpanLength into equal parts of the length specified as the 
			// MajorStride.
			xParams = new ScalerParams(viewport, windowRect, this.XAxis.IsInverted);
			xParams.EffectiveViewportRect = effectiveViewport;
			yParams = new ScalerParams(viewport, windowRect, this.YAxis.IsInverted);
			yParams.EffectiveViewportRect = effectiveViewport;

			// don't bother rendering if the plotarea is too small because it might result in a div 0
			if (windowRect.Width < 1 || windowRect.Height < 1)
				return;

			FastItemsSource fastItemsSource = base.FastItemsSource;

			// Create a structure with lots of view info for later...
			AxisInfoCache = new ShapeAxisInfoCache()
			{				
				XAxis           = this.XAxis,
				YAxis           = this.YAxis,
				XAxisIsInverted = this.XAxis.IsInverted,
				YAxisIsInverted = this.YAxis.IsInverted,
				FastItemsSource = fastItemsSource,
				ShapeColumn     = this.ShapeColumn
			};

			

			if (ShouldDisplayMarkers())
			{
				
				// Markers are winnowed to at most 400 by the resolution, then rendered without
				// animation.
				var markerList = new Dictionary<object, OwnedPoint>();
				markerManager.WinnowMarkers(markerList, 400, viewport, windowRect, this.Resolution);
				markerManager.Render(markerList, false);
			}
		}

		private bool ShouldDisplayMarkers()
		{
			// A marker type alone is not enough: a resolved ActualMarkerTemplate must also exist.
			// A custom MarkerTemplate counts even when MarkerType is None.
			return ActualMarkerTemplate != null && (MarkerType != MarkerType.None && MarkerType != MarkerType.Unset || MarkerTemplate != null);
		}
		#endregion
		#region CreateView
		/// <summary>
		/// Creates an instance of <see cref="ShapeSeriesView" />.
		/// </summary>
		/// <returns>A newly created instance of <see cref="ShapeSeriesView" />.</returns>
		protected override SeriesView CreateView()
		{
			return new ShapeSeriesView(this);
		}
		#endregion

		#region OnViewCreated
		/// <summary>
		/// Overridden in derived classes, called when the view has been created for this series.
		/// </summary>
		/// <param name="view"></param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The typed view is kept because the marker callbacks in the constructor read
			// ShapeView.Markers.
			this.ShapeView = (ShapeSeriesView)view;
		}
		#endregion
		#endregion

		#region Properties

		internal ShapeSeriesView ShapeView{get;set;}

		internal ShapeAxisInfoCache AxisInfoCache { get; set; }

		#region HasMarkers
		
		/// <summary>
		/// A value indicating whether the series supports markers or not.
		/// </summary>
		protected override bool HasMarkers
		{
			get
			{
				// Shape series always report marker support; whether markers are drawn rests on
				// ShouldDisplayMarkers.
				return true;
			}
		}
		#endregion
		#region MarkerType
		internal const string MarkerTypePropertyName = "MarkerType";
		/// <summary>
		/// Gets or sets the type of marker to use in the series.  This is a dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(ShapeSeries), new PropertyMetadata(MarkerType.None, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("MarkerType", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the value of the MarkerType dependency property.
		/// </summary>
		[WidgetDefaultString("none")]
		public MarkerType MarkerType 
		{ 
			get
			{
				return (MarkerType)GetValue(MarkerTypeProperty);
			}
			set
			{
				SetValue(MarkerTypeProperty, value);
			}
		}
		#endregion // MarkerType

		#region MarkerTemplate
		internal const string MarkerTemplatePropertyName = "MarkerTemplate";
		/// <summary>
		/// Gets or sets a the marker to be rendered by this series.  This is a dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(ShapeSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("MarkerTemplate", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the marker to be rendered by this series.
		/// </summary>
		public DataTemplate MarkerTemplate 
		{ 
			get
			{
				return (DataTemplate)GetValue(MarkerTemplateProperty);
			}
			set
			{
				SetValue(MarkerTemplateProperty, value);
			}
		}
		#endregion // MarkerTemplate

		#region ActualMarkerTemplate
		internal const string ActualMarkerTemplatePropertyName = "ActualMarkerTemplate";
		/// <summary>
		/// Identifies the ActualMarkerTemplate dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualMarkerTemplateProperty = DependencyProperty.Register("ActualMarkerTemplate", typeof(DataTemplate), typeof(ShapeSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("ActualMarkerTemplate", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the marker to be rendered by this series.
		/// </summary>
		public DataTemplate ActualMarkerTemplate 
		{ 
			get
			{
				return (DataTemplate)GetValue(ActualMarkerTemplateProperty);
			}
			internal set
			{
				SetValue(ActualMarkerTemplateProperty, value);
			}
		}
		#endregion // MarkerTemplate

		#region MarkerBrush
		internal const string MarkerBrushPropertyName = "MarkerBrush";
		/// <summary>
		/// Gets or sets the fill color of the markers in this series.
		/// </summary>
		public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(ShapeSeries), new PropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("MarkerBrush", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the fill color of the markers in this series.
		/// </summary>
		public Brush MarkerBrush 
		{ 
			get
			{
				return (Brush)GetValue(MarkerBrushProperty);
			}
			set
			{
				SetValue(MarkerBrushProperty, value);
			}
		}
		#endregion // MarkerBrush

		#region ActualMarkerBrush
		internal const string ActualMarkerBrushPropertyName = "ActualMarkerBrush";
		/// <summary>
		/// Gets or sets the fill color of the markers in this series.
		/// </summary>
		public static readonly DependencyProperty ActualMarkerBrushProperty = DependencyProperty.Register("ActualMarkerBrush", typeof(Brush), typeof(ShapeSeries), new PropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("ActualMarkerBrush", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the fill color of the markers in this series.
		/// </summary>
		public Brush ActualMarkerBrush 
		{ 
			get
			{
				return (Brush)GetValue(ActualMarkerBrushProperty);
			}
			internal set
			{
				SetValue(ActualMarkerBrushProperty, value);
			}
		}
		#endregion // MarkerBrush

		#region MarkerOutline
		internal const string MarkerOutlinePropertyName = "MarkerOutline";
		/// <summary>
		/// Gets or sets the outline color of the markers in this series.
		/// </summary>
		public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(ShapeSeries), new PropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("MarkerOutline", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the outline color of the markers in this series.
		/// </summary>
		public Brush MarkerOutline 
		{ 
			get
			{
				return (Brush)GetValue(MarkerOutlineProperty);
			}
			set
			{
				SetValue(MarkerOutlineProperty, value);
			}
		}
		#endregion // MarkerOutline

		#region ActualMarkerOutline
		internal const string ActualMarkerOutlinePropertyName = "ActualMarkerOutline";
		/// <summary>
		/// Gets or sets the outline color of the markers in this series.
		/// </summary>
		public static readonly DependencyProperty ActualMarkerOutlineProperty = DependencyProperty.Register("ActualMarkerOutline", typeof(Brush), typeof(ShapeSeries), new PropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("ActualMarkerOutline", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the outline color of the markers in this series.
		/// </summary>
		public Brush ActualMarkerOutline 
		{ 
			get
			{
				return (Brush)GetValue(ActualMarkerOutlineProperty);
			}
			internal set
			{
				SetValue(ActualMarkerOutlineProperty, value);
			}
		}
		#endregion // MarkerOutline

		#region MarkerStyle
		internal const string MarkerStylePropertyName = "MarkerStyle";
		/// <summary>
		/// Gets or sets the <see cref="Style"/> that should be applied to the
		/// marker.
		/// </summary>
		public static readonly DependencyProperty MarkerStyleProperty = DependencyProperty.Register("MarkerStyle", typeof(Style), typeof(ShapeSeries), new PropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeries)sender).RaisePropertyChanged("MarkerStyle", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets a <see cref="Style"/> that should be applied to the 
		/// marker.
		/// </summary>
		[SuppressWidgetMember]
		public Style MarkerStyle 
		{ 
			get
			{
				return (Style)GetValue(MarkerStyleProperty);
			}
			set
			{
				SetValue(MarkerStyleProperty, value);
			}
		}
		#endregion // MarkerStyle

		#region MarkerCollisionAvoidance
		internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";
		/// <summary>
		/// Gets or sets the type of marker collision avoidance.  This is a dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register("MarkerCollisionAvoidance", typeof(CollisionAvoidanceType), typeof(ShapeSeries), new PropertyMetadata(CollisionAvoidanceType.None, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as ShapeSeries).RaisePropertyChanged("MarkerCollisionAvoidance", e.OldValue, e.NewValue); }));
		/// <summary>
		/// Gets or sets the type of marker collision avoidance.
		/// </summary>
		public CollisionAvoidanceType MarkerCollisionAvoidance 
		{ 
			get
			{
				return (CollisionAvoidanceType)GetValue(MarkerCollisionAvoidanceProperty);
			}
			set
			{
				SetValue(MarkerCollisionAvoidanceProperty, value);
			}
		}
		#endregion // MarkerCollisionAvoidance
		#endregion // Properties

		#region Underlying Events
		#region Overrides of Series

		#region UpdateIndexedProperties
		/// <summary>
		/// Updates the translated/computed properties of the series so that they will be applied in the rendering
		/// </summary>
		protected override void UpdateIndexedProperties()
		{
			base.UpdateIndexedProperties();

			// An explicit MarkerTemplate wins. Otherwise the resolved marker type picks a viewer
			// template by property name, and NullMarkerTemplate is used when none is found.
			if (MarkerTemplate != null)
				ShapeView.BindMarkerTemplateToActual();
			else
			{
				MarkerType   markerType         = MarkerSeries.ResolveMarkerType(this, MarkerType);
				String       markerTemplateName = MarkerSeries.GetMarkerTemplatePropertyName(markerType);
				if(markerTemplateName == null)
					ActualMarkerTemplate = MarkerSeries.NullMarkerTemplate;
				else
					ShapeView.BindActualToMarkerTemplate(markerTemplateName);
			}

			// Brushes and Outlines.
			if (MarkerBrush != null)
				ShapeView.BindMarkerBrushToActual();
			else
				ActualMarkerBrush = SeriesViewer == null ? null : SeriesViewer.GetMarkerBrushByIndex(Index);

			// Outlines resolve the same way as brushes: explicit binding first, then the palette
			// by index.
			if (MarkerOutline != null)
				ShapeView.BindMarkerOutlineToActual();
			else
				ActualMarkerOutline = SeriesViewer == null ? null : SeriesViewer.GetMarkerOutlineByIndex(Index);

            
		}
		#endregion
		#region PropertyUpdated
		/// <summary>
		/// Invoked when a series is created or one of its properties is changed through the API or a deserialization operation.
		/// </summary>
		/// <param name="sender">The instance from which the property set was called.</param>
		/// <param name="propertyName">The property name that was set.</param>
		/// <param name="oldValue">The old value for the property.</param>
		/// <param name="newValue">The new value for the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case MarkerTypePropertyName:
				case MarkerTemplatePropertyName:
					// A type or template change has to re-resolve ActualMarkerTemplate before the
					// redraw.
					UpdateIndexedProperties();
					RenderSeries(false);
					return;

				case ActualMarkerTemplatePropertyName:
					// Live markers get the new template pushed to them only for these transitions,
					// then the series redraws.
					if (oldValue == MarkerSeries.NullMarkerTemplate ||
					    newValue == MarkerSeries.NullMarkerTemplate ||
					    oldValue == null ||
						newValue != null)
					{
						ShapeView.DoUpdateMarkerTemplates();
						RenderSeries(false);
					}
					
					RenderSeries(false);
					break;

				case MarkerBrushPropertyName:
				case MarkerOutlinePropertyName:
					UpdateIndexedProperties();
					RenderSeries(false);
					break;
			}
		}
		#endregion

		#endregion
		#endregion

		#region Members

		// the "ALL" rect used when scaling unit rects
		private static Rect unitRect = new Rect(0, 0, 1, 1);

		// the scaler itself
		private ScalerParams xParams = new ScalerParams(unitRect, unitRect, false);
		private ScalerParams yParams = new ScalerParams(unitRect, unitRect, false);

		NumericMarkerManager markerManager;

		Point[] Locations;
		int[] Indexes;

		#endregion // Members
	}

	internal class ShapeAxisInfoCache
	{
		public NumericXAxis XAxis { get; set; }
		public NumericYAxis YAxis { get; set; }

		public bool XAxisIsInverted { get; set; }
		public bool YAxisIsInverted { get; set; }

		public FastItemsSource FastItemsSource { get; set; }
		public IFastItemColumn<object> ShapeColumn { get; set; }
	}

	/// <summary>
	/// Encapsulates all the shape and bounds information. 
	/// <em>Please keep in mind this is an internal class.</em>
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class FlattenedShape
	{
		/// <summary>
		/// The shape of this FlattendedShape
		/// </summary>
		public List<Point> Shape { get; set; }
		/// <summary>
		/// The bounds of this FlattendedShape
		/// </summary>
		public Rect Bounds { get; set; }
		/// <summary>
		/// The full bounds of this FlattendedShape
		/// </summary>
		public Rect FullBounds { get; set; }
	}
}
