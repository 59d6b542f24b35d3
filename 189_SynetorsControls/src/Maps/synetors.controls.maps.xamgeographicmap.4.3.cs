/*
 * Defines a map series that draws shapes by wrapping a ScatterPolygonSeries, and adds shape-style
 * and marker settings as WPF dependency properties. Every property has a change callback that
 * passes its name, old value and new value to RaisePropertyChanged. PropertyUpdatedOverride then
 * matches that name against the string constants and calls the matching update method on
 * ShapeView. ShapeView is only assigned in OnViewCreated, which casts the view that CreateView
 * builds. The view must therefore be created before any marker or shape property changes reach
 * PropertyUpdatedOverride.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
using Synetors.Controls.Maps;
namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Series type exposed to the map. Its own view and inner chart series are supplied through the
    /// CreateView and CreateSeries overrides below.
    /// </summary>
    [WidgetModule("GeographicMap")]
    [StyleTypedProperty(Property = "ShapeStyle", StyleTargetType = typeof(Path))]
    public  class GeographicShapeSeries : GeographicShapeSeriesBase
    {
        #region Constructor

        public GeographicShapeSeries() : base()
        {
            // Setting DefaultStyleKey to this exact type makes WPF look up the theme style keyed
            // by GeographicShapeSeries rather than the style for the base type.
            this.DefaultStyleKey = typeof(GeographicShapeSeries);
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Creates the series implementation object.
        /// </summary>
        /// <returns>The series implementation object.</returns>
        protected override SeriesView CreateView()
        {
            // The view gets a reference back to this series. OnViewCreated expects to receive this
            // same view type, because it casts to GeographicShapeSeriesView.
            return new GeographicShapeSeriesView(this);
        }
        /// <summary>
        /// Stays null until OnViewCreated assigns it. Every branch of PropertyUpdatedOverride
        /// dereferences it without a null check.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        internal GeographicShapeSeriesView ShapeView
        {
            get;
            set;
        }
        /// <summary>
        /// Called when the view is created.
        /// </summary>
        protected override void OnViewCreated(SeriesView view)
        {
            // The base handling runs before the view is cached, so base logic sees the view first.
            base.OnViewCreated(view);
            // A direct cast, so a view of any other type throws InvalidCastException here instead
            // of failing later during a property update.
            this.ShapeView = (GeographicShapeSeriesView)view;
        }

        /// <summary>
        /// Creates a Series object.
        /// </summary>
        protected override Series CreateSeries() 
        {
            // The polygon scatter series is the chart series that this geographic wrapper hosts.
            return new ScatterPolygonSeries();
        }

        #endregion

        /// <summary>
        /// These constants are the case labels in PropertyUpdatedOverride. The registrations below
        /// pass literal strings instead, so a name changed in only one place stops that property
        /// from reaching its view update.
        /// </summary>
        internal const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";
        internal const string ShapeStylePropertyName = "ShapeStyle";
        internal const string MarkerTypePropertyName = "MarkerType";
        internal const string MarkerTemplatePropertyName = "MarkerTemplate";
        internal const string MarkerBrushPropertyName = "MarkerBrush";
        internal const string MarkerOutlinePropertyName = "MarkerOutline";
        internal const string MarkerStylePropertyName = "MarkerStyle";
        internal const string MarkerCollisionAvoidancePropertyName = "MarkerCollisionAvoidance";


        /// <summary>
        /// Gets a Style selector that can be used to select a style for markers based on the corresponding StandardScatterPoint.
        /// </summary>
        public StyleSelector ShapeStyleSelector
        {
            get
            {
                // The value is read back from the dependency property store. A value set by style,
                // binding or locally is returned the same way.
                return (StyleSelector)this.GetValue(GeographicShapeSeries.ShapeStyleSelectorProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.ShapeStyleSelectorProperty, value);
            }
        }


        /// <summary>
        /// The default is null. WPF invokes the callback only when the effective value actually
        /// changes, so setting the same selector twice raises nothing.
        /// </summary>
        public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register("ShapeStyleSelector", typeof(StyleSelector), typeof(GeographicShapeSeries), new PropertyMetadata(null, (sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("ShapeStyleSelector", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets / sets the style to use for markers of this series.
        /// </summary>
        public Style ShapeStyle
        {
            get
            {
                // A null result means no ShapeStyle has been set, which is the registered default.
                return (Style)this.GetValue(GeographicShapeSeries.ShapeStyleProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.ShapeStyleProperty, value);
            }
        }


        /// <summary>
        /// The default is null. The callback forwards the change under the name that
        /// ShapeStylePropertyName holds.
        /// </summary>
        public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register("ShapeStyle", typeof(Style), typeof(GeographicShapeSeries), new PropertyMetadata(null, (sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("ShapeStyle", e.OldValue, e.NewValue);
                                     }));







/// <summary>
        /// Gets/Sets the marker type used by this series.
        /// </summary>
        [WidgetDefaultString("none")]
        public MarkerType MarkerType
        {
            get
            {
                // The unboxing cast relies on the property being registered with the MarkerType
                // type, which the Register call below does.
                return (MarkerType)this.GetValue(GeographicShapeSeries.MarkerTypeProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerTypeProperty, value);
            }
        }


        /// <summary>
        /// The registered default is MarkerType.None, so this series starts with no markers unless
        /// a type is set.
        /// </summary>
        public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(MarkerType), typeof(GeographicShapeSeries), new PropertyMetadata(MarkerType.None, (sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerType", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets/Sets the marker template used by this series.
        /// </summary>
        [WidgetDefaultString("none")]
        public DataTemplate MarkerTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(GeographicShapeSeries.MarkerTemplateProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerTemplateProperty, value);
            }
        }


        /// <summary>
        /// The default is null. A change is routed to ShapeView.MarkerTemplatePropertyUpdated
        /// through the switch below.
        /// </summary>
        public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate", typeof(DataTemplate), typeof(GeographicShapeSeries), new PropertyMetadata(null, (sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerTemplate", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets/Sets the brush used to color a marker.
        /// </summary>
        public Brush MarkerBrush
        {
            get
            {
                return (Brush)this.GetValue(GeographicShapeSeries.MarkerBrushProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerBrushProperty, value);
            }
        }


        /// <summary>
        /// The metadata is built from only a callback, so no explicit default is given here.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(GeographicShapeSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerBrush", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets/Sets the brush used to color the outline of a marker.
        /// </summary>
        public Brush MarkerOutline
        {
            get
            {
                return (Brush)this.GetValue(GeographicShapeSeries.MarkerOutlineProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerOutlineProperty, value);
            }
        }


        /// <summary>
        /// The registration pattern matches MarkerBrush: the metadata has no default, and the
        /// callback passes the outline name with its old and new brushes.
        /// </summary>
        public static readonly DependencyProperty MarkerOutlineProperty = DependencyProperty.Register("MarkerOutline", typeof(Brush), typeof(GeographicShapeSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerOutline", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets / sets the style to use for markers of this series.
        /// </summary>
        [SuppressWidgetMemberAttribute]
        public Style MarkerStyle
        {
            get
            {
                return (Style)this.GetValue(GeographicShapeSeries.MarkerStyleProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerStyleProperty, value);
            }
        }


        /// <summary>
        /// No default is supplied. A change ends in ShapeView.MarkerStyleUpdated.
        /// </summary>
        public static readonly DependencyProperty MarkerStyleProperty = DependencyProperty.Register("MarkerStyle", typeof(Style), typeof(GeographicShapeSeries), new PropertyMetadata((sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerStyle", e.OldValue, e.NewValue);
                                     }));

        /// <summary>
        /// Gets/sets the collision avoidance strategy to use for the markers of the series.
        /// </summary>
        [WidgetDefaultString("none")]
        public CollisionAvoidanceType MarkerCollisionAvoidance
        {
            get
            {
                return (CollisionAvoidanceType)this.GetValue(GeographicShapeSeries.MarkerCollisionAvoidanceProperty);
            }
            set
            {
                this.SetValue(GeographicShapeSeries.MarkerCollisionAvoidanceProperty, value);
            }
        }


        /// <summary>
        /// The registered default is CollisionAvoidanceType.None.
        /// </summary>
        public static readonly DependencyProperty MarkerCollisionAvoidanceProperty = DependencyProperty.Register("MarkerCollisionAvoidance", typeof(CollisionAvoidanceType), typeof(GeographicShapeSeries), new PropertyMetadata(CollisionAvoidanceType.None, (sender, e) =>
                                     {
                                         ((GeographicShapeSeries)sender).RaisePropertyChanged("MarkerCollisionAvoidance", e.OldValue, e.NewValue);
                                     }));








        /// <summary>
        /// Notifies listeners when a DependencyProperty has changed.
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // The base class processes the change first. The view-specific update then runs for
            // the names listed below.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // C# matches constant string cases ordinally and case-sensitively. Any name not
            // listed, including names that only the base class handles, does nothing more here.
            switch (propertyName)
            {
                case MarkerTemplatePropertyName:
                    // Each case calls exactly one view method and then breaks, so a single
                    // property change triggers a single view update.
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
                case ShapeStyleSelectorPropertyName:
                    // The selector and the fixed ShapeStyle are separate cases, so changing one
                    // does not notify the view about the other.
                    this.ShapeView.ShapeStyleSelectorUpdated();
                    break;
                case ShapeStylePropertyName:
                    this.ShapeView.ShapeStyleUpdated();
                    break;
           }
        }
    }
}
