using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Util;
using System.Windows.Data;
#if SILVERLIGHT
using Synetors.Controls.Charts;
using Synetors.Utilities;
#endif

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Implements the view of the contour line series.
	/// </summary>
	internal class ContourLineSeriesView : SeriesView
	{
		/// <summary>
		/// Gets the pool of contour line paths
		/// </summary>
		private Pool<Path> Paths { get; set; }

		/// <summary>
		/// Gets the instance casted to it's model. Convenient accessor.
		/// </summary>
		private ContourLineSeries ContourLineModel { get; set; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ContourLineSeriesView"/> class.
		/// </summary>
		/// <param name="model">The series attached to this view.</param>
		public ContourLineSeriesView(ContourLineSeries model)
			: base(model)
		{
			this.ContourLineModel = model;
			this.Paths = new Pool<Path>
			{
				Create = PathCreate,
				Destroy = PathDestroy,
				Activate = PathActivate,
				Disactivate = PathDeactivate
			};
		}

		private Path PathCreate()
		{
			Path result = new Path();
			result.DataContext = new DataContext() { Series = Model };
			result.SetBinding(Shape.StrokeProperty, new Binding("ActualOutline") { Source = Model });
			result.SetBinding(Shape.StrokeThicknessProperty, new Binding("Thickness") { Source = Model });
			result.SetBinding(Shape.StrokeDashArrayProperty, new Binding("DashArray") { Source = Model, Converter = new DoubleCollectionDuplicator() });
			result.SetBinding(Shape.StrokeDashCapProperty, new Binding("DashCap") { Source = Model });
			result.SetBinding(Shape.StrokeStartLineCapProperty, new Binding("StartCap") { Source = Model });
			result.SetBinding(Shape.StrokeEndLineCapProperty, new Binding("EndCap") { Source = Model });
			result.SetBinding(Shape.StrokeMiterLimitProperty, new Binding("MiterLimit") { Source = Model });
			result.SetBinding(Shape.StrokeLineJoinProperty, new Binding("LineJoin") { Source = Model });
			return result;
		}

		private void PathActivate(Path pth)
		{
			pth.Detach();
			this.RootCanvas.Children.Add(pth);
		}

		private void PathDeactivate(Path pth)
		{
			if (pth.Parent is Panel)
			{
				this.RootCanvas.Children.Remove(pth);
			}
		}

		private void PathDestroy(Path pth)
		{
			pth.ClearValue(Shape.StrokeProperty);
			pth.ClearValue(Shape.StrokeThicknessProperty);
			pth.ClearValue(Shape.StrokeDashArrayProperty);
			pth.ClearValue(Shape.StrokeDashCapProperty);
			pth.ClearValue(Shape.StrokeStartLineCapProperty);
			pth.ClearValue(Shape.StrokeEndLineCapProperty);
			pth.ClearValue(Shape.StrokeMiterLimitProperty);
			pth.ClearValue(Shape.StrokeLineJoinProperty);
		}

		internal void ApplyVisuals(List<List<List<Point>>> contours, double[] contourValues)
		{
			int count = 0;
			for (int i = 0; i < contourValues.Length; i++)
			{
				var value = contourValues[i];
				var pathList = contours[count];
				var geometry = new PathGeometry();
				foreach (var v in pathList)
				{
					if (v.Count == 0)
					{
						continue;
					}

					PointCollection points = v.ToPointCollection();
					var seg = new PathFigure { IsClosed = false, IsFilled = false, StartPoint = points[0] };
					seg.Segments.Add(new PolyLineSegment { Points = points });
					geometry.Figures.Add(seg);
				}

				{
					Paths[count].Data = geometry;
					if (Paths[count].DataContext != null)
					{
						((DataContext)Paths[count].DataContext).Item = value;
					}

					if (this.ContourLineModel.FillScale != null)
					{
						var brush = this.ContourLineModel.FillScale.GetBrushByValue(value, ContourLineModel.ValueColumn);
						if (brush == null)
						{
							brush = this.Model.ActualBrush;
						}
						Paths[count].Stroke = brush;
					}
					else
					{
						Paths[count].Stroke = this.Model.ActualBrush;
					}
					count++;
				}
			}

			Paths.Count = count;
		}

		internal void ClearContours(bool wipeClean)
		{
			Paths.Count = 0;
		}
	}
}
