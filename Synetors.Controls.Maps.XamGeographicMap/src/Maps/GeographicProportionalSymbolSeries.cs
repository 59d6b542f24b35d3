/*
 * Declares the settings of a proportional-symbol map series as dependency properties and hosts a
 * BubbleSeries that draws the markers. Each property's change callback calls RaisePropertyChanged
 * with its name constant. PropertyUpdatedOverride then receives that name and routes it, through a
 * switch, to the matching method on ProportionalView. The view is built by CreateView and cached
 * by OnViewCreated. It must be cached before any routed property changes, because the switch
 * dereferences ProportionalView directly. The hosted BubbleSeries gets its values from bindings
 * the view sets up, so the series itself never copies values across.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
    #region GeographicProportionalSymbolSeries

    /// <summary>
    /// A geographic series composed of markers with the size and/or fill colors,
    /// optionally displaying label text within the markers.
    /// </summary>
	[WidgetModule("GeographicMap")]
    public class GeographicProportionalSymbolSeries
        : GeographicMapSeriesHost<BubbleSeries>
	{
        #region Member variables

        /// <summary>
        /// Each constant equals the name its dependency property is registered under. The callbacks
        /// use the constants when raising notifications, and PropertyUpdatedOverride uses the same
        /// constants as case labels. If one is renamed, its registration string, callback and case
        /// must all change together, or the switch stops matching it.
        /// </summary>
        internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";
        internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
        internal const string MarkerTypePropertyName = "MarkerType";
        internal const string MarkerTemplatePropertyName = "MarkerTemplate";
        internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";
        internal const string MarkerBrushPropertyName = "MarkerBrush";
        internal const string MarkerOutlinePropertyName = "MarkerOutline";
        internal const string MaximumMarkersPropertyName = "MaximumMarkers";
        internal const string RadiusMemberPathPropertyName = "RadiusMemberPath";
        internal const string RadiusScalePropertyName = "RadiusScale";
        internal const string LabelMemberPathPropertyName = "LabelMemberPath";
        internal const string FillMemberPathPropertyName = "FillMemberPath";
        internal const string FillScalePropertyName = "FillScale";

		#endregion Member variables

		#region Dependency Properties

        /// <summary>
        /// Every change callback here follows one pattern: cast sender back to this type and
        /// forward the name constant with e.OldValue and e.NewValue. The null default means no
        /// latitude path is set until a caller assigns one.
        /// </summary>
        public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register("LatitudeMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(LatitudeMemberPathPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register("LongitudeMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(LongitudeMemberPathPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The default is MarkerType.None, matching the property's doc comment, so markers have no
        /// shape until one is chosen.
        /// </summary>
        public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(MarkerType.None, (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MarkerTypePropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MarkerTemplatePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// default(CollisionAvoidanceType) is the enum's zero-valued member, so the default follows
        /// whatever the enum declares first at zero.
        /// </summary>
        public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register("MarkerCollisionAvoidance", typeof(CollisionAvoidanceType), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(default(CollisionAvoidanceType), (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MarkerCollisionAvoidancePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// This metadata gives only a callback and no default value, so the property reads null
        /// until it is set. The same holds for MarkerOutline, RadiusMemberPath, RadiusScale,
        /// LabelMemberPath, FillMemberPath and FillScale below.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MarkerBrushPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MarkerOutlinePropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The default of 400 must stay equal to the WidgetDefaultNumber(400) attribute on the
        /// MaximumMarkers property, because the two state the same default separately.
        /// </summary>
        public static readonly DependencyProperty MaximumMarkersProperty = DependencyProperty.Register("MaximumMarkers", typeof(int), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(400, (sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(MaximumMarkersPropertyName, e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Radius, label and fill settings exist only on BubbleSeries. The view binds them from
        /// this series onto the hosted series by their same names.
        /// </summary>
        public static readonly DependencyProperty RadiusMemberPathProperty = DependencyProperty.Register("RadiusMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(RadiusMemberPathPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty RadiusScaleProperty = DependencyProperty.Register("RadiusScale", typeof(SizeScale), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(RadiusScalePropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty LabelMemberPathProperty = DependencyProperty.Register("LabelMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(LabelMemberPathPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty FillMemberPathProperty = DependencyProperty.Register("FillMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(FillMemberPathPropertyName, e.OldValue, e.NewValue);
        }));

        public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register("FillScale", typeof(BrushScale), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata((sender, e) =>
        {
            ((GeographicProportionalSymbolSeries)sender).RaisePropertyChanged(FillScalePropertyName, e.OldValue, e.NewValue);
        }));

		#endregion

        #region Constructor

        /// <summary>
        /// Defines a proportional symbol series on a geographic map.
        /// </summary>
		public GeographicProportionalSymbolSeries()
			: base()
		{
			// DefaultStyleKey makes the default style be looked up for this type rather than for
			// the base host type.
			this.DefaultStyleKey = typeof(GeographicProportionalSymbolSeries);
		}

        #endregion //Constructor

		#region Methods

        #region Internal Methods

        /// <summary>
        /// The view receives this series as its model. Its bindings use the model as their Source,
        /// so it can only be created once the series exists.
        /// </summary>
        protected override SeriesView CreateView()
        {
            return new GeographicProportionalSymbolSeriesView(this);
        }

        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // The cast assumes the view passed in is the one CreateView returned. Any other view
            // type would throw InvalidCastException here.
            this.ProportionalView = (GeographicProportionalSymbolSeriesView)view;
        }

        #endregion //Internal Methods

		#region Override Methods

        /// <summary>
        /// Holds the typed view so that PropertyUpdatedOverride can call methods that exist only on
        /// GeographicProportionalSymbolSeriesView.
        /// </summary>
        internal GeographicProportionalSymbolSeriesView ProportionalView
        {
            get;
            set;
        }

		protected override BubbleSeries CreateSeries()
        {
            // A new BubbleSeries is returned on each call. The view's OnHostedSeriesUpdated binds
            // its properties to this series.
            return new BubbleSeries();
		}
		#endregion Override Methods

        #region Properties

        private BubbleSeries BubbleSeries
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the member path to use to retrieve individual latitude values for the markers.
        /// </summary>
        public string LatitudeMemberPath
        {
            get
            {
                // GetValue returns object, so each getter casts to the registered type. A stored
                // value of another type would throw.
                return (string)this.GetValue(GeographicProportionalSymbolSeries.LatitudeMemberPathProperty);
            }

            set
            {
                // SetValue fires the change callback only when the effective value actually
                // changes. Assigning the same path again therefore raises no notification and
                // reaches no view method.
                this.SetValue(GeographicProportionalSymbolSeries.LatitudeMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the member path to use to retrieve individual longitude values for the markers.
        /// </summary>
        public string LongitudeMemberPath
        {
            get
            {
                return (string)this.GetValue(GeographicProportionalSymbolSeries.LongitudeMemberPathProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.LongitudeMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for the shape to be used by the markers. The default is none.
        /// </summary>
        public MarkerType MarkerType
        {
            get
            {
                return (MarkerType)this.GetValue(GeographicProportionalSymbolSeries.MarkerTypeProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.MarkerTypeProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for the type of collision avoidance to use when calculating marker visibility.
        /// </summary>
        public CollisionAvoidanceType MarkerCollisionAvoidance
        {
            get
            {
                return (CollisionAvoidanceType)this.GetValue(GeographicProportionalSymbolSeries.MarkerCollisionAvoidanceProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.MarkerCollisionAvoidanceProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for a custom marker template.
        /// </summary>
        public DataTemplate MarkerTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(GeographicProportionalSymbolSeries.MarkerTemplateProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.MarkerTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for the fill <see cref="Brush"/> to use for markers.
        /// </summary>
        public Brush MarkerBrush
        {
            get
            {
                return (Brush)this.GetValue(GeographicProportionalSymbolSeries.MarkerBrushProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.MarkerBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for the <see cref="Brush"/> to use for markers' outlines.
        /// </summary>
        public Brush MarkerOutline
        {
            get
            {
                return (Brush)this.GetValue(GeographicProportionalSymbolSeries.MarkerOutlineProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.MarkerOutlineProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets a value for the maximum number of visible markers when using default collision avoidance.
        /// </summary>
        [WidgetDefaultNumber(400)]
        public int MaximumMarkers
        {
            get
            {
                // The unboxing cast to int relies on the property being registered as typeof(int)
                // with an int default. A default of 400.0 would fail here.
                return (int)this.GetValue(GeographicProportionalSymbolSeries.MaximumMarkersProperty);
            }

            set
            {
                // The value is not range-checked here. Zero or a negative count passes straight
                // through the binding to the hosted series.
                this.SetValue(GeographicProportionalSymbolSeries.MaximumMarkersProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the member path to use to retrieve individual radius values for the markers.
        /// </summary>
        public string RadiusMemberPath
        {
            get
            {
                return (string)this.GetValue(GeographicProportionalSymbolSeries.RadiusMemberPathProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.RadiusMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="SizeScale"/> used to help vary the marker size.
        /// </summary>
        public SizeScale RadiusScale
        {
            get
            {
                return (SizeScale)this.GetValue(GeographicProportionalSymbolSeries.RadiusScaleProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.RadiusScaleProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the member path to use for the label of the markers.
        /// </summary>
        public string LabelMemberPath
        {
            get
            {
                return (string)this.GetValue(GeographicProportionalSymbolSeries.LabelMemberPathProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.LabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the member path to use to retrieve individual fill values for the markers.
        /// </summary>
        public string FillMemberPath
        {
            get
            {
                return (string)this.GetValue(GeographicProportionalSymbolSeries.FillMemberPathProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.FillMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="BrushScale"/> used to help vary the marker fill color.
        /// </summary>
        public BrushScale FillScale
        {
            get
            {
                return (BrushScale)this.GetValue(GeographicProportionalSymbolSeries.FillScaleProperty);
            }

            set
            {
                this.SetValue(GeographicProportionalSymbolSeries.FillScaleProperty, value);
            }
        }

        #endregion //Properties

        /// <summary>
        /// The base handler runs first, then the switch routes the same notification to the view. A
        /// name with no case here is handled by the base only.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                // "SeriesViewer", "XAxis" and "YAxis" are matched as literal strings because this
                // class has no constants for them. They are raised under those names from outside
                // this class.
                case "SeriesViewer":
                    // A new SeriesViewer means the hosted series' axis bindings must point at the
                    // new viewer. OnSeriesViewerUpdated rebinds them, using the viewer's value at
                    // the time of the call.
                    this.ProportionalView.OnSeriesViewerUpdated();
                    break;

                case LongitudeMemberPathPropertyName:
                    // The new path already reaches the hosted series as its X member path through
                    // the binding made in OnHostedSeriesUpdated. This call only informs the view
                    // of the change.
                    this.ProportionalView.OnLongitudeMemberPathUpdated();
                    break;

                case LatitudeMemberPathPropertyName:
                    // Latitude feeds the hosted series' Y member path, just as longitude feeds X,
                    // through the same binding mechanism.
                    this.ProportionalView.OnLatitudeMemberPathUpdated();
                    break;

                case MarkerCollisionAvoidancePropertyName:
                    this.ProportionalView.OnMarkerCollisionAvoidanceUpdated();
                    break;

                case MarkerTypePropertyName:
                    this.ProportionalView.OnMarkerTypeUpdated();
                    break;

                case MarkerTemplatePropertyName:
                    this.ProportionalView.OnMarkerTemplateUpdated();
                    break;

                case MaximumMarkersPropertyName:
                    // MaximumMarkers flows to the hosted series via binding. The view method is
                    // notified after the base handler has run.
                    this.ProportionalView.OnMaximumMarkersUpdated();
                    break;

                case "XAxis":
                    // XAxis and YAxis are routed separately from SeriesViewer, even though the
                    // view binds the hosted axes from the viewer's own XAxis and YAxis.
                    this.ProportionalView.OnXAxisUpdated();
                    break;

                case "YAxis":
                    this.ProportionalView.OnYAxisUpdated();
                    break;

                case MarkerBrushPropertyName:
                    this.ProportionalView.OnMarkerBrushUpdated();
                    break;

                case MarkerOutlinePropertyName:
                    this.ProportionalView.OnMarkerOutlineUpdated();
                    break;

                case RadiusMemberPathPropertyName:
                    // The radius, label and fill cases call view methods whose names have no "On"
                    // prefix, unlike the marker cases. Match the exact names when adding cases.
                    this.ProportionalView.RadiusMemberPathUpdated();
                    break;

                case RadiusScalePropertyName:
                    this.ProportionalView.RadiusScaleUpdated();
                    break;

                case LabelMemberPathPropertyName:
                    this.ProportionalView.LabelMemberPathUpdated();
                    break;

                case FillMemberPathPropertyName:
                    this.ProportionalView.FillMemberPathUpdated();
                    break;

                case FillScalePropertyName:
                    // FillScale is the last case. Any new property needs a name constant, a
                    // registration, a callback and a case here, or the view never hears of it.
                    this.ProportionalView.FillScaleUpdated();
                    break;
            }
        }
		#endregion
	}

	#endregion // GeographicProportionalSymbolSeries
}
