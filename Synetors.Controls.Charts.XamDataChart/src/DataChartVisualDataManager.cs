/*
 * Builds a ChartVisualData snapshot of a whole XamDataChart. Each axis and series exports itself,
 * then this class adds the title and subtitle, the chart's size and area rectangles, and a
 * description of the tooltip content currently showing. ExportVisualData calls the private helpers
 * in a fixed order, and each helper writes its own fields into the same ChartVisualData. Tooltip
 * entries come from ExtractTooltipInfo, which converts a series' tooltip target position into
 * world coordinates and reads the series' data legend context at that point. The subtitle is
 * placed below the title using the title's exported viewport height.
 */
namespace Synetors.Controls.Charts
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
    using System.Xml.Linq;
    using System.Windows.Controls;
    using Synetors.Controls.Charts.VisualData;

	internal class DataChartVisualDataManager : IDataChartVisualDataManager
	{
		public object ExportVisualData(XamDataChart xamDataChart)
		{ 
			VisualData.ChartVisualData visualData = new VisualData.ChartVisualData();
			// Axes and series export through their own ExportVisualData. A result that is not the
			// expected visual data type becomes null through the as cast and is added as null.
			for (int i = 0; i < xamDataChart.FullAxes.Count; i++)
			{
				VisualData.AxisVisualData axis = xamDataChart.FullAxes[i].ExportVisualData() as VisualData.AxisVisualData;
				visualData.Axes.Add(axis);
			}
			for (int i = 0; i < xamDataChart.FullSeries.Count; i++)
			{
				VisualData.SeriesVisualData series = xamDataChart.FullSeries[i].ExportVisualData() as VisualData.SeriesVisualData;
				visualData.Series.Add(series);
			}
			visualData.Name = xamDataChart.Name;
			this.ExportChartTitleData(xamDataChart, visualData);


			this.ExportChartViewData(xamDataChart, visualData);

			ExportChartDefaultTooltipData(xamDataChart, visualData);
            
            visualData.DefaultTooltip = xamDataChart.ToolTipPopup;

			return visualData;
		}

        /// <summary>
        /// When the info box is visible, the series come from the view's combined tooltip list;
        /// otherwise each series and each of its layers is checked for a visible tooltip. In both
        /// paths OffsetX and OffsetY are overwritten for every added entry, so the last entry's
        /// target position wins. SeriesData is an empty list, not null, when nothing qualifies.
        /// </summary>
        private void ExportChartDefaultTooltipData(XamDataChart xamDataChart, ChartVisualData cvd)
        {
            var chartTooltipData = new VisualData.ChartDefaultTooltipData();
            if (xamDataChart.View.InfoBoxVisible)
            {
                chartTooltipData.SeriesData = new List<ChartDefaultTooltipSeriesData>();

                List<Series> combinedTooltipContent = xamDataChart.View.CombinedTooltipContent;
                if (combinedTooltipContent != null)
                {
                    foreach (var s in combinedTooltipContent)
                    {
                        chartTooltipData.OffsetX = ((ISeriesInteractionManager)s.SeriesInteractionManager).TooltipTargetPosition.X;
                        chartTooltipData.OffsetY = ((ISeriesInteractionManager)s.SeriesInteractionManager).TooltipTargetPosition.Y;
                        var tooltipInfo = this.ExtractTooltipInfo(xamDataChart, s, (ISeriesInteractionManager)s.SeriesInteractionManager);
                        chartTooltipData.SeriesData.Add(tooltipInfo);
                    }
                }
            }
            else
            {
                chartTooltipData.SeriesData = new List<ChartDefaultTooltipSeriesData>();

                // iterate through series
                var fullSeries = xamDataChart.FullSeries;
                foreach (var s in fullSeries)
                {
                    if (s.SeriesInteractionManager.IsTooltipVisible(s))
                    {
                        chartTooltipData.OffsetX = s.SeriesInteractionManager.TooltipTargetPosition.X;
                        chartTooltipData.OffsetY = s.SeriesInteractionManager.TooltipTargetPosition.Y;
                        var tooltipInfo = this.ExtractTooltipInfo(xamDataChart, s, s.SeriesInteractionManager);
                        chartTooltipData.SeriesData.Add(tooltipInfo);
                    }
                    // Layers are checked the same way as top-level series, and their entries
                    // follow the parent series' entry.
                    if (s.HasLayers)
                    {
                        s.ForLayers(ser => {
                            if (ser.SeriesInteractionManager.IsTooltipVisible(ser))
                            {
                                chartTooltipData.OffsetX = ser.SeriesInteractionManager.TooltipTargetPosition.X;
                                chartTooltipData.OffsetY = ser.SeriesInteractionManager.TooltipTargetPosition.Y;
                                var tooltipInfo = this.ExtractTooltipInfo(xamDataChart, ser, ser.SeriesInteractionManager);
                                chartTooltipData.SeriesData.Add(tooltipInfo);
                            }
                            return true;
                        });
                    }
                }
            }
            cvd.DefaultTooltipData = chartTooltipData;


        }

        /// <summary>
        /// Builds one tooltip entry. The tooltip target position is converted to world coordinates,
        /// and the data legend context, badge context and axis label are all read at that same
        /// world point.
        /// </summary>
        private Synetors.Controls.Charts.VisualData.ChartDefaultTooltipSeriesData ExtractTooltipInfo(XamDataChart xamDataChart, Synetors.Controls.Charts.Series series, Synetors.Controls.Charts.ISeriesInteractionManager manager)
        {
            Point position = manager.TooltipTargetPosition;
            Point worldCoordinates = series.ToWorldPosition(position);
            var dlsc = (DataLegendSeriesContext)series.GetDataLegendSeriesContextAt(worldCoordinates.X, worldCoordinates.Y);
            var badgeShape = series.GetActualLegendItemBadgeShape();
            var dataContext = series.GetDataLegendBadgeContextAtPosition(worldCoordinates.X, worldCoordinates.Y);

            // gather the desired info about this particular series on the chart
            VisualData.ChartDefaultTooltipSeriesData csData = new VisualData.ChartDefaultTooltipSeriesData();
            csData.SeriesValues = new List<double>();
            csData.ValueNames = new List<string>();
            // This generic label is replaced further down whenever the series has a Title.
            csData.SeriesTitle = "Series Title:";

            Synetors.Controls.Charts.DataContext dc = (Synetors.Controls.Charts.DataContext)dataContext;
            // Without a badge context no badge brushes are set. When one exists, each badge brush
            // falls back to the item brush or item outline if the actual badge value is null, and
            // the line brush reuses the badge fill.
            if (dc != null)
            {
                if (dc.ActualItemBadgeBrush != null)
                    csData.BadgeBrush = Synetors.AppearanceHelper.FromBrushExtended(dc.ActualItemBadgeBrush);
                else
                    csData.BadgeBrush = Synetors.AppearanceHelper.FromBrushExtended(dc.ItemBrush);

                if (dc.ActualItemBadgeOutline != null)
                    csData.BadgeOutline = Synetors.AppearanceHelper.FromBrushExtended(dc.ActualItemBadgeOutline);
                else
                    csData.BadgeOutline = Synetors.AppearanceHelper.FromBrushExtended(dc.ItemOutline);

                csData.BadgeLineBrush = csData.BadgeBrush; 



            }
            csData.SeriesTitleBrush = Synetors.AppearanceHelper.FromBrushExtended(series.SafeActualBrush);

            // Badge shapes map to four names. Circle and marker shapes give Circle, both line
            // shapes give Line, bar, column and each square variant give Square, and hidden gives
            // Hidden. Any other value leaves BadgeShape unset.
            switch (badgeShape)
            {
                case ActualLegendItemBadgeShape.CircleShape:
                    csData.BadgeShape = "Circle";
                    break;
                case ActualLegendItemBadgeShape.LineWithMarker:
                    csData.BadgeShape = "Line";
                    break;
                case ActualLegendItemBadgeShape.LineMarkerless:
                    csData.BadgeShape = "Line";
                    break;
                case ActualLegendItemBadgeShape.BarShape:
                    csData.BadgeShape = "Square";
                    break;
                case ActualLegendItemBadgeShape.ColumnShape:
                    csData.BadgeShape = "Square";
                    break;
                case ActualLegendItemBadgeShape.SquareShape:
                    csData.BadgeShape = "Square";
                    break;
                case ActualLegendItemBadgeShape.SquareFinancial:
                    csData.BadgeShape = "Square";
                    break;
                case ActualLegendItemBadgeShape.SquareIndicator:
                    csData.BadgeShape = "Square";
                    break;
                case ActualLegendItemBadgeShape.MarkerShape:
                    csData.BadgeShape = "Circle";
                    break;
                case ActualLegendItemBadgeShape.HiddenShape:
                    csData.BadgeShape = "Hidden";
                    break;
                default:
                    break;
            }

			object axisLabelValue = series.GetDataLegendAxisLabelFromCursorPosition(worldCoordinates.X, worldCoordinates.Y);
			if (axisLabelValue != null)
			{
				// Dates use the D format, which is the current culture's long date pattern; any
				// other value uses ToString.
				if (axisLabelValue is DateTime)
				{
					csData.AxisLabel = string.Format("{0:D}", axisLabelValue);
				}
				else
				{
					csData.AxisLabel = axisLabelValue.ToString();
				}
			}

			if (series.Title != null)
			{
				csData.SeriesTitle = series.Title.ToString();
				// A colon is appended only when missing, so Revenue becomes Revenue: and Revenue:
				// stays unchanged.
				if (!csData.SeriesTitle.EndsWith(":"))
				{
					csData.SeriesTitle += ":";
				}
			}

            // ValueNames and SeriesValues are filled together, so index i in one list matches
            // index i in the other.
            foreach (DataLegendSeriesValueInfo info in dlsc.InternalSeriesDetails)
            {
                csData.ValueNames.Add(info.MemberLabel);
                csData.SeriesValues.Add(info.Value);
            }

            // Static text is taken only when the series tooltip is a TextBlock; any other tooltip
            // content leaves it unset.
            if (series.ToolTip != null && series.ToolTip is System.Windows.Controls.TextBlock)
            {
                csData.StaticText = ((System.Windows.Controls.TextBlock)series.ToolTip).Text;
            }
            return csData;
        }




		/// <summary>
		/// The central area is reported at origin (0, 0) with only its size, while the content and
		/// plot areas keep the positions from the view and ViewportRect.
		/// </summary>
		private void ExportChartViewData(XamDataChart xamDataChart, VisualData.ChartVisualData visualData)
		{
			visualData.Width = xamDataChart.ActualWidth;
			visualData.Height = xamDataChart.ActualHeight;
			visualData.ContentArea = RectData.FromRect(xamDataChart.View.GetContentArea());
			visualData.CentralArea = new RectData(0, 0, xamDataChart.CentralArea.ActualWidth, xamDataChart.CentralArea.ActualHeight);
			visualData.PlotArea = RectData.FromRect(xamDataChart.ViewportRect);
		}

		/// <summary>
		/// Uses the same corner mapping as the axis exporter, but into the chart's coordinates: the
		/// four corners are transformed, and the smallest and largest X and Y values form the
		/// returned box.
		/// </summary>
		public Rect ExportTitleBounds(TextBlock textBlock, SeriesViewer model)
		{
			  List<Point> corners = RectUtil.GetCorners(new Rect((Point)new Point(0, 0), (Size)new Size(textBlock.ActualWidth, textBlock.ActualHeight)));
			  double a = double.MaxValue;
			  double b = double.MaxValue;
			  double x2 = double.MinValue;
			  double y2 = double.MinValue;

			  foreach (Point point in corners)
			  {
					Point point2 = textBlock.TransformToVisual(model).Transform(point);
					a = Math.Min(a, point2.Y);
					b = Math.Min(b, point2.X);
					x2 = Math.Max(x2, point2.X);
					y2 = Math.Max(y2, point2.Y);
			  }
			  return new Rect(b, a, x2 - b, y2 - a);
		}

		private void ExportChartTitleData(XamDataChart xamDataChart, ChartVisualData visualData)
		{
			// Stays 0 when there is no title, so the subtitle then keeps its own top.
			double chartTitleHeight = 0;

			if (xamDataChart.Title != null)
			{
				// export the title, store off the y position of the title for moving the subtitle
				VisualData.ChartTitleVisualData titleVisualData = ExportTitleVisualData(xamDataChart, xamDataChart.TitlePresenter);
				chartTitleHeight = titleVisualData.Viewport.Height;
				visualData.Title = titleVisualData;
			}

			if (xamDataChart.Subtitle != null)
			{
				VisualData.ChartTitleVisualData subtitleVisualData = ExportTitleVisualData(xamDataChart, xamDataChart.SubtitlePresenter);
				RectData viewport = subtitleVisualData.Viewport;
				double x = viewport.Left;
				// Both title viewports start at the content area's top, so the subtitle moves down
				// by the title's viewport height. That height is the presenter height plus its
				// vertical margins: a 30-pixel title with 5 above and 5 below shifts the subtitle
				// by 40.
				double y = viewport.Top + chartTitleHeight;
				subtitleVisualData.Viewport = new Synetors.RectData(x, y, viewport.Width, viewport.Height);
				visualData.Subtitle = subtitleVisualData;
			}
		}

		// handles export for both subtitles and chart titles
		internal ChartTitleVisualData ExportTitleVisualData(SeriesViewer model, ContentControl titlePresenter)
		{
			// The viewport starts at the content area's top-left corner and spans its width. Its
			// height is the presenter's rendered height plus its top and bottom margins.
			bool titlePresenterVisible = titlePresenter.Visibility == Visibility.Visible && titlePresenter.Parent != null;
			double titlePresenterMarginHeight = titlePresenter.Margin.Bottom + titlePresenter.Margin.Top;
			var visualData = new ChartTitleVisualData();
			Rect contentArea = model.View.GetContentArea();
			visualData.Viewport = new RectData(contentArea.Left, contentArea.Top, contentArea.Width, titlePresenter.ActualHeight + titlePresenterMarginHeight);

			// Only string content is exported. For any other content the appearance stays this
			// fresh LabelAppearanceData with no text, and no TextPlotArea is set.
			LabelAppearanceData appearance = new LabelAppearanceData();
			// ASSUMING STRING FOR NOW.  MIGHT NOT BE TRUE


			if (titlePresenter.Content is string)
			{
				appearance = VisualDataExporter.ExportLabelAppearance(titlePresenter);
				appearance.Text = titlePresenter.Content as string;
				appearance.Visibility = titlePresenterVisible;							
				// write the text bounds to the viewport
				List<TextBlock> textBlocks = titlePresenter.VisualDescendantsOfType<TextBlock>().ToList();


				// The first TextBlock found under the presenter supplies the text bounds; if none
				// is found, TextPlotArea stays unset.
				if (textBlocks.Count > 0)
				{
					// the title text block
					TextBlock titleTextBlock = textBlocks[0];
					visualData.TextPlotArea = RectData.FromRect(ExportTitleBounds(titleTextBlock, model));
				}
			}

			visualData.Appearance = appearance;


			return visualData;
		}
	}
}
