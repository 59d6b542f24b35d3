using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a geographic map series for which a background area between plotted points is highlighted.
    /// </summary>
    [TemplatePart(Name = RootImageElementName, Type = typeof(Image))]
    [WidgetModule("GeographicMap")]
    public 
        class GeographicScatterAreaSeries
        : GeographicXYTriangulatingSeries
    {
        /// <summary>
        /// Must match the element name in the control template; if the part is missing, RootImage
        /// stays null instead of throwing.
        /// </summary>
        private const string RootImageElementName = "RootImage";

        internal const string ColorMemberPathPropertyName = "ColorMemberPath";
        private const string ColorScalePropertyName = "ColorScale";




        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicScatterAreaSeries"/> class.
        /// </summary>
        public GeographicScatterAreaSeries()
            : base()
        {
            DefaultStyleKey = typeof(GeographicScatterAreaSeries);
        }

        #endregion

        #region RootImageTemplatePart
        internal Image RootImage { get; private set; }
        #endregion

        #region OverrideMethods

        #region OnApplyTemplate

        /// <summary>
        /// Called when the template is applied to template visual elements.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Fetched before the base call so that the part is already available to any work the
            // base does when the template is applied.
            RootImage = base.GetTemplateChild(RootImageElementName) as Image;
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Gets or sets the name of the property from the source data that will be used to provide color values.
        /// </summary>
        public string ColorMemberPath
        {
            get
            {
                return (string)GetValue(ColorMemberPathProperty);
            }
            set
            {
                SetValue(ColorMemberPathProperty, value);
            }
        }

        /// <summary>
		/// Identifies the ColorMemberPath dependency property.
		/// </summary>
        public static readonly DependencyProperty ColorMemberPathProperty = DependencyProperty.Register("ColorMemberPath", typeof(string), typeof(GeographicScatterAreaSeries), new PropertyMetadata("Value", delegate(
                                    DependencyObject sender, DependencyPropertyChangedEventArgs e)
                                    { ((GeographicScatterAreaSeries)(sender)).RaisePropertyChanged("ColorMemberPath", (e.OldValue), (e.NewValue)); }));

        #endregion


        /// <summary>
        /// Held as a plain field, not a dependency property, so it cannot be styled or bound; the
        /// setter raises the change by hand instead.
        /// </summary>
        private Synetors.Controls.Charts.ColorScale _ColorScale;
        /// <summary>
        /// Gets or sets the color scale for the gradient values.
        /// </summary>
        public Synetors.Controls.Charts.ColorScale ColorScale
        {
            get
            {
                return _ColorScale;
            }
            set
            {
                // Only a changed reference raises the notification and is pushed to the hosted
                // series, so setting the same scale again does nothing.
                if (_ColorScale != value)
                {
                    object oldValue = _ColorScale;
                    _ColorScale = value;
                    RaisePropertyChanged(ColorScalePropertyName, oldValue, _ColorScale);
                    // Before CreateSeries has run there is no hosted series yet; the value is kept
                    // here and not copied across.
                    if (HostedScatterAreaSeries != null)
                    {
                        HostedScatterAreaSeries.ColorScale = value;
                    }
                }
            }
        }

        internal
            ScatterAreaSeries
            HostedScatterAreaSeries
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the inner series that is placed in the view for the layer.
        /// </summary>
        /// <returns></returns>
        protected
            override
            Series
            CreateSeries()
        {
            HostedScatterAreaSeries = new ScatterAreaSeries();
            // The hosted series' triangulation events are re-raised from this layer so that map
            // users can subscribe without reaching the inner series.
            HostedScatterAreaSeries.TriangulationStatusChanged += new TriangulationStatusEventHandler(HostedScatterAreaSeries_TriangulationStatusChanged);
            return HostedScatterAreaSeries;
        }

        private void HostedScatterAreaSeries_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
        {
            if (TriangulationStatusChanged != null)
            {
                // Sender is replaced with this layer, while the original event arguments are
                // passed through unchanged.
                TriangulationStatusChanged(this, args);
            }
        }

        /// <summary>
        /// Creates the view instance for the layer.
        /// </summary>
        /// <returns></returns>
        protected
            override
            SeriesView
            CreateView()
        {
            return new GeographicScatterAreaSeriesView(this);
        }

        /// <summary>
        /// Called when the view instance has been created to setup any additional objects.
        /// </summary>
        /// <param name="view"></param>
        protected
            override
            void
            OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // Typed reference used by PropertyUpdatedOverride; a change to ColorMemberPath or
            // ColorScale before the view exists would hit a null reference.
            GeographicScatterAreaView = (GeographicScatterAreaSeriesView)view;
        }

        [TSSuppressSynthesizedInitializer]
        internal GeographicScatterAreaSeriesView GeographicScatterAreaView { get; set; }

        #endregion

        protected
            override
            void
            PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case ColorMemberPathPropertyName:
                    GeographicScatterAreaView.ColorMemberPathUpdated();
                    break;

                case ColorScalePropertyName:
                    GeographicScatterAreaView.ColorScaleUpdated();
                    break;
            }
        }


        /// <summary>
        /// Occurs when the region of osculation has been triangulated.
        /// </summary>
        public event TriangulationStatusEventHandler TriangulationStatusChanged;

        /// <summary>
        /// Tells whether the object uses deferred MouseEnter and MouseLeave events.
        /// </summary>
        protected override bool UseDeferredMouseEnterAndLeave
        {
            get
            {
                // Always true for this layer, so mouse enter and leave notifications are deferred
                // rather than raised at once.
                return true;
            }
        }
    }
}
