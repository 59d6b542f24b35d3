/*
 * Binds a geographic triangulating series model to its hosted ScatterTriangulationSeries.
 * Longitude and latitude become the X and Y member paths, the triangle source and its three vertex
 * member paths are passed through, and the X and Y axes come from the series viewer. Derived
 * views, such as the scatter-area view, call this OnHostedSeriesUpdated first and then add their
 * own bindings.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
    internal class GeographicXYTriangulatingSeriesView : HostSeriesView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public GeographicXYTriangulatingSeriesView(GeographicXYTriangulatingSeries model)
            : base(model)
        {
            // Protected so that derived views can reach the model typed as
            // GeographicXYTriangulatingSeries.
            this.GeographicXYModel = model;
        }

        // *** PROTECTED PROPERTY ***
        protected GeographicXYTriangulatingSeries GeographicXYModel { get; set; }

        // *** INTERNAL METHODS ***

        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.GeographicXYModel });
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.GeographicXYModel });
			// The triangles come from a separate source, and each of the three vertex paths names
			// the member of a triangle record that identifies one corner.
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.TrianglesSourceProperty, new Binding("TrianglesSource") { Source = this.GeographicXYModel });
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.TriangleVertexMemberPath1Property, new Binding("TriangleVertexMemberPath1") { Source = this.GeographicXYModel });
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.TriangleVertexMemberPath2Property, new Binding("TriangleVertexMemberPath2") { Source = this.GeographicXYModel });
			this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.TriangleVertexMemberPath3Property, new Binding("TriangleVertexMemberPath3") { Source = this.GeographicXYModel });
        }

        /// <summary>
        /// Virtual so that derived views can add viewer-dependent bindings. An override must call
        /// this method to keep the axis bindings.
        /// </summary>
        internal virtual void OnSeriesViewerUpdated()
        {

            this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.XAxisProperty, new Binding("XAxis") { Source = this.GeographicXYModel.SeriesViewer });
            this.GeographicXYModel.HostedSeries.SetBinding(ScatterTriangulationSeries.YAxisProperty, new Binding("YAxis") { Source = this.GeographicXYModel.SeriesViewer });
        }

		internal void LongitudeMemberPathUpdated() { }
		internal void LatitudeMemberPathUpdated() { }
		internal void TrianglesSourceUpdated() { }
		internal void TriangleVertexMemberPath1Updated() { }
		internal void TriangleVertexMemberPath2Updated() { }
		internal void TriangleVertexMemberPath3Updated() { }
    }
}
