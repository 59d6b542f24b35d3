using System.Windows;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	#region GeographicContourLineSeriesView
	/// <summary>
	/// Provides a view for <see cref="GeographicContourLineSeries"/>.
	/// </summary>
	internal class GeographicContourLineSeriesView : GeographicXYTriangulatingSeriesView
	{
		/// <summary>
		/// Intializes a new instance of the <see cref="GeographicContourLineSeriesView"/> class.
		/// </summary>
		/// <param name="model">
		/// The <see cref="GeographicContourLineSeries"/> that is the model for the view.
		/// </param>
		public GeographicContourLineSeriesView(GeographicContourLineSeries model)
			:base(model)
		{
			// Holds the contour-line model so FillScale and ValueMemberPath can be read without
			// casting.
			this.GeographicContourLineModel = model;
		}

		#region Properties

		private GeographicContourLineSeries GeographicContourLineModel
		{
			get;
			set;
		}

		#endregion

		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();
            // Skipped while no hosted series exists yet, since there is nothing to copy to.
            if (this.GeographicContourLineModel.HostedSeries != null)
            {
                // These two are copied once rather than bound, so later changes to FillScale or
                // ValueMemberPath reach the hosted series only when the hosted series is updated
                // again.
                this.GeographicContourLineModel.HostedContourLineSeries.FillScale = this.GeographicContourLineModel.FillScale;
                this.GeographicContourLineModel.HostedContourLineSeries.ValueMemberPath = this.GeographicContourLineModel.ValueMemberPath;
            }			
		}

		internal void FillScaleUpdated()
		{

		}

		internal void ValueMemberPathUpdated()
		{

		}

	}
	#endregion //GeographicContourLineSeriesView
}
