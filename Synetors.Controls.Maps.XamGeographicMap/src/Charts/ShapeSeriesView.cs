using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Charts.Util;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Resources.Text;
using Synetors.Collections;
using System.Windows.Data;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A class for rendering a series made of shapes.
	/// </summary>
	public class ShapeSeriesView : ShapeSeriesViewBase
	{
		private bool _lightweightMode;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of ShapeSeriesView
		/// </summary>
		public ShapeSeriesView(ShapeSeries model) : base(model)
		{
			this.ShapeSeriesModel = model;
			this.Markers = new HashPool<object, Marker>();
			this.InitMarkers(this.Markers);
		}
		#endregion

		#region Properties
		private ShapeSeries ShapeSeriesModel { get; set; }
		#endregion

		#region Methods
		#region GetShapeGeometry
		/// <summary>
		/// Returns a Path with the shape for the single point.
		/// </summary>
		/// <param name="i">The point's index.</param>
		/// <param name="points">The input points to build the shape from.</param>
		/// <returns>The compled shape.</returns>
		protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
		{
			return GetShapeGeometry(i, points, true);
		}
		#endregion

		#region ApplyStyling
		/// <summary>
		/// Given a shape from the injected this apply any styling
		/// from the series to the marker.
		/// </summary>
		/// <param name="shape"></param>
		/// <param name="item"></param>
		protected override void ApplyStyling(FrameworkElement shape, object item)
		{
			base.ApplyStyling(shape, item);
			ShapeSeriesViewBase.ApplyStyling(this, shape as Path, item);
		}
		#endregion

		#region ApplyData
		/// <summary>
		/// Apply the specified data to the specified element.
		/// </summary>
		/// <param name="element">The Data object to apply it to.</param>
		/// <param name="data">The Data to apply.</param>
		protected override void ApplyData(FrameworkElement element, PathGeometry data)
		{
			Path path = element as Path;
			if (path == null)
				return;
			path.Data = data;
		}
		#endregion
		#region Markers
		internal HashPool<object, Marker> Markers { get; set; }

		internal void DoToAllMarkers(System.Action<Marker> action)
		{
			this.Markers.DoToAll(action);
		}

		internal void InitMarkers(HashPool<object, Marker> Markers)
		{
			Markers.Create = this.MarkerCreate;
			Markers.Destroy = this.MarkerDestroy;
			Markers.Activate = this.MarkerActivate;
			Markers.Disactivate = this.MarkerDisactivate;
		}

		
		#region MarkerCreate
		/// <summary>
		/// Creates an instance of the appropriate marker object and returns it.
		/// </summary>
		/// <returns>A marker object for the series</returns>
		protected internal Marker MarkerCreate()
		{
			Marker marker = new Marker();
			// In lightweight mode the marker gets no DataContext content, and Disactivate skips
			// clearing it.
			if (_lightweightMode == false)
			{
				marker.Content = new DataContext { Series = this.Model };
			}
			// The binding follows ActualMarkerTemplate, so template changes reach every pooled
			// marker.
			marker.SetBinding(ContentControl.ContentTemplateProperty, new Binding("ActualMarkerTemplate") { Source = Model });
			return marker;
		}
		#endregion // MarkerCreate

		#region MarkerDestroy

		/// <summary>
		/// Destroys the marker as it is no longer needed.
		/// </summary>
		/// <param name="marker">The physical marker element to destroy.</param>
		protected internal void MarkerDestroy(Marker marker)
		{
			marker.Content = null;
			marker.ClearValue(ContentControl.ContentTemplateProperty);
			// A marker is removed only while it still sits in a panel, which also covers markers
			// that were never activated.
			if (marker.Parent is Panel)
				MarkerCanvas.Children.Remove(marker);
		}
		#endregion // MarkerDestroy

		#region MarkerActivate

		/// <summary>
		/// Activates the marker when it is time to show it on the view.
		/// </summary>
		/// <param name="marker">The physical marker element to animate onto the view.</param>
		protected internal void MarkerActivate(Marker marker)
		{
			marker.Visibility = Visibility.Visible;
			// Markers join the canvas on first activation; after that only their visibility
			// changes.
			if (marker.Parent == null)
				MarkerCanvas.Children.Add(marker);
		}
		#endregion // MarkerActivate
		
		#region MarkerDisactivate

		/// <summary>
		/// Deactivates (hides) the marker when it is time to remove it from the view.
		/// </summary>
		/// <param name="marker">The physical marker element to hide on the view.</param>
		protected internal void MarkerDisactivate(Marker marker)
		{
			// Clearing the item keeps hidden pooled markers from holding onto data items.
			if (marker.Content != null)
			{
				(marker.Content as DataContext).Item = null;
			}

			marker.Visibility = Visibility.Collapsed;
		}
		#endregion // MarkerDisactivate
		#endregion //markers

		internal void SetUseLightweightMode(bool useLightweight)
		{
			_lightweightMode = useLightweight;
		}

		#region ClearValues
		/// <summary>
		/// Will clear all the values of all the elements, so that when they get injected into the pool
		/// it will not have the old values from a different index anymore. 
		/// </summary>
		/// <param name="element">The Data object to clear</param>
		protected override void ClearValues(FrameworkElement element)
		{
			base.ClearValues(element);
			// A pooled path loses its fill and stroke, so the next item does not inherit them.
			element.ClearValue(Shape.FillProperty);
			element.ClearValue(Shape.StrokeProperty);
		}
		#endregion
		#region BindMarkerTemplate
		internal void BindMarkerTemplateToActual()
		{
			// The local value is cleared first so the binding to MarkerTemplate takes effect.
			Model.ClearValue(ShapeSeries.ActualMarkerTemplateProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerTemplateProperty, new Binding("MarkerTemplate") { Source = Model });
		}
		#endregion
		#region BindMarkerBrush
		internal void BindMarkerBrushToActual()
		{
			Model.ClearValue(ShapeSeries.ActualMarkerBrushProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerBrushProperty, new Binding("MarkerBrush") { Source = Model });
		}
		#endregion
		#region BindMarkerOutline
		internal void BindMarkerOutlineToActual()
		{
			Model.ClearValue(ShapeSeries.ActualMarkerOutlineProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerOutlineProperty, new Binding("MarkerOutline") { Source = Model });
		}
		#endregion
		#region ClearRendering
		/// <summary>
		/// Used by <see cref="FinalizeRenderSeries" /> to clear all actual objects and prepare for another call to RenderSeriesOverride
		/// </summary>
		protected internal override void ClearRendering()
		{
			base.ClearRendering();
			this.Markers.Clear();
		}
		#endregion
		internal void BindActualToMarkerTemplate(string p)
		{
			// The template is bound by name to a property of the viewer, not of the series.
			Model.SetBinding(ShapeSeries.ActualMarkerTemplateProperty, new Binding(p) { Source = Model.SeriesViewer });
		}

		// push the current, possibly new, ActualMarkerTemplate to all the
		// actual markers
		internal void DoUpdateMarkerTemplates()
		{
			this.DoToAllMarkers((Marker m) => 
			{ 
				m.ContentTemplate = this.ShapeSeriesModel.ActualMarkerTemplate;
				// The layout is updated right away so each marker applies the new template at
				// once.
				m.UpdateLayout();
			});
		}
 		#endregion
	}
}
