using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Util;
using System.Windows.Markup;
using Synetors.Controls.Charts.Resources.Text;
using Synetors.Collections;
using Synetors.Windows.Reporting;
using Synetors.Windows.Licensing;
using System.Runtime.CompilerServices;
using CCF = Synetors.Shared.CoreUtilities.ComponentModel.CollectionForwarder;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A class for rendering a series made of <see cref="ShapeControl"/>s.
	/// </summary>
	public class ShapeControlSeriesView : ShapeSeriesViewBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of ShapeControlSeriesView
		/// </summary>
		/// <param name="model">The series this view renders.</param>
		public ShapeControlSeriesView(ShapeControlSeries model) : base(model)
		{
		}
		#endregion

		#region GetShapeGeometry
		/// <summary>
		/// Returns a Path with the shape for the single point.
		/// </summary>
		/// <param name="i">The point's index.</param>
		/// <param name="points">The input points to build the shape from.</param>
		/// <returns>The compled shape.</returns>
		protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
		{
			// The true flag is passed the same way as in ShapeSeriesView, so both views build
			// their geometry alike.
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
			// Base styling runs first, so explicit style values on the control win over the series
			// defaults below.
			base.ApplyStyling(shape, item);
			ShapeControl ctrl = shape as ShapeControl;
			if (ctrl == null)
				return;
			// The series brush is applied only where nothing set a background; ClearValues resets
			// it when the element returns to the pool.
			if (ctrl.Background == null)
				ctrl.Background = this.Model.ActualBrush;
			if (ctrl.BorderBrush == null)
				ctrl.BorderBrush = this.Model.ActualOutline;
		}
		#endregion

		#region ClearValues
		/// <summary>
		/// Will clear all the values of all the elements, so that when they get injected into the pool
		/// it will not have the old values from a different index anymore. 
		/// </summary>
		/// <param name="element">The Data object to clear</param>
		protected override void ClearValues(FrameworkElement element)
		{
			base.ClearValues(element);
			ShapeControl ctrl = element as ShapeControl;
			if (ctrl == null)
				return;
			// Values from the last item are cleared so a reused control does not show another
			// item's colours or border.
			ctrl.ClearValue(Control.BorderBrushProperty);
			ctrl.ClearValue(Control.BorderThicknessProperty);
			ctrl.ClearValue(Control.BackgroundProperty);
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
			ShapeControl ctrl = element as ShapeControl;
			if (ctrl == null)
				return;
			ctrl.Data = data;
		}
		#endregion

		#region CreateElementsPool
		/// <summary>
		/// Creates an instance of the appropriate Data object and returns it.
		/// </summary>
		/// <returns>A Data object for the series</returns>
		protected override Pool<FrameworkElement> CreateElementsPool()
		{
			// The pool creates, shows, hides and removes the controls; deactivated ones stay in
			// the canvas, only collapsed.
			return new Pool<FrameworkElement>() { Create = this.ShapeControlCreate, Activate = this.ShapeControlActivate, Disactivate = this.ShapeControlDeactivate, Destroy = ShapeControlDestroy };
		}
		#endregion

		#region ShapeCreate
		internal FrameworkElement ShapeControlCreate()
		{
			ShapeSeriesBase series = this.ShapeModel;
			// The DataContext holds the series so that template bindings can reach series
			// properties.
			ShapeControl ctrl = new ShapeControl()
			{
				DataContext = new DataContext { Series = series }
			};
			// add to the tree
			RootCanvas.Children.Add(ctrl);
			return ctrl;
		}
		#endregion

		#region ShapeActivate
		internal void ShapeControlActivate(FrameworkElement path)
		{
			path.Visibility = Visibility.Visible;
		}
		#endregion

		#region ShapeDeactivate
		internal void ShapeControlDeactivate(FrameworkElement path)
		{
			path.Visibility = Visibility.Collapsed;
		}
		#endregion

		#region ShapeDestroy
		internal void ShapeControlDestroy(FrameworkElement path)
		{
			(path.DataContext as DataContext).Item = null;
			// The item is cleared before removal so the pooled DataContext holds no reference to
			// the data item.
			base.RootCanvas.Children.Remove(path);
		}
		#endregion
		#region UpdateClipRect
		// the max amount a border could overhang the sizes of the markers
		internal override void UpdateClipRect()
		{
			// The clip is the viewport inflated by the styled border thickness, so outlines at the
			// edges are not cut off.
			Rect vp = this.Viewport;
			// height of scaled border should be border thickness
			ShapeControl ctrl = new ShapeControl()
			{
				Style = ShapeModel.ShapeStyle
			};
			ShapeModel.ClipRect = RectUtil.Inflate(vp, ctrl.BorderThickness);
		}
		#endregion
	}
}
