/*
 * Binds a hosted XYTriangulatingSeries to its GeographicXYTriangulatingSeries model, so model
 * values reach it without being copied. Longitude and latitude feed the X and Y member paths, and
 * the triangle source and three vertex paths are bound by the same names. The axes are bound to
 * the model's current SeriesViewer. GeographicContourLineSeriesView extends OnHostedSeriesUpdated:
 * it calls this version first, then copies FillScale and ValueMemberPath onto the hosted contour
 * series.
 */
using System.Windows.Data;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	#region GeographicXYTriangulatingSeriesView
	/// <summary>
	/// Provides a view for <see cref="GeographicXYTriangulatingSeries"/>.
	/// </summary>
	internal class GeographicXYTriangulatingSeriesView : HostSeriesView<XYTriangulatingSeries>
	{
        /// <summary>
		/// Initializes a new instance of the <see cref="GeographicXYTriangulatingSeriesView"/> class.
		/// </summary>
		/// <param name="model">
		/// The <see cref="GeographicXYTriangulatingSeries"/> that is the model for the view.
		/// </param>
		public GeographicXYTriangulatingSeriesView(GeographicXYTriangulatingSeries model)
			: base(model)
		{
			// The model is stored in a protected property so that derived views can reach the same
			// model.
			this.GeographicXYModel = model;
		}

		/// <summary>
		/// Gets the model for the view.
		/// </summary>
		protected GeographicXYTriangulatingSeries GeographicXYModel
		{
			get;
			set;
		}

		internal override void OnHostedSeriesUpdated()
		{
			// The base runs before the bindings so that HostedSeries already refers to the series
			// being bound. Derived views add their own settings only after this method returns.
			base.OnHostedSeriesUpdated();
            // Longitude maps to X and latitude to Y, as in the proportional-symbol view.
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.GeographicXYModel });
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.GeographicXYModel });
            // The triangle source and its three vertex paths are bound separately. Each vertex
            // path names one corner of a triangle in TrianglesSource.
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.TrianglesSourceProperty, new Binding("TrianglesSource") { Source = this.GeographicXYModel });
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.TriangleVertexMemberPath1Property, new Binding("TriangleVertexMemberPath1") { Source = this.GeographicXYModel });
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.TriangleVertexMemberPath2Property, new Binding("TriangleVertexMemberPath2") { Source = this.GeographicXYModel });
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.TriangleVertexMemberPath3Property, new Binding("TriangleVertexMemberPath3") { Source = this.GeographicXYModel });
		}

		/// <summary>
		/// Virtual so derived views can add axis work. The bindings capture the viewer held at call
		/// time.
		/// </summary>
		internal virtual void OnSeriesViewerUpdated()
		{
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.XAxisProperty, new Binding("XAxis") { Source = this.GeographicXYModel.SeriesViewer });
            this.GeographicXYModel.HostedSeries.SetBinding(XYTriangulatingSeries.YAxisProperty, new Binding("YAxis") { Source = this.GeographicXYModel.SeriesViewer });
		}

		/// <summary>
		/// Hooks for member-path and triangle changes. Their values already reach the hosted series
		/// through the bindings made in OnHostedSeriesUpdated.
		/// </summary>
		internal void LongitudeMemberPathUpdated()
		{

		}

		internal void LatitudeMemberPathUpdated()
		{

		}

		internal void TrianglesSourceUpdated()
		{

		}

		internal void TriangleVertexMemberPath1Updated()
		{

		}

		internal void TriangleVertexMemberPath2Updated()
		{

		}

		internal void TriangleVertexMemberPath3Updated()
		{

		}
	}
	#endregion //GeographicXYTriangulatingSeriesView
}
