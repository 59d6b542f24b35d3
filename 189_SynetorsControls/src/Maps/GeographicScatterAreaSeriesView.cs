/*
 * Extends the triangulating geographic view for scatter-area series. After the inherited
 * longitude, latitude and triangle bindings, it binds the color member path and hands the model's
 * color scale and root image to the hosted series.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
    internal class GeographicScatterAreaSeriesView : GeographicXYTriangulatingSeriesView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public GeographicScatterAreaSeriesView(GeographicScatterAreaSeries model)
            : base(model)
        {
            this.GeographicScatterAreaModel = model;
		}

        // *** PRIVATE PROPERTY ***
        private GeographicScatterAreaSeries GeographicScatterAreaModel { get; set; }

		protected override void OnTemplateProvided()
		{
			base.OnTemplateProvided();

			// The model or its hosted series may still be missing when the template arrives, and
			// in that case no image is attached here.
			if(this.GeographicScatterAreaModel != null && this.GeographicScatterAreaModel.HostedSeries != null)
            {
				(this.GeographicScatterAreaModel.HostedSeries as ScatterAreaSeries).AttachImage(this.GeographicScatterAreaModel.RootImage);
            }
		}

		// *** INTERNAL METHODS ***

		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();
			this.GeographicScatterAreaModel.HostedSeries.SetBinding(ScatterAreaSeries.ColorMemberPathProperty, new Binding("ColorMemberPath") { Source = this.GeographicScatterAreaModel });
			if (this.GeographicScatterAreaModel.HostedScatterAreaSeries != null)
			{
				// This is assigned directly rather than bound, so the hosted series holds the
				// model's ColorScale as it stands at this call.
				this.GeographicScatterAreaModel.HostedScatterAreaSeries.ColorScale = this.GeographicScatterAreaModel.ColorScale;
            }
		}

		internal void ColorMemberPathUpdated() { }

		internal void ColorScaleUpdated() { }
		
    }
}
