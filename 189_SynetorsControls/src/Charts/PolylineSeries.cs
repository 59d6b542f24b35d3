namespace Synetors.Controls.Charts
{
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

    /// <summary>
    /// A Series that draws a polyline through all plotted data points.
    /// </summary>
    [StyleTypedProperty(Property = "ShapeStyle", StyleTargetType = typeof(Path))]
    public class PolylineSeries : ShapeSeriesBase
    {
        /// <summary>
        /// Matched against the propertyName passed to PropertyUpdatedOverride, so it must equal the
        /// name the ShapeStyleSelector dependency property raises.
        /// </summary>
        private const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";
        /// <summary>
        /// Must equal the name the ShapeStyle dependency property raises, or style changes would
        /// never reach the view.
        /// </summary>
        private const string ShapeStylePropertyName = "ShapeStyle";

        /// <summary>
        /// Initializes a new instance of the <see cref="PolylineSeries"/> class.
        /// </summary>
        public PolylineSeries()
            : base()
        {
            // Points the default style lookup at this type rather than the base series type, so a
            // template keyed to PolylineSeries is applied.
            DefaultStyleKey = typeof(PolylineSeries);
        }

        /// <summary>
        /// Causes the series to build its <see cref="SeriesView"/>, if needed.
        /// </summary>
        /// <returns></returns>
        protected override SeriesView CreateView()
        {
            return new PolylineSeriesView(this);
        }

        /// <summary>
        /// Called when a <see cref="View"/> is created for this series. Override to perform extra logic when this occurs.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // The cast holds only because CreateView always returns a PolylineSeriesView for this
            // series; PolylineView stays null until a view is created.
            PolylineView = (PolylineSeriesView)view;
        }

        /// <summary>
        /// Gets/Sets a view for this series.
        /// </summary>
        protected PolylineSeriesView PolylineView
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether or not the polyline series should be rendered as a closed shape, i.e. the end of the line
        /// should connect with the start.
        /// </summary>
        protected override bool IsClosed
        {
            get
            {
                // Open lines: the clipper built during rendering is told not to join the last
                // point back to the first.
                return false;
            }
        }

        #region shape style selection
        /// <summary>
        /// Identifies the <see cref="ShapeStyleSelector"/>.
        /// </summary>
        public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register("ShapeStyleSelector", typeof(StyleSelector), typeof(PolylineSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((PolylineSeries)sender).RaisePropertyChanged("ShapeStyleSelector", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Style for polyline.
        /// </summary>
        public StyleSelector ShapeStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(ShapeStyleSelectorProperty);
            }
            set
            {
                SetValue(ShapeStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ShapeStyle"/>.
        /// </summary>
        public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register("ShapeStyle", typeof(Style), typeof(PolylineSeries), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((PolylineSeries)sender).RaisePropertyChanged("ShapeStyle", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Style for polyline.
        /// </summary>
        public Style ShapeStyle
        {
            get
            {
                return (Style)GetValue(ShapeStyleProperty);
            }
            set
            {
                SetValue(ShapeStyleProperty, value);
            }
        }

        /// <summary>
        /// Performs any additional logic needed when a property is updated via the PropertyUpdated method.
        /// </summary>
        /// <param name="sender">The object that has a value a property of which was changed.</param>
        /// <param name="propertyName">The name of the property that was changed.</param>
        /// <param name="oldValue">The previous value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            if (propertyName == ShapeStylePropertyName)
            {
                // The view gets the new style before the re-render, so the shapes drawn next pick
                // it up; the thumbnail is notified afterwards.
                PolylineView.ShapeStyleChanged(ShapeStyle);
                RenderSeries(false);
                this.NotifyThumbnailAppearanceChanged();
            }
            else if (propertyName == ShapeStyleSelectorPropertyName)
            {
                // Same order as for ShapeStyle: update the view, re-render, then notify the
                // thumbnail.
                PolylineView.ShapeStyleSelectorChanged(ShapeStyleSelector);
                RenderSeries(false);
                this.NotifyThumbnailAppearanceChanged();
            }
        }
        /// <summary>
        /// Renders the given view of this PolylineSeries.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override void RenderWithView(SeriesView view)
        {
            // Alternate views also come through here, so the style and selector are pushed onto
            // whichever view is being drawn, not only PolylineView.
            PolylineSeriesView polylineView = (PolylineSeriesView)view;
            polylineView.ShapeStyleChanged(ShapeStyle);
            polylineView.ShapeStyleSelectorChanged(ShapeStyleSelector);
            // Shapes are built in the base render after the styles are set, so each shape is
            // styled as it is added.
            base.RenderWithView(view);
        }

        #endregion
    }
}
