/*
 * Defines a map series that plots point symbols by hosting a ScatterSeries, with latitude and
 * longitude member paths and marker settings as WPF dependency properties. Each property's change
 * callback passes its name, old value and new value to RaisePropertyChanged.
 * PropertyUpdatedOverride then sends each recognised name to a matching On…Updated method on
 * SymbolView. SymbolView is set in OnViewCreated from the view that CreateView builds. The switch
 * also reacts to "SeriesViewer", "XAxis" and "YAxis", names this class never declares, so those
 * changes must come from the base classes.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Maps;
using System.Windows.Automation.Peers;
using Synetors.Controls.Charts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Point-symbol counterpart of the shape series. It supplies its own view type and inner
    /// ScatterSeries through the overrides below.
    /// </summary>
    [WidgetModule("GeographicMap")]
    public class GeographicSymbolSeries : GeographicMapSeriesHost
    {
        #region Constructor

        public GeographicSymbolSeries() : base()
        {
            // Ties the theme style lookup to GeographicSymbolSeries itself instead of the base
            // type's key.
            this.DefaultStyleKey = typeof(GeographicSymbolSeries);
        }

        /// <summary>
        /// Creates a <typeparamref name="SeriesView"/>.
        /// </summary>
        /// <returns></returns>
        protected override Synetors.Controls.Charts.SeriesView CreateView()
        {
            // The view keeps a reference to this series. Its type must be
            // GeographicSymbolSeriesView, because OnViewCreated casts to it.
            return new GeographicSymbolSeriesView(this);
        }
        /// <summary>
        /// Called when the view is created.
        /// </summary>
        protected override void OnViewCreated(Synetors.Controls.Charts.SeriesView view)
        {
            // Base handling runs before SymbolView is cached.
            base.OnViewCreated(view);
            // A direct cast, so a view of another type throws InvalidCastException here.
            this.SymbolView = (GeographicSymbolSeriesView)view;
        }
        /// <summary>
        /// Gets/Sets the symbol view that is the visualization for this 
        /// geographic symbol series.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        internal GeographicSymbolSeriesView SymbolView
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a series object.
        /// </summary>
        /// <returns>The series object that was created.</returns>
        protected override Synetors.Controls.Charts.Series CreateSeries()
        {
            // Points are plotted by a plain ScatterSeries hosted inside this series.
            return new ScatterSeries();
        }

        /// <summary>
        /// Gets the series object.
        /// </summary>
        private Synetors.Controls.Charts.ScatterSeries ScatterSeries  
        {
            get;
            set;
        }
        #endregion

        #region Latitude 

        /// <summary>
        /// Must equal the literal "LatitudeMemberPath" passed in the registration and callback
        /// below, or latitude changes never reach OnLatitudeMemberPathUpdated.
        /// </summary>
        internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";


        /// <summary>
        /// Gets/Sets the path to the member on the item that stores the latitude of the point.
        /// </summary>
        public string LatitudeMemberPath
        {
            get
            {
                // Returns whatever string the dependency property store holds, which is null when
                // no path has been set.
                return (string)this.GetValue(GeographicSymbolSeries.LatitudeMemberPathProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.LatitudeMemberPathProperty, value);
            }
        }


        /// <summary>
        /// The metadata carries only a callback. A change that differs from the current effective
        /// value invokes RaisePropertyChanged with the latitude name.
        /// </summary>
        public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register("LatitudeMemberPath", typeof(string), typeof(GeographicSymbolSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("LatitudeMemberPath", e.OldValue, e.NewValue);
                                     }));









        #endregion 

        #region Longitude

                /// <summary>
                /// This is the case label that sends longitude path changes to
                /// SymbolView.OnLongitudeMemberPathUpdated.
                /// </summary>
                internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";


        /// <summary>
        /// Gets/Sets the path to the member on the item that stores the longitude of the point.
        /// </summary>
        public string LongitudeMemberPath
        {
            get
            {
                return (string)this.GetValue(GeographicSymbolSeries.LongitudeMemberPathProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.LongitudeMemberPathProperty, value);
            }
        }


        /// <summary>
        /// Registered the same way as the latitude path, with a string type and no default in the
        /// metadata.
        /// </summary>
        public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register("LongitudeMemberPath", typeof(string), typeof(GeographicSymbolSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("LongitudeMemberPath", e.OldValue, e.NewValue);
                                     }));



        #endregion

        #region MarkerType

        /// <summary>
        /// Also used as a case label. It must stay identical to the literal "MarkerType" used in
        /// the registration.
        /// </summary>
        internal const string MarkerTypePropertyName = "MarkerType";


        /// <summary>
        /// Gets/Sets the marker type used by this series.
        /// </summary>
        [WidgetDefaultString("none")]
        public MarkerType MarkerType
        {
            get
            {
                return (MarkerType)this.GetValue(GeographicSymbolSeries.MarkerTypeProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MarkerTypeProperty, value);
            }
        }


        /// <summary>
        /// Here the default is MarkerType.Automatic, while the shape series registers
        /// MarkerType.None, so symbol series show markers unless told otherwise.
        /// </summary>
        public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(GeographicSymbolSeries), new PropertyMetadata(MarkerType.Automatic, (sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerType", e.OldValue, e.NewValue);
                                     }));







        #endregion

        #region MarkerTemplate

        internal const string MarkerTemplatePropertyName = "MarkerTemplate";


        /// <summary>
        /// Gets/Sets the marker template used by this series.
        /// </summary>
        [WidgetDefaultString("none")]
        public DataTemplate MarkerTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(GeographicSymbolSeries.MarkerTemplateProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MarkerTemplateProperty, value);
            }
        }


        /// <summary>
        /// No default is given, so MarkerTemplate starts unset. Changes reach
        /// OnMarkerTemplateUpdated.
        /// </summary>
        public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(GeographicSymbolSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerTemplate", e.OldValue, e.NewValue);
                                     }));








        #endregion

        #region MarkerCollisionAvoidance

        /// <summary>
        /// Case label for collision-avoidance changes. It must match the registration's literal
        /// name.
        /// </summary>
        internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";


        /// <summary>
        /// Gets/sets the collision avoidance strategy to use for the markers of the series.
        /// </summary>
        [WidgetDefaultString("none")]
        public CollisionAvoidanceType MarkerCollisionAvoidance
        {
            get
            {
                return (CollisionAvoidanceType)this.GetValue(GeographicSymbolSeries.MarkerCollisionAvoidanceProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MarkerCollisionAvoidanceProperty, value);
            }
        }


        /// <summary>
        /// The default is CollisionAvoidanceType.None. The callback passes both the old and the new
        /// strategy.
        /// </summary>
        public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register("MarkerCollisionAvoidance", typeof(CollisionAvoidanceType), typeof(GeographicSymbolSeries), new PropertyMetadata(CollisionAvoidanceType.None, (sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerCollisionAvoidance", e.OldValue, e.NewValue);
                                     }));



        #endregion

        #region MarkerBrush

                internal const string MarkerBrushPropertyName = "MarkerBrush";


        /// <summary>
        /// Gets/Sets the brush used to color a marker.
        /// </summary>
        public Brush MarkerBrush
        {
            get
            {
                return (Brush)this.GetValue(GeographicSymbolSeries.MarkerBrushProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MarkerBrushProperty, value);
            }
        }


        /// <summary>
        /// Registered with a callback only. A brush change is routed to
        /// SymbolView.OnMarkerBrushUpdated.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(GeographicSymbolSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerBrush", e.OldValue, e.NewValue);
                                     }));



        #endregion

        #region MarkerOutlineBrush


        /// <summary>
        /// Its value is "MarkerOutline", the same string the registration below uses.
        /// </summary>
        internal const string MarkerOutlinePropertyName = "MarkerOutline";

        /// <summary>
        /// Gets/Sets the brush used to color the outline of a marker.
        /// </summary>
        public Brush MarkerOutline
        {
            get
            {
                return (Brush)this.GetValue(GeographicSymbolSeries.MarkerOutlineProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MarkerOutlineProperty, value);
            }
        }


        /// <summary>
        /// The pattern matches MarkerBrush: no default in the metadata, and the change is forwarded
        /// under the outline name.
        /// </summary>
        public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(GeographicSymbolSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MarkerOutline", e.OldValue, e.NewValue);
                                     }));







        #endregion

        #region MaximumMarkers

        internal const string MaximumMarkersPropertyName = "MaximumMarkers";


        /// <summary>
        /// Gets / sets the maximum number of points for which 
        /// markers should be drawn. Negative values and zero 
        /// correspond to unlimited number of markers.
        /// </summary>
        [WidgetDefaultNumber(400.0)]
        public int MaximumMarkers
        {
            get
            {
                // The unboxing cast to int requires the stored value to be an int. The
                // registration type enforces this, so setting a value of another type fails in
                // SetValue.
                return (int)this.GetValue(GeographicSymbolSeries.MaximumMarkersProperty);
            }
            set
            {
                this.SetValue(GeographicSymbolSeries.MaximumMarkersProperty, value);
            }
        }


        /// <summary>
        /// The registered default is 400, which agrees with the WidgetDefaultNumber attribute on
        /// the property. A change reaches SymbolView.OnMaximumMarkersUpdated.
        /// </summary>
        public static readonly DependencyProperty MaximumMarkersProperty = DependencyProperty.Register("MaximumMarkers", typeof(int), typeof(GeographicSymbolSeries), new PropertyMetadata(400, (sender, e) =>
                                     {
                                         ((GeographicSymbolSeries)sender).RaisePropertyChanged("MaximumMarkers", e.OldValue, e.NewValue);
                                     }));



        #endregion

        /// <summary>
        /// Notifies listeners when a DependencyProperty has changed.
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // The base class handles the change before the symbol view is told about it.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // Constant and literal cases are compared ordinally. Names not listed produce no view
            // update.
            switch (propertyName)
            {
                // "SeriesViewer" is a literal because no constant for it exists in this class. It
                // must match the name under which the base raises that change.
                case "SeriesViewer":
                    this.SymbolView.OnSeriesViewerUpdated();
                    break;
                case LongitudeMemberPathPropertyName:
                    this.SymbolView.OnLongitudeMemberPathUpdated();
                    break;
                case LatitudeMemberPathPropertyName:
                    this.SymbolView.OnLatitudeMemberPathUpdated();
                    break;
                case MarkerCollisionAvoidancePropertyName:
                    this.SymbolView.OnMarkerCollisionAvoidanceUpdated();
                    break;
                case MarkerTypePropertyName:
                    this.SymbolView.OnMarkerTypeUpdated();
                    break;
                case MarkerTemplatePropertyName:
                    this.SymbolView.OnMarkerTemplateUpdated();
                    break;
                case MaximumMarkersPropertyName:
                    this.SymbolView.OnMaximumMarkersUpdated();
                    break;
                // The axis names are literal strings for the same reason. Each axis change calls
                // its own view method.
                case "XAxis":
                    this.SymbolView.OnXAxisUpdated();
                    break;
                case "YAxis":
                    this.SymbolView.OnYAxisUpdated();
                    break;
                // The brush and outline cases call separate view methods, so updating one does not
                // refresh the other.
                case MarkerBrushPropertyName:
                    this.SymbolView.OnMarkerBrushUpdated();
                    break;
                case MarkerOutlinePropertyName:
                    this.SymbolView.OnMarkerOutlineUpdated();
                    break;
            }
        }
    }
}
