/*
 * Builds a snapshot of one axis as it is currently drawn: an AxisVisualData object holding the
 * viewport and label-panel rectangles, the axis line, tick, gridline and strip paths, the title,
 * each label, and the annotation backings and badges. ExportVisualData reads everything directly
 * from the live axis, its View and its LabelPanel. Sizes and positions come from ActualWidth,
 * ActualHeight and visual transforms, so they reflect the layout WPF last produced. The title goes
 * through ExportTitleVisualData, which uses ExportTitleBounds to map the title's corners into
 * label-panel coordinates. Title and label fonts both come from GetFontInfoForText.
 */
namespace Synetors.Controls.Charts
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Controls;
	using System.Windows;
	using System.Windows.Media;
	using System.Xml.Linq;


	internal class AxisVisualDataManager : IAxisVisualDataManager
	{


		private string SanitizeTypeName(string name)
		{
			return name;
		}

		/// <summary>
		/// Returns the axis-aligned box, in LabelPanel coordinates, that encloses the text block
		/// after the transform between the two elements is applied, so a rotated title still gets a
		/// box covering all of it. Take a 100 by 20 block rotated 90 degrees about its top-left
		/// corner: its corners map to X values -20 and 0 and Y values 0 and 100, giving a 20 by 100
		/// box at (-20, 0).
		/// </summary>
		private Rect ExportTitleBounds(Axis axis, TextBlock textBlock)
		{ 
			List<Point> corners = RectUtil.GetCorners(new Rect((Point)new Point(0, 0), (Size)new Size(textBlock.ActualWidth, textBlock.ActualHeight)));
			// The minimums start at MaxValue and the maximums at MinValue, so the first corner
			// replaces all four; a keeps the smallest Y and b the smallest X.
			double a = double.MaxValue;
			double b = double.MaxValue;
			double x2 = double.MinValue;
			double y2 = double.MinValue;
			foreach (Point point in corners)
			{
				Point point2 = textBlock.TransformToVisual(axis.LabelPanel).Transform(point);
				a = Math.Min(a, point2.Y);
				b = Math.Min(b, point2.X);
				x2 = Math.Max(x2, point2.X);
				y2 = Math.Max(y2, point2.Y);
			}
			return new Rect(b, a, x2 - b, y2 - a);
		}

		/// <summary>
		/// The appearance starts from AppearanceHelper.FromTextElement and then has its margin,
		/// font stretch, wrapping, visibility and alignment set here; the viewport is the labels
		/// panel viewport and the text area is the transformed title box.
		/// </summary>
		private VisualData.ChartTitleVisualData ExportTitleVisualData(Axis axis, SeriesViewer model, String axisType, TextBlock titlePresenter)
		{
			VisualData.ChartTitleVisualData visualData = new VisualData.ChartTitleVisualData();
			AxisView view = axis.View;
			Rect viewportRect = view.ExportLabelsPanelViewport();
			visualData.Viewport = RectData.FromRect(viewportRect);
			Rect titleBounds = this.ExportTitleBounds(axis, titlePresenter);
			visualData.TextPlotArea = RectData.FromRect(titleBounds);
			// A text block with no parent exports as hidden even if its Visibility is Visible.
			bool titleVisible = titlePresenter.Visibility == Visibility.Visible && titlePresenter.Parent != null;
			FontInfo elementFont = null;
			Thickness titlePresenterMargin = view.ExportTitleMargin(titlePresenter);
			FontInfo fontInfo = this.GetFontInfoForText(axis, titlePresenter, elementFont);
			LabelAppearanceData appearance = AppearanceHelper.FromTextElement(titlePresenter, fontInfo);
			appearance.MarginLeft = titlePresenterMargin.Left;
			appearance.MarginRight = titlePresenterMargin.Right;
			appearance.MarginTop = titlePresenterMargin.Top;
			appearance.MarginBottom = titlePresenterMargin.Bottom;
			appearance.FontStretch = titlePresenter.FontStretch.ToString();
			appearance.TextWrapping = titlePresenter.TextWrapping.ToString();
			appearance.Visibility = titleVisible;
			// Without TitleSettings, both alignments fall back to Center and the position falls
			// back to Auto.
			if (axis.TitleSettings != null)
			{
				appearance.HorizontalAlignment = axis.TitleSettings.HorizontalAlignment.ToString();
				appearance.VerticalAlignment = axis.TitleSettings.VerticalAlignment.ToString();
				appearance.TextPosition = axis.TitleSettings.Position.ToString();
			}
			else
			{
				appearance.HorizontalAlignment = HorizontalAlignment.Center.ToString();
				appearance.VerticalAlignment = VerticalAlignment.Center.ToString();
				appearance.TextPosition = AxisTitlePosition.Auto.ToString();
			}
			visualData.Appearance = appearance;
			return visualData;
		}

		public object ExportVisualData(Axis axis)
		{

		    VisualData.AxisVisualData visualData = new VisualData.AxisVisualData();
            visualData.Viewport = RectData.FromRect(axis.ViewportRect);
			visualData.LabelsViewport = RectData.FromRect(axis.View.ExportLabelsPanelViewport());
			visualData.Type = SanitizeTypeName(axis.GetType().Name);
			visualData.Name = axis.Name;

            PathVisualData axisLineVisualData = new PathVisualData("axisLine", axis.View.AxisLines);
            visualData.AxisLine = axisLineVisualData;

            visualData.TickMarks = new PathVisualData("tickMarks", axis.LabelPanel.View.Ticks);
			// If the ticks path is not currently a child of the label panel, the exported tick
			// geometry is emptied, so detached ticks export as no ticks.
			if (! axis.LabelPanel.Children.Contains(axis.LabelPanel.View.Ticks))
				((PathVisualData)visualData.TickMarks).Data.Clear();

			visualData.MinorLines = new PathVisualData("minorLines", axis.View.MinorLines);
			visualData.MajorLines = new PathVisualData("majorLines", axis.View.MajorLines);

			visualData.Strips = new PathVisualData("strips", axis.View.Strips);

			if (axis.Title != null)
			{
                VisualData.ChartTitleVisualData titleVisualData = this.ExportTitleVisualData(axis, axis.SeriesViewer, visualData.Type, axis.TitleTextBlock);
                visualData.Title = titleVisualData;
			}
			else
			{
				visualData.Title = null;
			}





			FontInfo elementFont = null;

			// The tick geometry is cast to a GeometryGroup, and each child is cast to
			// LineGeometry. With fewer than two children no length is computed, and
			// TickMarksLength keeps its default.
			var ticks = axis.LabelPanel.View.Ticks.Data;
			var children = ((GeometryGroup)ticks).Children;
			if (children.Count > 1)
			{
				for (int i = 1; i < children.Count; i++)
				{
					LineGeometry child = (LineGeometry)children[i];
					LineGeometry prevChild = (LineGeometry)children[i - 1];

					double dX = child.StartPoint.X - child.EndPoint.X;
					double dY = child.StartPoint.Y - child.EndPoint.Y;
					double prevX = prevChild.StartPoint.X - prevChild.EndPoint.X;
					double prevY = prevChild.StartPoint.Y - prevChild.EndPoint.Y;
					// Each tick is compared with the one before it by its start-minus-end vector,
					// so the ticks must share the exact same vector, not just the same length, or
					// the export throws.
					if (dX != prevX || dY != prevY)
					{
						throw new Exception("Not all tick marks have the same length!");
					}
					// Because all vectors match, the length is taken once, from the second tick. A
					// tick from (10, 0) to (10, 5) gives dX 0 and dY -5, so its length is 5.
					if (i == 1)
					{
						visualData.TickMarksLength = Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2));
					}
				}
			}

			// handling of axis labels
			var labelPositions = axis.LabelPanel.LabelPositions;
			var labels = axis.LabelPanel.View.GetLabels();

			if (labelPositions.Count > 0)
			{
				// One label entry is added per label position. LabelDataContext is read with the
				// same index, so it needs an entry for every position.
				for (int i = 0; i < labelPositions.Count; i++)
				{
					var position = axis.LabelPanel.LabelPositions[i];
					var value = axis.LabelPanel.LabelDataContext[i];
					var axisLabelDesc = new VisualData.AxisLabelVisualData()
					{
						LabelPosition = position.Value,
						LabelValue = value,
						PanelPosition = PointData.FromPoint(axis.View.ExportLabelsPanelPosition())
					};
					List<TextBlock> labelList = new List<TextBlock>();
					foreach (var l in labels)
					{
						labelList.Add((TextBlock)l);
					}

					// Every element from GetLabels is cast to TextBlock and matched to a position
					// by index. Positions beyond the number of TextBlocks keep only their
					// position, value and panel position, with no appearance, size or anchors.
					if (i < labelList.Count)
					{
						FontInfo labelFont = this.GetFontInfoForText(axis, labelList[i], elementFont);
						axisLabelDesc.Appearance = AppearanceHelper.FromTextElement(labelList[i], labelFont);
						axisLabelDesc.Position = PointData.FromPoint(axis.View.ExportLabelPositionRelativeToPanel(labelList[i]));
						axisLabelDesc.ChartPosition = PointData.FromPoint(axis.View.ExportLabelPositionRelativeToChart(labelList[i]));
						axisLabelDesc.Size = SizeData.FromSize(new Size(labelList[i].ActualWidth, labelList[i].ActualHeight));
						var anchorList = axis.View.ExportLabelAnchorPoints(labelList[i]);
						axisLabelDesc.Anchors = new PointData[anchorList.Length];
						if (anchorList.Length != 0)
						{
							for (int j = 0; j < anchorList.Length; j++)
							{
								axisLabelDesc.Anchors[j] = PointData.FromPoint(anchorList[j]);
							}
						}

					}
					visualData.Labels.Add(axisLabelDesc);
				}
			}


			// The list stays null when no backings are active, so the export holds null rather
			// than an empty list. Each backing's position is its top-left corner mapped into
			// label-panel coordinates.
			List<RectangleVisualData> axisAnnotationBackings = null;
			if (axis.AnnotationBackings.Active.Count > 0)
			{
				for (int i = 0; i < axis.AnnotationBackings.Active.Count; i++)
				{
					if (axisAnnotationBackings == null)
						axisAnnotationBackings = new List<RectangleVisualData>();

					var backingVisualData = new RectangleVisualData("annotationBacking_" + i, axis.AnnotationBackings[i]);
					Point absPosition = axis.AnnotationBackings[i].TransformToVisual(axis.LabelPanel).Transform(new Point(0, 0));
					backingVisualData.Appearance.CanvasLeft = absPosition.X;
					backingVisualData.Appearance.CanvasTop = absPosition.Y;
					backingVisualData.Width = axis.AnnotationBackings[i].ActualWidth;
					backingVisualData.Height = axis.AnnotationBackings[i].ActualHeight;
					axisAnnotationBackings.Add(backingVisualData);
				}
			}
			visualData.AnnotationBackings = axisAnnotationBackings;

			List<RectangleVisualData> axisAnnotationBadges = null;
			if (axis.AnnotationBadges.Active.Count > 0)
			{
				axisAnnotationBadges = new List<RectangleVisualData>();
				for (int i = 0; i < axis.AnnotationBadges.Active.Count; i++)
				{
					// Each badge is copied into a new Rectangle. The stroke width comes from the
					// left border thickness and both corner radii come from the top-left corner
					// radius, so uneven borders and corners are reduced to one value each.
					var nextRect = new System.Windows.Shapes.Rectangle();

					nextRect.Width = axis.AnnotationBadges[i].ActualWidth;
					nextRect.Height = axis.AnnotationBadges[i].ActualHeight;
					nextRect.Fill = axis.AnnotationBadges[i].Background;
					nextRect.Stroke = axis.AnnotationBadges[i].BorderBrush;
					nextRect.StrokeThickness = axis.AnnotationBadges[i].BorderThickness.Left;
					nextRect.RadiusX = axis.AnnotationBadges[i].CornerRadius.TopLeft;
					nextRect.RadiusY = axis.AnnotationBadges[i].CornerRadius.TopLeft;

					var badgeVisualData = new RectangleVisualData("annotationBadge_" + i, nextRect);
					Point absPosition = axis.AnnotationBadges[i].TransformToVisual(axis.LabelPanel).Transform(new Point(0, 0));
					badgeVisualData.Appearance.CanvasLeft = absPosition.X;
					badgeVisualData.Appearance.CanvasTop = absPosition.Y;

					axisAnnotationBadges.Add(badgeVisualData);
				}
			}
			visualData.AnnotationBadges = axisAnnotationBadges;


			return visualData;
		}

		/// <summary>
		/// Delegates to FontUtil.GetFontInfo with the text block and the given font; callers in
		/// this class pass null for the font.
		/// </summary>
		private FontInfo GetFontInfoForText(Axis axis, TextBlock text, FontInfo font)
		{
			return FontUtil.GetFontInfo(text, font); 
		}



	}
}
