/*
 * Passes a contour line series model's fill scale and value member path to the contour line series
 * it hosts whenever the hosted series is updated.
 */
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
    internal class GeographicContourLineSeriesView : GeographicXYTriangulatingSeriesView
    {
        #region Constructor

        public GeographicContourLineSeriesView(GeographicContourLineSeries model) : base(model) 
        {
			this.GeographicContourLineModel = model;
        }

        #endregion

        #region Properties

		private GeographicContourLineSeries GeographicContourLineModel { get; set; }

        #endregion //Properties


        #region Methods

        #region Internal Methods

		/// <summary>
		/// Copies the values rather than binding them, so a later change reaches the hosted contour
		/// series only when this method runs again. The two update hooks below are empty.
		/// </summary>
		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();

			if (this.GeographicContourLineModel.HostedSeries != null)
			{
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

        #endregion Internal Methods


        #endregion
    }
}
