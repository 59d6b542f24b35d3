/*
 * Draws shape data on a map by hosting a ShapeSeries and a GeographicShapeSeriesView. It adds
 * marker settings (type, template, brush, outline, style and collision avoidance) as dependency
 * properties. Each property's change callback calls RaisePropertyChanged with a name constant.
 * PropertyUpdatedOverride then routes that name to the matching update method on the stored view.
 * CreateView produces the view that OnViewCreated stores, and every later marker change goes
 * through that stored reference.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A Geographic series that represents data in Shapefile format.
	/// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicShapeSeries : GeographicShapeSeriesBase
	{
		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeries"/> class.
		/// </summary>
		public GeographicShapeSeries()
			: base()
		{
			// Pointing DefaultStyleKey at this type makes the control look up the default style
			// keyed by GeographicShapeSeries rather than a base type.
			this.DefaultStyleKey = typeof(GeographicShapeSeries);
		}
		#endregion

        #region view

		/// <summary>
		/// Set in OnViewCreated and null until then. PropertyUpdatedOverride dereferences it for
		/// every marker change.
		/// </summary>
		internal GeographicShapeSeriesView ShapeView
		{
			get;
			set;
		}

		/// <summary>
		/// Called when <see cref="P:GeographicShapeSeries.View"/> is set.
		/// </summary>
		/// <param name="view">An object that provides platform-specific features for the <see cref="T:GeographicShapeSeries"/>.</param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast holds for the view CreateView returns. A view of any other type would throw
			// InvalidCastException here.
			this.ShapeView = (GeographicShapeSeriesView)view;
		}

        /// <summary>
        /// Create the view-model for the series.
        /// </summary>
        /// <returns>A view-model for the series.</returns>
        protected override SeriesView CreateView()
        {
            return new GeographicShapeSeriesView(this);
        }
		#endregion

		#region hosted series
        /// <summary>
        /// Creates the series.
        /// </summary>
        /// <returns>A object that derives from ShapeSeriesBase</returns>
		protected override ShapeSeriesBase CreateSeries()
		{
			// The hosted series is a ShapeSeries; GeographicShapeControlSeries differs here by
			// returning a ShapeControlSeries.
			return new ShapeSeries();
		}
		#endregion

		#region MarkerType
		/// <summary>
		/// Each name constant equals its registered property name. The change callback passes it
		/// and the switch in PropertyUpdatedOverride matches on it, so the two strings must stay
		/// the same for the view hook to be reached.
		/// </summary>
		internal const string MarkerTypePropertyName = "MarkerType";

		/// <summary>
		/// The default is MarkerType.None. As with any dependency property, the callback runs only
		/// when the effective value changes, so setting the same value twice raises one
		/// notification.
		/// </summary>
		public static readonly DependencyProperty MarkerTypeProperty =
			DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(GeographicShapeSeries), new PropertyMetadata(MarkerType.None, (sender, e) =>
				{
					((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerTypePropertyName, e.OldValue, e.NewValue);
				}));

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
		#endregion

		#region MarkerTemplate
		internal const string MarkerTemplatePropertyName = "MarkerTemplate";

		/// <summary>
		/// The default is null, so no marker template is set until one is assigned.
		/// </summary>
		public static readonly DependencyProperty MarkerTemplateProperty =
			DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(GeographicShapeSeries), new PropertyMetadata(null, (sender, e) =>
				{
					((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerTemplatePropertyName, e.OldValue, e.NewValue);
				}));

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
		#endregion

		#region MarkerBrush
		internal const string MarkerBrushPropertyName = "MarkerBrush";

		/// <summary>
		/// The metadata holds only a change callback, so the default value is null. MarkerOutline
		/// and MarkerStyle are registered the same way.
		/// </summary>
		public static readonly DependencyProperty MarkerBrushProperty =
			DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(GeographicShapeSeries), new PropertyMetadata(((sender, e) =>
				{
					((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerBrushPropertyName, e.OldValue, e.NewValue);
				})));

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
		#endregion

		#region MarkerOutline
		internal const string MarkerOutlinePropertyName = "MarkerOutline";

		public static readonly DependencyProperty MarkerOutlineProperty =
			DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(GeographicShapeSeries), new PropertyMetadata((sender, e) =>
				{
					((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerOutlinePropertyName, e.OldValue, e.NewValue);
				}));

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
		#endregion

		#region MarkerStyle
		internal const string MarkerStylePropertyName = "MarkerStyle";

		/// <summary>
		/// The view binds MarkerStyle onto the hosted series, like the other marker settings.
		/// </summary>
		public static readonly DependencyProperty MarkerStyleProperty =
			DependencyProperty.Register("MarkerStyle", typeof(Style), typeof(GeographicShapeSeries), new PropertyMetadata((sender, e) =>
			{
				((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerStylePropertyName, e.OldValue, e.NewValue);
			}));

		[SuppressWidgetMember]
		public Style MarkerStyle
		{
			get
			{
				return (Style)this.GetValue(MarkerStyleProperty);
			}
			set
			{
				this.SetValue(MarkerStyleProperty, value);
			}
		}
		#endregion

		#region MarkerCollisionAvoidance
		internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";

		/// <summary>
		/// The default is CollisionAvoidanceType.None.
		/// </summary>
		public static readonly DependencyProperty MarkerCollisionAvoidanceProperty =
			DependencyProperty.Register("MarkerCollisionAvoidance", typeof(CollisionAvoidanceType), typeof(GeographicShapeSeries), new PropertyMetadata(CollisionAvoidanceType.None, (sender, e) =>
			{
				((GeographicShapeSeries)sender).RaisePropertyChanged(MarkerCollisionAvoidancePropertyName, e.OldValue, e.NewValue);
			}));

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
		#endregion

		#region Series Framework
		/// <summary>
		/// Performs custom handling of changed properties.
		/// </summary>
		/// <param name="sender">The object passing the event.</param>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value for the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// Base handling runs first for every property name. Names not listed below reach the
			// default case and get only that base handling.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// Each case requires ShapeView to be set already, which OnViewCreated does when the
			// view is created.
			switch (propertyName)
			{
				// Each marker property maps to exactly one view method, for example a new
				// MarkerBrush value calls MarkerBrushUpdated.
				case MarkerTemplatePropertyName:
					this.ShapeView.MarkerTemplatePropertyUpdated();
					break;
				case MarkerCollisionAvoidancePropertyName:
					this.ShapeView.MarkerCollisionAvoidanceUpdated();
					break;
				case MarkerTypePropertyName:
					this.ShapeView.MarkerTypeUpdated();
					break;
				case MarkerBrushPropertyName:
					this.ShapeView.MarkerBrushUpdated();
					break;
				case MarkerOutlinePropertyName:
					this.ShapeView.MarkerOutlineUpdated();
					break;
				case MarkerStylePropertyName:
					this.ShapeView.MarkerStyleUpdated();
					break;
				default:
					break;
			}
		}
		#endregion
    }
}
