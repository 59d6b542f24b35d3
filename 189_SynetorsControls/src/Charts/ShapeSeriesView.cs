using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System;
using Synetors;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a <see cref="SeriesView"/> for shape series.
	/// </summary>
	public class ShapeSeriesView : ShapeSeriesViewBase
	{
		private Point[] Locations;
		private int[] Indexes;
		NumericMarkerManager markerManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeSeriesView"/> class.
		/// </summary>
		/// <param name="model">The model that this view represents.</param>
		public ShapeSeriesView(ShapeSeries model)
			: base(model)
		{
			this.ShapeSeriesModel = model;
			Markers = new HashPool<object, Marker>();
			InitMarkers(Markers);

			// The marker manager gets delegates rather than data, so locations, indexes and the
			// collision setting are read fresh each time it runs.
			markerManager = new NumericMarkerManager(
				(o) => { return Markers[o]; },
				(i) => { return ShapeSeriesModel.AxisInfoCache.FastItemsSource[i]; },
				(list) => RemoveUnusedMarkers(list),
				() => GetMarkerLocations(),
				() => GetActiveIndexes(),
				() => { return ShapeSeriesModel.MarkerCollisionAvoidance; });
		}
		internal NumericMarkerManager MarkerManager
		{
			get
			{
				return markerManager;
			}
		}
		/// <summary>
		/// Removes all unused markers for the series from the specified list.
		/// </summary>
		/// <param name="list">The markers to clean up from.</param>
		protected virtual void RemoveUnusedMarkers(IDictionary<object, OwnedPoint> list)
		{
			ShapeSeriesModel.RemoveUnusedMarkers(list, Markers);
		}

		/// <summary>
		/// Gets the locations for the markers.
		/// </summary>
		/// <returns>The locations of all the markers.</returns>
		protected virtual Point[] GetMarkerLocations()
		{
			// The previous array is passed back in so the model can reuse it instead of allocating
			// a new one.
			Locations = ShapeSeriesModel.GetMarkerLocations(this, this.Markers, Locations, WindowRect, Viewport);
			return Locations;
		}

		/// <summary>
		/// Gets the indexes of the markers.
		/// </summary>
		/// <returns>The indexes of the markers.</returns>
		protected virtual int[] GetActiveIndexes()
		{
			Indexes = ShapeSeriesModel.GetActiveIndexes(Markers, Indexes);
			return Indexes;
		}

		private ShapeSeries ShapeSeriesModel { get; set; }
		#region Implementation Specifics

		/// <summary>
		/// Calculates the geometry to draw for a particular shape.
		/// </summary>
		/// <param name="i">The index of the shape.</param>
		/// <param name="points">The points on which the geometry for the shape should calculated.</param>
		/// <returns>A PathGeometry that represents the shape.</returns>
		protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
		{
			return GetShapeGeometry(i, points, fill: true);
		}

		/// <summary>
		/// Applies the styling to a shape.
		/// </summary>
		/// <param name="shape">The shape for which to apply the styling.</param>
		/// <param name="item">The item for the shape.</param>
		protected override void ApplyStyling(System.Windows.FrameworkElement shape, object item)
		{
			base.ApplyStyling(shape, item);
			Path path = shape as Path;
			ApplyStyling(this, path, item);
		}

		/// <summary>
		/// Binds the geometry to the shape element.
		/// </summary>
		/// <param name="element">The element to which to bind the geometry.</param>
		/// <param name="data">The data for the element.</param>
		protected override void ApplyData(System.Windows.FrameworkElement element, PathGeometry data)
		{
			var path = element as Path;
			if (path == null)
				return;
			path.Data = data;
		}

		#endregion

		#region Marker Area

		internal HashPool<object, Marker> Markers { get; set; }

		internal void DoToAllMarkers(Action<Marker> action)
		{
			Markers.DoToAll(action);
		}
		internal void InitMarkers(HashPool<object, Marker> Markers)
		{
			Markers.Create = MarkerCreate;
			Markers.Destroy = MarkerDestroy;
			Markers.Activate = MarkerActivate;
			Markers.Disactivate = MarkerDisactivate;
		}
		/// <summary>
		/// Creates a marker source.
		/// </summary>
		/// <returns>The newly created marker.</returns>
		protected internal Marker MarkerCreate()
		{
			Marker marker = new Marker();
			// In lightweight mode markers carry no DataContext, which is why MarkerDisactivate
			// checks Content for null.
			if (!_lightweightMode)
			{
				marker.Content = new DataContext() { Series = this.Model, };
			}
			marker.SetBinding(Marker.ContentTemplateProperty, new Binding("ActualMarkerTemplate") { Source = this.Model, });
			return marker;
		}

		/// <summary>
		/// Destroys a marker source.
		/// </summary>
		/// <param name="marker">The source to destroy.</param>
		protected internal void MarkerDestroy(Marker marker)
		{
			marker.Content = null;
			marker.ClearValue(Marker.ContentTemplateProperty);
			// Removed from the canvas only while parented, so destroying an already detached
			// marker does nothing.
			if (marker.Parent is Panel)
			{
				this.MarkerCanvas.Children.Remove(marker);
			}
		}

		/// <summary>
		/// Activates a marker source.
		/// </summary>
		/// <param name="marker">The source to activate.</param>
		protected internal void MarkerActivate(Marker marker)
		{
			marker.Visibility = System.Windows.Visibility.Visible;
			// Adds the marker to the canvas on first activation only; deactivated markers are
			// merely collapsed and remain children.
			if (marker.Parent == null)
			{
				this.MarkerCanvas.Children.Add(marker);
			}
		}

		/// <summary>
		/// Disactivates a marker source.
		/// </summary>
		/// <param name="marker">The source to disactivate.</param>
		protected internal void MarkerDisactivate(Marker marker)
		{
			if (marker.Content != null)
				(marker.Content as DataContext).Item = null;
			marker.Visibility = System.Windows.Visibility.Collapsed;
		}
		#endregion


		private bool _lightweightMode;
		internal void SetUseLightweightMode(bool useLightweight)
		{
			this._lightweightMode = useLightweight;
		}

		/// <summary>
		/// Clears the style set on a shape on the view.
		/// </summary>
		/// <param name="element">The shape to clear the styling for.</param>
		protected override void ClearValues(System.Windows.FrameworkElement element)
		{
			base.ClearValues(element);
			// Fill and Stroke are reset so the null checks in the static ApplyStyling fall back to
			// the series brushes.
			element.ClearValue(System.Windows.Shapes.Shape.FillProperty);
			element.ClearValue(System.Windows.Shapes.Shape.StrokeProperty);
		}

		internal void BindMarkerTemplateToActual()
		{
			// The old value or binding is cleared before rebinding the actual value to the
			// user-set property.
			Model.ClearValue(ShapeSeries.ActualMarkerTemplateProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerTemplateProperty, new Binding("MarkerTemplate") { Source = this.Model });
		}
		internal void BindMarkerBrushToActual()
		{
			Model.ClearValue(ShapeSeries.ActualMarkerBrushProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerBrushProperty, new Binding("MarkerBrush") { Source = this.Model });
		}
		internal void BindMarkerOutlineToActual()
		{
			Model.ClearValue(ShapeSeries.ActualMarkerOutlineProperty);
			Model.SetBinding(ShapeSeries.ActualMarkerOutlineProperty, new Binding("MarkerOutline") { Source = this.Model });
		}

		/// <summary>
		/// Clears the rendering of a series.
		/// </summary>
		protected internal override void ClearRendering()
		{
			base.ClearRendering();
			Markers.Clear();
		}

		internal void BindActualToMarkerTemplate(string p)
		{
			Model.SetBinding(ShapeSeries.ActualMarkerTemplateProperty, new Binding(p) { Source = Model.SeriesViewer, });
		}

		internal void DoUpdateMarkerTemplates()
		{
			DoToAllMarkers(m =>
			{
				m.ContentTemplate = ShapeSeriesModel.ActualMarkerTemplate;
				// Forces an immediate layout pass so the new template shows without waiting for
				// the next one.
				m.UpdateLayout();
			});
		}
	}
}
