/*
 * Keeps four paths for an area series (two fills and two outlines), places them on the series
 * canvas and lets the series' line rasterizer build their geometry. AttachUI adds the paths to the
 * canvas and then, unless this is a thumbnail view, asks the model to render. RasterizeArea hands
 * all four paths to the rasterizer in a single call, and ClearAreaLines empties them.
 * ExportViewShapes writes each path out under a role name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	internal class AreaSeriesView : AnchoredCategorySeriesView
	{
		#region Members

		System.Windows.Shapes.Path polygon0 = new System.Windows.Shapes.Path();
		System.Windows.Shapes.Path polyline0 = new System.Windows.Shapes.Path();

		/// <summary>
		/// polygon1 is drawn at opacity 0.5 and flagged as the translucent portion. polygon0 is the
		/// plain fill.
		/// </summary>
		System.Windows.Shapes.Path polygon1 = new System.Windows.Shapes.Path();
		System.Windows.Shapes.Path polyline1 = new System.Windows.Shapes.Path();
		#endregion

		public AreaSeriesView(AreaSeries model)
            : base(model)
        {
			this.AreaModel = model;
			
		}

		protected AreaSeries AreaModel { get; set; }

		#region Properties

		public System.Windows.Shapes.Path Line0
		{
			get
			{
				return this.polyline0;
			}
		}
		public System.Windows.Shapes.Path Line1
		{
			get
			{
				return this.polyline1;
			}
		}
		public System.Windows.Shapes.Path Polygon0
		{
			get
			{
				return this.polygon0;
			}
		}
		public System.Windows.Shapes.Path Polygon1
		{
			get
			{
				return this.polygon1;
			}
		}
		#endregion
		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			

			// Each path goes through Detach before Add because a WPF element can have only one
			// parent, and Add throws if the element still has one. The paths are added in this
			// order: fill, translucent fill, lower outline, upper outline.
			Synetors.Extensions.Detach(this.polygon0);
			rootCanvas.Children.Add(this.polygon0);

			Synetors.Extensions.Detach(this.polygon1);
			rootCanvas.Children.Add(this.polygon1);
			this.polygon1.Opacity = 0.5;
			VisualInformationManager.SetIsTranslucentPortionVisual(this.polygon1, true);

			Synetors.Extensions.Detach(this.polyline0);
			rootCanvas.Children.Add(this.polyline0);
			VisualInformationManager.SetIsOutlineVisual(this.polyline0, true);

			Synetors.Extensions.Detach(this.polyline1);
			rootCanvas.Children.Add(this.polyline1);
			VisualInformationManager.SetIsOutlineVisual(this.polyline1, true);

			// Rendering is requested only after all four paths are on the canvas, so the
			// rasterizer has targets to draw into. Thumbnail views skip this step.
			if (!this.IsThumbnailView)
			{
				this.Model.RenderSeries(false);
			}
		}

		/// <summary>
		/// The paths stay on the canvas with no geometry, so nothing shows until the next
		/// RasterizeArea call.
		/// </summary>
		internal void ClearAreaLines()
		{
			polygon0.Data = null;
			polygon1.Data = null;
			polyline0.Data = null;			
			polyline1.Data = null;
		}

		internal void RasterizeArea(
			int count, 
			List<double[]> buckets, 
			bool useX0AsX1,
			int bucketSize, 
			double resolution,
			Action<PointCollection, PointCollection, PointCollection, PointCollection, bool> terminatePolygon,
			UnknownValuePlotting unknownValuePlotting,
			Synetors.Clipper clipper)
		{
			// The sorting flag is set again on every call, so it always matches the x axis the
			// model has at that moment.
			this.AreaModel.LineRasterizer.IsSortingAxis = this.CategoryModel.GetXAxis() is ISortingAxis;

			// The four paths are passed in the order fill, lower line, translucent fill, upper
			// line. All other arguments, including the terminatePolygon callback and the clipper,
			// are forwarded unchanged.
			this.AreaModel.LineRasterizer.RasterizePolygonPaths(this.polygon0, this.polyline0, this.polygon1, this.polyline1, count, buckets, useX0AsX1, bucketSize, resolution, terminatePolygon, unknownValuePlotting, clipper);
		}

		#region IExportableModelView Members

		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);
			// polyline0 is exported as the lower shape and polyline1 as the upper shape, which
			// also carries the "Main" role.
			this.Model.SeriesVisualDataManager.ExportPathData(svd, this.polyline0, "lowerShape", "Lower");
			this.Model.SeriesVisualDataManager.ExportPathData(svd, this.polyline1, "upperShape", "Upper", "Main");
			this.Model.SeriesVisualDataManager.ExportPathData(svd, this.polygon1, "translucentShape", "Translucent");
			this.Model.SeriesVisualDataManager.ExportPathData(svd, this.polygon0, "fillShape", "Fill");
		}

		#endregion
	}
}
