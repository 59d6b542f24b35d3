/*
 * Draws a radial area series with four Path shapes placed on the series root canvas: a fill, a
 * half-opaque translucent fill, and lower and upper outlines. AttachUI detaches and re-adds the
 * paths and binds their fill and stroke properties to the RadialAreaSeries, so style changes flow
 * through without code. It also tags each path with its role for VisualInformationManager, then
 * asks the model to render unless this is a thumbnail view. ExportViewShapes passes the same four
 * paths to the series' visual data manager under names and tags that match those roles.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;





using System.Windows.Controls.Primitives;

using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Automation.Peers;





using System.Windows.Media.Effects;
using Synetors.Collections;
using System.ComponentModel.Design;
using System.Security;
using System.Xaml;

namespace Synetors.Controls.Charts
{
	internal class RadialAreaSeriesView : AnchoredRadialSeriesView
	{
		#region Members

		/// <summary>
		/// The constructor's model, kept with its RadialAreaSeries type so bindings can use it as
		/// their source.
		/// </summary>
		protected RadialAreaSeries RadialAreaModel { get; set; }

		/// <summary>
		/// Filled area at full opacity, exported as fillShape.
		/// </summary>
		internal System.Windows.Shapes.Path polygon0 = new System.Windows.Shapes.Path();

		/// <summary>
		/// Lower outline, exported as lowerShape.
		/// </summary>
		internal System.Windows.Shapes.Path polyline0 = new System.Windows.Shapes.Path();

		/// <summary>
		/// Translucent fill drawn at half opacity above polygon0.
		/// </summary>
		internal System.Windows.Shapes.Path polygon1 = new System.Windows.Shapes.Path();

		/// <summary>
		/// Upper outline; this is the path marked as main geometry.
		/// </summary>
		internal System.Windows.Shapes.Path polyline1 = new System.Windows.Shapes.Path();
		#endregion Members

		public RadialAreaSeriesView(RadialAreaSeries model)
			: base(model)
		{
			RadialAreaModel = model;
		}

		/// <summary>
		/// Each path is detached before it is added because a WPF element can have only one parent,
		/// which lets the view be attached to a new root canvas. The adding order sets stacking:
		/// both fills are added before the outlines, so the outlines draw on top.
		/// </summary>
		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			this.polygon0.Detach();
			this.polygon1.Detach();
			this.polyline0.Detach();
			this.polyline1.Detach();

			rootCanvas.Children.Add(polygon0);
			// Both fills bind Fill to ActualBrush, so they share one brush and differ only in
			// opacity.
			this.polygon0.SetBinding(System.Windows.Shapes.Shape.FillProperty, new System.Windows.Data.Binding("ActualBrush") { Source = RadialAreaModel });

			rootCanvas.Children.Add(polygon1);
			this.polygon1.SetBinding(System.Windows.Shapes.Shape.FillProperty, new System.Windows.Data.Binding("ActualBrush") { Source = RadialAreaModel });
			this.polygon1.Opacity = 0.5;
			//the follwing are used to determine the layering of the series and overlapping
			VisualInformationManager.SetIsTranslucentPortionVisual(polygon1, true);

			rootCanvas.Children.Add(polyline0);
			// Each outline binds its stroke color, thickness, dash, join, miter limit and caps to
			// the series. DashArray is passed through a converter rather than bound directly.
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeProperty, new System.Windows.Data.Binding("ActualOutline") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeThicknessProperty, new System.Windows.Data.Binding("ActualThickness") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeDashCapProperty, new System.Windows.Data.Binding("DashCap") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeDashArrayProperty, new System.Windows.Data.Binding("DashArray") { Source = RadialAreaModel, Converter = new Synetors.Controls.Charts.DoubleCollectionDuplicator() });
			VisualInformationManager.SetIsOutlineVisual(polyline0, true);
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeLineJoinProperty, new System.Windows.Data.Binding("LineJoin") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeMiterLimitProperty, new System.Windows.Data.Binding("MiterLimit") { Source = RadialAreaModel });

			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeStartLineCapProperty, new System.Windows.Data.Binding("StartCap") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeEndLineCapProperty, new System.Windows.Data.Binding("EndCap") { Source = RadialAreaModel });
			this.polyline0.SetBinding(System.Windows.Shapes.Shape.StrokeLineJoinProperty, new System.Windows.Data.Binding("LineJoin") { Source = RadialAreaModel });

			rootCanvas.Children.Add(polyline1);
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeProperty, new System.Windows.Data.Binding("ActualOutline") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeThicknessProperty, new System.Windows.Data.Binding("ActualThickness") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeDashCapProperty, new System.Windows.Data.Binding("DashCap") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeDashArrayProperty, new System.Windows.Data.Binding("DashArray") { Source = RadialAreaModel, Converter = new Synetors.Controls.Charts.DoubleCollectionDuplicator() });
			VisualInformationManager.SetIsOutlineVisual(polyline1, true);
			VisualInformationManager.SetIsMainGeometryVisual(polyline1, true);
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeLineJoinProperty, new System.Windows.Data.Binding("LineJoin") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeMiterLimitProperty, new System.Windows.Data.Binding("MiterLimit") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeStartLineCapProperty, new System.Windows.Data.Binding("StartCap") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeEndLineCapProperty, new System.Windows.Data.Binding("EndCap") { Source = RadialAreaModel });
			this.polyline1.SetBinding(System.Windows.Shapes.Shape.StrokeLineJoinProperty, new System.Windows.Data.Binding("LineJoin") { Source = RadialAreaModel });

			// A thumbnail view skips this immediate render call; for other views
			// RenderSeries(false) runs once the shapes are in place.
			if (!IsThumbnailView)
				RadialAreaModel.RenderSeries(false);
		}

		/// <summary>
		/// Base shapes export first. Each path then goes to the visual data manager with a name and
		/// role tags, and polyline1 carries both Upper and Main, matching its main-geometry flag.
		/// </summary>
		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);

			this.Model.SeriesVisualDataManager.ExportPathData(svd, polyline0, "lowerShape", new[] { "Lower" });
			this.Model.SeriesVisualDataManager.ExportPathData(svd, polyline1, "upperShape", new[] { "Upper", "Main" });
			this.Model.SeriesVisualDataManager.ExportPathData(svd, polygon1, "translucentShape", new[] { "Translucent" });
			this.Model.SeriesVisualDataManager.ExportPathData(svd, polygon0, "fillShape", new[] { "Fill" });
		}
	}
}
