using System.Runtime.CompilerServices;
using System.Windows;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Base class for geographic map series which render shapes.
    /// </summary>
    public
        abstract
        class GeographicShapeSeriesBase
        : GeographicMapSeriesHost
    {
        /// <summary>
        /// Must equal the name passed to RaisePropertyChanged in the ShapeMemberPath callback, or
        /// the view never hears of the change.
        /// </summary>
        internal const string ShapeMemberPathPropertyName = "ShapeMemberPath";
        private const string ShapeFilterResolutionPropertyName = "ShapeFilterResolution";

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
            // Derived shape layers get this shared view unless they override CreateView;
            // OnViewCreated's cast requires the result to be this view type or derived from it.
            return new GeographicShapeSeriesBaseView(this);
        }

        #endregion

        [TSSuppressSynthesizedInitializer]
        internal GeographicShapeSeriesBaseView ShapeBaseView
        {
            get;
            set;
        }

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
            ShapeBaseView = (GeographicShapeSeriesBaseView)view;
        }

        #endregion

        /// <summary>
        /// Gets or sets the name of the property in the source data that contains the Point collections that represent the shape.
        /// </summary>
        public string ShapeMemberPath
        {
            get
            {
                return (string)GetValue(ShapeMemberPathProperty);
            }
            set
            {
                SetValue(ShapeMemberPathProperty, value);
            }
        }

        /// <summary>
		/// Identifies the ShapeMemberPath dependency property.
		/// </summary>
        public static readonly DependencyProperty ShapeMemberPathProperty = DependencyProperty.Register("ShapeMemberPath", typeof(string), typeof(GeographicShapeSeriesBase), new PropertyMetadata("Points", delegate(
            DependencyObject sender,
             DependencyPropertyChangedEventArgs e
            ) { (sender as GeographicShapeSeriesBase).RaisePropertyChanged("ShapeMemberPath", (e.OldValue), (e.NewValue)); }));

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
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                // ActualBrush, ActualOutline and Thickness are raised by the base host, so they
                // are matched by literal name here.
                case "SeriesViewer":
                    ShapeBaseView.OnSeriesViewerUpdated();
                    break;
                case "ActualBrush":
                    ShapeBaseView.ActualBrushUpdated();
                    break;
                case "ActualOutline":
                    ShapeBaseView.ActualOutlineUpdated();
                    break;
                case ShapeMemberPathPropertyName:
                    ShapeBaseView.ShapeMemberPathUpdated();
                    break;
                case "Thickness":
                    ShapeBaseView.ThicknessUpdated();
                    break;
                case ShapeFilterResolutionPropertyName:
                    ShapeBaseView.ShapeFilterResolutionUpdated();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets a value that can be used to filter out shape points that are too close together when rendering the shape.
        /// </summary>
        [WidgetDefaultNumber(0)]
        public double ShapeFilterResolution
        {
            get
            {
                return (double)GetValue(ShapeFilterResolutionProperty);
            }
            set
            {
                SetValue(ShapeFilterResolutionProperty, value);
            }
        }

        /// <summary>
		/// Identifies the ShapeFilterResolution dependency property.
		/// </summary>
        public static readonly DependencyProperty ShapeFilterResolutionProperty = DependencyProperty.Register("ShapeFilterResolution", typeof(double), typeof(GeographicShapeSeriesBase), new PropertyMetadata((double)2, delegate(
            DependencyObject sender,
             DependencyPropertyChangedEventArgs e
            ) { (sender as GeographicShapeSeriesBase).RaisePropertyChanged("ShapeFilterResolution", (e.OldValue), (e.NewValue)); }));
    }
}
