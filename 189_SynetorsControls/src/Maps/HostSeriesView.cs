using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using System.Windows.Data;
using System;
using Synetors.Controls.Charts.VisualData;
using System.ComponentModel;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the view for the GeographicMapSeriesHost class.
	/// </summary>
	
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class HostSeriesView : SeriesView
    {

        #region Constructor

        /// <summary>
		/// Creates a new instance of the HostSeriesView class for the specified series host.
		/// </summary>
		/// <param name="model">The series host this view belongs to.</param>
		public HostSeriesView(GeographicMapSeriesHost model) : base(model)
        {
			// Kept so the view can reach the hosted series, which the base SeriesView model
			// reference does not expose by type.
			this.HostModel = model;
        }

		#endregion Constructor

		#region Properties

			private GeographicMapSeriesHost HostModel { get; set; }

		#endregion

		#region Methods

			/// <summary>
			/// Attach the UI element to the plot area of the chart. 
			/// </summary>
			public override void AttachUI(Canvas rootCanvas)
			{
				// The hosted series' own view is attached to the same canvas, so its visuals draw
				// inside this host's plot area.
				base.AttachUI(rootCanvas);

				((SeriesView)this.HostModel.HostedSeries.View).AttachUI(rootCanvas);
			}

			/// <summary>
			/// Binds the shared appearance and data properties of the hosted series to this host,
			/// so setting them on the host flows through without manual copying.
			/// </summary>
			internal virtual void OnHostedSeriesUpdated()
			{
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.ItemsSourceProperty, new Binding("ItemsSource") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.IndexProperty, new Binding("Index") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.BrushProperty, new Binding("Brush") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.OutlineProperty, new Binding("Outline") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.TransitionDurationProperty, new Binding("TransitionDuration") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.TransitionEasingFunctionProperty, new Binding("TransitionEasingFunction") { Source = this.HostModel });
				((FrameworkElement)this.HostModel.HostedSeries).SetBinding(Series.ResolutionProperty, new Binding("Resolution") { Source = this.HostModel });
			}

			/// <summary>
			/// Changes reach the hosted series through the bindings set in OnHostedSeriesUpdated,
			/// so nothing is done here.
			/// </summary>
			internal void OnItemsSourceUpdated()
			{
				// NOOP, the bindings on the hosted series have already been updated,
				//   so the hosted view should handle it.
			}

			internal void OnResolutionUpdated()
			{
				// NOOP, the dependency properties on the hosted series have already been updated,
				//   so the hosted view should handle it.
			}

			internal void OnTransitionDurationUpdated()
			{
				// NOOP, the dependency properties on the hosted series have already been updated,
				//   so the hosted view should handle it.
			}

			internal void OnOpacityUpdated()
			{
				// NOOP, the dependency properties on the hosted series have already been updated,
				//   so the hosted view should handle it.
			}

		#endregion
	}
}
