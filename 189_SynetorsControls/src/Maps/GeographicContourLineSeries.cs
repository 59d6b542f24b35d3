using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a geographic contour line series.
	/// </summary>
	[WidgetModule("GeographicMap")]
	public class GeographicContourLineSeries : GeographicXYTriangulatingSeries
    {
        #region Member Variables

        private const string ValueMemberPathPropertyName = "ValueMemberPath";

        private const string FillScalePropertyName = "FillScale";

		private const string ValueResolverPropertyName = "ValueResolver";

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the GeographicContourLineSeries class.
		/// </summary>
		public GeographicContourLineSeries()
		{
			// Lets WPF find the default template for this exact type instead of the base series.
			this.DefaultStyleKey = typeof(GeographicContourLineSeries);
		}
		#endregion // Constructors

        #region Overrides

        /// <summary>
        /// Called when the "HostedSeries" is updated.
        ///  </summary>
       
        protected override void OnHostedSeriesUpdated()
        {
            // The base bindings must be set first; these two add the contour-specific value path
            // and fill scale on top.
            base.OnHostedSeriesUpdated();

			((FrameworkElement)this.HostedSeries).SetBinding(ScatterContourSeries.ValueMemberPathProperty, new Binding(ValueMemberPathPropertyName) { Source = this });
			((FrameworkElement)this.HostedSeries).SetBinding(ScatterContourSeries.FillScaleProperty, new Binding(FillScalePropertyName) { Source = this });
        }
        #endregion // Overrides

		#region HostedContourSeries

		/// <summary>
		/// Same object as HostedSeries, kept typed so contour-only members can be set without a
		/// cast.
		/// </summary>
		internal ScatterContourSeries HostedContourLineSeries
		{
			get;
			set;
		}

		#endregion

        #region SeriesHost Implementation

        /// <summary>
        /// Creates a new hosted series instance.
        /// </summary>
        /// <returns>Newly created <see cref="ScatterContourSeries"/>.</returns>
        protected override Series CreateSeries()
        {
			// Runs from the base constructor, before this class's constructor body, so it must not
			// depend on instance state set there.
			HostedContourLineSeries = new ScatterContourSeries();
			// Re-raised so callers subscribe on the map series rather than on the internal hosted
			// series.
			HostedContourLineSeries.TriangulationStatusChanged += HostedContourLineSeries_TriangulationStatusChanged;

			return HostedContourLineSeries;
        }

		/// <summary>
		/// Forwards the hosted series' args unchanged but reports this series as the sender.
		/// </summary>
		void HostedContourLineSeries_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
		{
			// No subscribers means the notification is dropped.
			if (TriangulationStatusChanged != null)
			{
				TriangulationStatusChanged(this, args);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the status of the triangulation of the hosted series changes.
		/// </summary>
		public event TriangulationStatusEventHandler TriangulationStatusChanged;

		#endregion // Events

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the member
        /// or the property in this item, from which the value to use in markers is obtained.
        /// </summary>
        /// <value>
        /// The <see langword="string"/> referring to the property or field to bind to as marker value.
        /// </value>
        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }
		
        /// <summary>
        /// Gets or sets the brush scale to use when coloring the markers based on value.
        /// </summary>
        public ValueBrushScale FillScale
        {
            get { return (ValueBrushScale)GetValue(FillScaleProperty); }
            set { SetValue(FillScaleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the resolver that determines the contour values.
        /// </summary>
        public ContourValueResolver ValueResolver
        {
            get { return (ContourValueResolver)GetValue(ValueResolverProperty); }
            set { SetValue(ValueResolverProperty, value); }
        }

        #endregion // Public Properties

        #region SeriesView

        /// <summary>
        /// Creates a new series view instance and ensures that HostedContourLineSeriesView is created as well.
        /// </summary>
        /// <returns>Newly created series view instance.</returns>
        protected override SeriesView CreateView()
        {
            return new GeographicContourLineSeriesView(this);
        }

        /// <summary>
        /// Called after the "View" is created, and ensures that the reference to the GeographicContourLineSeriesView is stored.
        /// </summary>
        /// <param name="view">The created view instance.</param>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);

            this.GeographicContourLineSeriesView = (GeographicContourLineSeriesView)view;
        }

        /// <summary>
        /// Gets or sets the view associated with this Geographic Contour Line Series control.
        /// </summary>
        internal GeographicContourLineSeriesView GeographicContourLineSeriesView { get; set; }

        #endregion // SeriesView

        #region DPs

        /// <summary>
        /// Identifies the ValueMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(GeographicContourLineSeries), new PropertyMetadata("Value", (sender, e) =>
            {
                ((GeographicContourLineSeries)sender).
                    RaisePropertyChanged("ValueMemberPath", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the FillScale dependency property.
        /// </summary>
        public static readonly DependencyProperty FillScaleProperty =
            DependencyProperty.Register("FillScale", typeof(ValueBrushScale), typeof(GeographicContourLineSeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((GeographicContourLineSeries)sender).
                    RaisePropertyChanged("FillScale", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Identifies the ValueResolver dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueResolverProperty =
            DependencyProperty.Register("ValueResolver", typeof(ContourValueResolver), typeof(GeographicContourLineSeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((GeographicContourLineSeries)sender).
                    RaisePropertyChanged("ValueResolver", e.OldValue, e.NewValue);
            }));
        #endregion // DPs

		#region Property Updated

		/// <summary>
		/// Called when the series hosts property has been changed. 
		/// </summary>
		/// <param name="sender">The sender series.</param>
		/// <param name="propertyName">The name of the updated property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(
			object sender, string propertyName, object oldValue, object newValue)
		{
			// ValueResolver is copied by hand rather than bound, so it only reaches the hosted
			// series through this case.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case GeographicContourLineSeries.FillScalePropertyName: // "FillScale"
                    this.GeographicContourLineSeriesView.FillScaleUpdated();
					break;
				case GeographicContourLineSeries.ValueMemberPathPropertyName: // "ValueMemberPath"
                    this.GeographicContourLineSeriesView.ValueMemberPathUpdated();
					break;
				case ValueResolverPropertyName: // "ValueResolver"
					HostedContourLineSeries.ValueResolver = this.ValueResolver;
					break;

				// Stroke settings are copied directly from the host on each change; a value set
				// before any change notification is not copied here.
				case "Thickness":
					((Series)HostedContourLineSeries).Thickness = base.Thickness;
					break;
				case "DashArray":
					((Series)HostedContourLineSeries).DashArray = base.DashArray;
					break;
				case "DashCap":
					((Series)HostedContourLineSeries).DashCap = base.DashCap;
					break;
				case "MiterLimit":
					((Series)HostedContourLineSeries).MiterLimit = base.MiterLimit;
					break;
				case "LineJoin":
					((Series)HostedContourLineSeries).LineJoin = base.LineJoin;
					break;
			}
		}
        #endregion // Property Updated
    }
}
