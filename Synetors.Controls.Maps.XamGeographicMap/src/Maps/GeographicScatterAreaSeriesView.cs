/*
 * Connects a map-level scatter area series to the ScatterAreaSeries it hosts. Once the template is
 * provided, it hands the model's RootImage to the hosted series' view. Each time the hosted series
 * is updated, it binds ColorMemberPath to the model and copies the current ColorScale. The two
 * model-change hooks at the end are empty.
 */
using Synetors.Controls.Charts;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
    internal class GeographicScatterAreaSeriesView : GeographicXYTriangulatingSeriesView
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicScatterAreaSeriesView"/> class.
        /// </summary>
        public GeographicScatterAreaSeriesView(GeographicScatterAreaSeries model)
            : base(model)
        {
            // The typed reference gives access to RootImage, ColorScale and
            // HostedScatterAreaSeries without casting the base model.
            this.GeographicScatterAreaModel = model;
        }
        #endregion

        #region GeographicScatterModel
        private GeographicScatterAreaSeries GeographicScatterAreaModel
        {
            get;
            set;
        }
        #endregion

        #region OnTemlateProvided & OnViewCreated

        protected override void OnTemplateProvided()
        {
            base.OnTemplateProvided();

            // Both checks cover a template that arrives before any hosted series exists. RootImage
            // itself is null when the template has no Image named RootImage, and it is passed on
            // as it is.
            if (this.GeographicScatterAreaModel != null && this.GeographicScatterAreaModel.HostedSeries != null)
            {
                // The cast relies on the hosted series being a ScatterAreaSeries, which is the
                // type the model's CreateSeries creates.
                var scatterImage = this.GeographicScatterAreaModel.HostedSeries as ScatterAreaSeries;
                scatterImage.ScatterAreaSeriesView.AttachImage(this.GeographicScatterAreaModel.RootImage);
            }
        }
        #endregion

        #region HostedSeries
        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();

            // With the model as Source, later changes to the model's ColorMemberPath reach the
            // hosted series without further code. The binding is set again for each new hosted
            // series.
            this.GeographicScatterAreaModel.HostedSeries.SetBinding(ScatterAreaSeries.ColorMemberPathProperty, new Binding("ColorMemberPath") { Source = this.GeographicScatterAreaModel });

			if (this.GeographicScatterAreaModel.HostedScatterAreaSeries != null)
            {
                // ColorScale is a plain property on the model, so it cannot be bound and is copied
                // here instead. Later changes are forwarded by the model's ColorScale setter.
                this.GeographicScatterAreaModel.HostedScatterAreaSeries.ColorScale = GeographicScatterAreaModel.ColorScale;
            }
        }
        #endregion

        #region properties on model

        /// <summary>
        /// Ons the color member path updated.
        /// </summary>
        internal void ColorMemberPathUpdated()
        {
        }

		/// <summary>
		/// Ons the color scale updated.
		/// </summary>
		internal void ColorScaleUpdated()
		{
		}
		#endregion
	}
}
