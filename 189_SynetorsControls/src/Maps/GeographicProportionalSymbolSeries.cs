using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;


namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a series for a geographic map control which renders markers for a collection of geoposition data.
    /// </summary>
    [WidgetModule("GeographicMap")]
    public 
        class GeographicProportionalSymbolSeries
        : GeographicMapSeriesHost
    {
        /// <summary>
        /// These names must match the strings passed to RaisePropertyChanged by each property's
        /// change callback, since PropertyUpdatedOverride switches on them; a mismatch silently
        /// drops the update for that property.
        /// </summary>
        internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";
        internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
        internal const string MarkerTypePropertyName = "MarkerType";
        internal const string MarkerTemplatePropertyName = "MarkerTemplate";
        internal const string MarkerBrushPropertyName = "MarkerBrush";
        internal const string MarkerOutlinePropertyName = "MarkerOutline";
        internal const string MaximumMarkersPropertyName = "MaximumMarkers";        
        internal const string RadiusMemberPathPropertyName = "RadiusMemberPath";
        internal const string RadiusScalePropertyName = "RadiusScale";
        internal const string LabelMemberPathPropertyName = "LabelMemberPath";
        internal const string FillMemberPathPropertyName = "FillMemberPath";
        internal const string FillScalePropertyName = "FillScale";

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicProportionalSymbolSeries"/> class.
        /// </summary>
        public GeographicProportionalSymbolSeries()
            : base()
        {
            // Points the implicit style lookup at this type, so the template defined for this
            // series is applied rather than the base host's.
            DefaultStyleKey = typeof(GeographicProportionalSymbolSeries);
        }
        #endregion

        #region OverrideMethods

        #region CreateView

        /// <summary>
        /// Override to create the series view instance.
        /// </summary>
        /// <returns></returns>
        protected
            override
            SeriesView
            CreateView()
        {
            // The view is created by the base host; OnViewCreated then keeps a typed reference to
            // it for forwarding property changes.
            return new
                GeographicProportionalSymbolSeriesView(this);
        }
        #endregion

        #region OnViewCreated

        /// <summary>
        /// Override to attach the series view instance.
        /// </summary>
        /// <param name="view"></param>
        protected
            override
            void
            OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // The cast assumes the view came from CreateView above; a derived type that returns a
            // different view would fail here with an invalid cast.
            ProportionalView = (GeographicProportionalSymbolSeriesView)view;
        }
        #endregion
        #endregion

        /// <summary>
        /// Left unassigned until OnViewCreated runs, so PropertyUpdatedOverride depends on the view
        /// existing before any forwarded property change arrives.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        internal GeographicProportionalSymbolSeriesView ProportionalView
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the inner series wrapped by this host.
        /// </summary>
        /// <returns></returns>
        protected
            override
            Series
            CreateSeries()
        {
            // The host wraps a bubble series, so latitude and longitude play the role of its X and
            // Y values and RadiusMemberPath sizes the bubbles.
            return new BubbleSeries();
        }

        /// <summary>
        /// Never assigned in this class; the created bubble series is returned to the base host
        /// rather than stored here.
        /// </summary>
        private BubbleSeries BubbleSeries { get; set; }

        #region LatitudeMemberPath

        /// <summary>
        /// Gets or sets the name of the property in the source data that contains the latitude of the geoposition.
        /// </summary>
        public string LatitudeMemberPath
        {
            get
            {
                return (string)GetValue(LatitudeMemberPathProperty);
            }
            set
            {
                SetValue(LatitudeMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the LatitudeMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register("LatitudeMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("LatitudeMemberPath", (e.OldValue), (e.NewValue));}));
        #endregion

        #region LongitudeMemberPath

        /// <summary>
        /// Gets or sets the name of the property in the source data that contains the longitude of the geoposition.
        /// </summary>
        public string LongitudeMemberPath
        {
            get
            {
                return (string)GetValue(LongitudeMemberPathProperty);
            }
            set
            {
                SetValue(LongitudeMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the LongitudeMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register("LongitudeMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("LongitudeMemberPath", (e.OldValue), (e.NewValue));}));
        #endregion

        #region MarkerType

        /// <summary>
        /// Gets or sets the marker type to use in the legend item.
        /// </summary>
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

        /// <summary>
        /// Identifies the MarkerType dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(MarkerType.None, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("MarkerType", (e.OldValue), (e.NewValue));}));
        #endregion

        #region MarkerTemplate

        /// <summary>
        /// Gets or sets the template used to draw the markers.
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

        /// <summary>
        /// Identifies the MarkerTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("MarkerTemplate", (e.OldValue), (e.NewValue));}));
        #endregion

        #region MarkerBrush

        /// <summary>
        /// Gets or sets the default fill used to paint the markers.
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

        /// <summary>
        /// Identifies the MarkerBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("MarkerBrush", (e.OldValue), (e.NewValue));}));
        #endregion

        #region MarkerOutline

        /// <summary>
        /// Gets or sets the default brush used to paint the outlines of the markers.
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

        /// <summary>
        /// Identifies the MarkerOutline dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("MarkerOutline", (e.OldValue), (e.NewValue));}));
        #endregion

        #region MaximumMarkers

        /// <summary>
        /// Gets or sets the maximum number of markers to be drawn by the series.
        /// </summary>
        [WidgetDefaultNumber(400)]
        public int MaximumMarkers
        {
            get
            {
                return (int)GetValue(MaximumMarkersProperty);
            }
            set
            {
                SetValue(MaximumMarkersProperty, value);
            }
        }

        /// <summary>
        /// Identifies the MaximumMarkers dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumMarkersProperty = DependencyProperty.Register("MaximumMarkers", typeof(int), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(400, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("MaximumMarkers", (e.OldValue), (e.NewValue));}));
        #endregion

        #region RadiusMemberPath

        /// <summary>
        /// Gets or sets the name of the property from the source data that will be used to determine the marker size.
        /// </summary>
        public string RadiusMemberPath
        {
            get
            {
                return (string)GetValue(RadiusMemberPathProperty);
            }
            set
            {
                SetValue(RadiusMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the RadiusMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty RadiusMemberPathProperty = DependencyProperty.Register("RadiusMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(null, delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("RadiusMemberPath", (e.OldValue), (e.NewValue));}));
        #endregion

        #region RadiusScale

        /// <summary>
        /// Gets or sets the object that is used to transform marker data from the shape source to marker radius values.
        /// </summary>
        public SizeScale RadiusScale
        {
            get
            {
                return (SizeScale)GetValue(RadiusScaleProperty);
            }
            set
            {
                SetValue(RadiusScaleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the RadiusScale dependency property.
        /// </summary>
        public static readonly DependencyProperty RadiusScaleProperty = DependencyProperty.Register("RadiusScale", typeof(SizeScale), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("RadiusScale", (e.OldValue), (e.NewValue));}));
        #endregion

        #region LabelMemberPath

        /// <summary>
        /// Gets or sets the name of the property in the data source that will be used to provide labels for the markers.
        /// </summary>
        public string LabelMemberPath
        {
            get
            {
                return (string)GetValue(LabelMemberPathProperty);
            }
            set
            {
                SetValue(LabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the LabelMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelMemberPathProperty = DependencyProperty.Register("LabelMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("LabelMemberPath", (e.OldValue), (e.NewValue));}));
        #endregion

        #region FillMemberPath

        /// <summary>
        /// Gets or sets the name of the property of the data source that will be used to determine the fill brush of the markers.
        /// </summary>
        public string FillMemberPath
        {
            get
            {
                return (string)GetValue(FillMemberPathProperty);
            }
            set
            {
                SetValue(FillMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the FillMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty FillMemberPathProperty = DependencyProperty.Register("FillMemberPath", typeof(string), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("FillMemberPath", (e.OldValue), (e.NewValue));}));
        #endregion

        #region FillScale

        /// <summary>
        /// Gets or sets the object that is used to transform marker data from the shape source to marker brush values.
        /// </summary>
        public BrushScale FillScale
        {
            get
            {
                return (BrushScale)GetValue(FillScaleProperty);
            }
            set
            {
                SetValue(FillScaleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the FillScale dependency property.
        /// </summary>
        public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register("FillScale", typeof(BrushScale), typeof(GeographicProportionalSymbolSeries), new PropertyMetadata(delegate(
        DependencyObject sender,
         DependencyPropertyChangedEventArgs e
        ){((GeographicProportionalSymbolSeries)(sender)).
        RaisePropertyChanged("FillScale", (e.OldValue), (e.NewValue));}));
        #endregion
        #region PropertyUpdated
        /// <summary>
        /// Called when a property has been updated to provide update support.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected
            override
            void
            PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // The base handles shared properties first, so the view sees them before the
            // per-property updates below.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            // Each case forwards one changed property to the matching view handler; properties not
            // listed here reach only the base handler.
            switch (propertyName)
            {
                // SeriesViewer, XAxis and YAxis are raised elsewhere, so they are matched by
                // literal name rather than by the constants above.
                case "SeriesViewer":
                    ProportionalView.OnSeriesViewerUpdated();
                    break;
                case LongitudeMemberPathPropertyName:
                    ProportionalView.OnLongitudeMemberPathUpdated();
                    break;
                case LatitudeMemberPathPropertyName:
                    ProportionalView.OnLatitudeMemberPathUpdated();
                    break;
                case MarkerTypePropertyName:
                    ProportionalView.OnMarkerTypeUpdated();
                    break;
                case MarkerTemplatePropertyName:
                    ProportionalView.OnMarkerTemplateUpdated();
                    break;
                case MaximumMarkersPropertyName:
                    ProportionalView.OnMaximumMarkersUpdated();
                    break;
                case "XAxis":
                    ProportionalView.OnXAxisUpdated();
                    break;
                case "YAxis":
                    ProportionalView.OnYAxisUpdated();
                    break;
                case MarkerBrushPropertyName:
                    ProportionalView.OnMarkerBrushUpdated();
                    break;
                case MarkerOutlinePropertyName:
                    ProportionalView.OnMarkerOutlineUpdated();
                    break;
                case RadiusMemberPathPropertyName:
                    ProportionalView.RadiusMemberPathUpdated();
                    break;
                case RadiusScalePropertyName:
                    ProportionalView.RadiusScaleUpdated();
                    break;
                case LabelMemberPathPropertyName:
                    ProportionalView.LabelMemberPathUpdated();
                    break;
                case FillMemberPathPropertyName:
                    ProportionalView.FillMemberPathUpdated();
                    break;
                case FillScalePropertyName:
                    ProportionalView.FillScaleUpdated();
                    break;
            }
        }
        #endregion
    }
}
