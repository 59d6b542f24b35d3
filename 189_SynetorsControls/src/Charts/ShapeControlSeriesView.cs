using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a view for a <see cref="ShapeControlSeries"/>.
	/// </summary>
	public class ShapeControlSeriesView : ShapeSeriesViewBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeControlSeriesView"/> class.
		/// </summary>
		/// <param name="model">The model that this view represents.</param>
		public ShapeControlSeriesView(ShapeControlSeries model)
			: base(model)
		{
		}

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
		/// Called when the <see cref="SeriesView.OnTemplateProvided"/> is applied.
		/// </summary>
		protected override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			// clear any existing paths created on the shape canvas. they are all going to be re-created after the 
			// re-render call below due to the template having been changed.
			foreach (ShapeControl element in Elements.Active)
			{
				// Clearing Data makes each control take a fresh geometry when the render below
				// runs against the new template.
				element.Data = null;
			}
			Model.RenderSeries(false);
		}

		/// <summary>
		/// Applies the styling to a shape.
		/// </summary>
		/// <param name="shape">The shape for which to apply the styling.</param>
		/// <param name="item">The item for the shape.</param>
		protected override void ApplyStyling(System.Windows.FrameworkElement shape, object item)
		{
			base.ApplyStyling(shape, item);
			var shapeControl = shape as ShapeControl;
			if (shapeControl == null)
				return;
			// Series brushes fill in only where the applied style left Background or BorderBrush
			// unset.
			if (shapeControl.Background == null)
				shapeControl.Background = Model.ActualBrush;
			if (shapeControl.BorderBrush == null)
				shapeControl.BorderBrush = Model.ActualOutline;
		}

		/// <summary>
		/// Clears the style set on a shape on the view.
		/// </summary>
		/// <param name="element">The shape to clear the styling for.</param>
		protected override void ClearValues(FrameworkElement element)
		{
			base.ClearValues(element);
			var shapeControl = element as ShapeControl;
			if (shapeControl == null)
				return;
			// Reset to defaults so the null checks in ApplyStyling see values left over from an
			// earlier item as unset.
			shapeControl.ClearValue(Control.BorderBrushProperty);
			shapeControl.ClearValue(Control.BorderThicknessProperty);
			shapeControl.ClearValue(Control.BackgroundProperty);
		}

		/// <summary>
		/// Binds the geometry to the shape element.
		/// </summary>
		/// <param name="element">The element to which to bind the geometry.</param>
		/// <param name="data">The data for the element.</param>
		protected override void ApplyData(System.Windows.FrameworkElement element, PathGeometry data)
		{
			var shapeControl = element as ShapeControl;
			if (shapeControl == null)
				return;
			shapeControl.Data = data;
		}

		/// <summary>
		/// Creates the pool of elements used to display the parts of the shape.
		/// </summary>
		/// <returns>The pool that contains FrameworkElement elements.</returns>
		protected override Pool<FrameworkElement> CreateElementsPool()
		{
			return new Pool<FrameworkElement>
			{
				Create = ShapeControlCreate,
				Activate = ShapeControlActivate,
				Disactivate = ShapeControlDeactivate,
				Destroy = ShapeControlDestroy
			};
		}

		internal FrameworkElement ShapeControlCreate()
		{
			var thisSeries = ShapeModel;
			var shapeControl = new ShapeControl
			{
				DataContext = new DataContext() { Series = thisSeries },
			};
			// Shape controls go straight onto the root canvas rather than onto the separate shape
			// canvas used for paths.
			RootCanvas.Children.Add(shapeControl);
			return shapeControl;
		}

		internal void ShapeControlActivate(FrameworkElement path)
		{
			path.Visibility = Visibility.Visible;
		}

		internal void ShapeControlDeactivate(FrameworkElement path)
		{
			path.Visibility = Visibility.Collapsed;
		}

		internal void ShapeControlDestroy(FrameworkElement path)
		{
			(path.DataContext as DataContext).Item = null;
			RootCanvas.Children.Remove(path);
		}

		/// <summary>
		/// Updates the clip rect.
		/// </summary>
		internal override void UpdateClipRect()
		{
			Rect viewport = Viewport;
			// A throwaway control is styled only to read its BorderThickness, which widens the
			// clip so borders on the viewport edge stay visible.
			var shapeControl = new ShapeControl() { Style = ShapeStyle };
			ShapeModel.ClipRect = RectUtil.Inflate(viewport, shapeControl.BorderThickness);
		}
	}
}
