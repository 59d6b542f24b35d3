/*
 * Works out where a chart's data tooltips go for the current pointer position, inside one part of
 * the DataToolTipLayer class. PrepareFrame clears the frame's tooltip lists and then takes one of
 * two paths. In Individual grouping mode it prepares one tooltip per valid series, layer and
 * stacked fragment, then runs anti-collision over all of them. In the other modes it picks a
 * target axis, gathers that axis's series, and condenses them into one DataToolTipSeriesInfo
 * holding a midpoint position and one data context per series. The remaining helpers compute a
 * tooltip's x and y for each grouped position mode, and retry a mode's fallback chain when the
 * first result fails the bounds checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
    public partial class DataToolTipLayer : AnnotationLayer
    {
        /// <summary>
        /// Re-renders the tooltip series when an axis this layer depends on renders, but only while
        /// ContentInfo is not dirty; when it is dirty the call does nothing.
        /// </summary>
        protected override void OnDependentAxisRender(Axis axis, bool animate)
        {
			if (this.ContentInfo.IsDirty == false)
			{
				this.RenderSeries(animate);
			}
        }
        /// <summary>
        /// Same rule as OnDependentAxisRender, triggered by a dependent series render instead of an
        /// axis render.
        /// </summary>
        protected override void OnDependentSeriesRender(Series series, bool animate)
        {
			if (this.ContentInfo.IsDirty == false)
			{
				this.RenderSeries(animate);
			}
        }

        /// <summary>
        /// Fills the frame for CurrentPosition. Base preparation runs first, then the grouping mode
        /// is resolved into _actualGroupingMode before the branch below reads ActualGroupingMode.
        /// </summary>
        protected override void PrepareFrame(Frame frame, SeriesView view)
        {
            base.PrepareFrame(frame, view);
            _actualGroupingMode = this.ResolveGroupingMode();

            // The frame must be a DataToolTipLayerFrame, or this cast throws InvalidCastException.
            DataToolTipLayerFrame frame2 = (DataToolTipLayerFrame)frame;
            var pool = this.DataTooltipView.ContainerPool;
            bool useInterpolation = this.UseInterpolation;
            // Always false here; it is passed unchanged to every PrepareIndividualSeries call.
            bool skipUnknowns = false;

            // All eight per-frame lists are emptied so entries from the previous frame never mix
            // with the ones added below. They are also left empty on the early return for a hidden
            // position.
            frame2.TooltipYCoords.Clear();
            frame2.TooltipContainers.Clear();
            frame2.TooltipXCoords.Clear();
            frame2.ActualTooltipYCoords.Clear();
            frame2.ActualTooltipXCoords.Clear();
            frame2.TooltipWidths.Clear();
            frame2.TooltipHeights.Clear();
            frame2.LeaderBrushes.Clear();

            // Both coordinates NaN is the "no position" state that HideToolTips sets, so no
            // containers are kept. If only one coordinate is NaN, preparation still goes ahead.
            if (Double.IsNaN(this.CurrentPosition.X) && Double.IsNaN(this.CurrentPosition.Y))
            {
                pool.Count = 0;
                return;
            }

            // Visit order is each top-level series, then its stacked fragments (each followed by
            // its layers), then its own layers. Only series that pass IsSeriesValid take an index.
            // Example: a valid stacked series with two valid fragments and no layers gets indexes
            // 0, 1 and 2, so pool.Count ends at 3.
            if (this.ActualGroupingMode == DataToolTipLayerGroupingMode.Individual)
            {
                int i = 0;
                foreach (Series series in this.SeriesViewer.FullSeries)
                {
                    if (this.IsSeriesValid(series))
                    {
                        this.PrepareIndividualSeries(series, frame2, useInterpolation, skipUnknowns, i);
                        i++;
                    }
                    if (series.IsStacked)
                    {
                        // The lambdas capture the local i itself rather than a copy, so increments
                        // made inside the callbacks carry on to later series and to pool.Count.
                        series.ForSubVisualSeries(s =>
                        {
                            if (this.IsSeriesValid(s))
                            {
                                this.PrepareIndividualSeries(s, frame2, useInterpolation, skipUnknowns, i);
                                i++;
                            }
                            if (s.HasLayers)
                            {
                                s.ForLayers(s2 =>
                                {
                                    if (this.IsSeriesValid(s2))
                                    {
                                        this.PrepareIndividualSeries(s2, frame2, useInterpolation, skipUnknowns, i);
                                        i++;
                                    }
                                    return true;
                                });
                            }
                            return true;
                        });
                    }
                    if (series.HasLayers)
                    {
                        series.ForLayers(s =>
                        {
                            if (this.IsSeriesValid(s))
                            {
                                this.PrepareIndividualSeries(s, frame2, useInterpolation, skipUnknowns, i);
                                i++;
                            }
                            return true;
                        });
                    }
                }
                // apply layout
                this.AntiCollide(frame2);
                // Runs after AntiCollide, once every tooltip has been prepared; it sizes the
                // container pool to exactly the number of prepared tooltips.
                pool.Count = i;
            }
            else
            {
                // Grouped path: the axis comes from GetAutoTargetAxis and may be null. In that
                // case GetActiveSeries returns an empty list and GetSeriesInfo receives no series.
                Axis targetAxis = this.GetAutoTargetAxis();
                var toPrepareSeries = this.GetActiveSeries(targetAxis);
                var seriesInfo = this.GetSeriesInfo(targetAxis, toPrepareSeries, useInterpolation);
                this.PrepareGroupedSeries(seriesInfo, frame2, useInterpolation);
            }
        }

        /// <summary>
        /// Copies the axis's Series collection into a new list, so the result does not change if
        /// the axis's collection changes later. A null axis gives an empty list.
        /// </summary>
        private List<Series> GetActiveSeries(Axis targetAxis)
        {
            List<Series> activeSeries = new List<Series>();

            if (targetAxis == null)
                return activeSeries;

            foreach (Series series in targetAxis.Series)
            {
                activeSeries.Add(series);
            }

            return activeSeries;
        }

        /// <summary>
        /// Picks the axis in a fixed priority order. First an explicit TargetAxis, returned without
        /// a validity check and even when SeriesViewer is null. Next, the category axis of the
        /// first category series whose axis is valid. Next, the first axis of the first
        /// non-category series whose axis is valid. Otherwise null.
        /// </summary>
        private Axis GetAutoTargetAxis()
        {
            // if the user explicitly specified an axis, use it and call it a day
            if (this.TargetAxis != null)
            {
                return this.TargetAxis;
            }

            if (this.SeriesViewer == null)
                return null;

            // figure out if we have a category series
            foreach (Series series in this.SeriesViewer.FullSeries)
            {
                if (series.IsCategory)
                {
                    // try and use the category axis
                    CategoryAxisBase catAxis = series.GetCategoryAxisIfPresent();
                    if (catAxis != null && catAxis.IsValid())
                    {
                        return catAxis;
                    }
                }
            }

            // look for a valid axis on a series
            foreach (Series series in this.SeriesViewer.FullSeries)
            {
                if (series.IsCategory == false)
                {
                    // use the first axis present on the series
                    Axis[] axes = series.GetAxes();
                    // A null or empty axes array is treated as "no axis", and the loop moves on to
                    // the next series.
                    Axis axis = axes != null && axes.Length != 0 ? axes[0] : null;

                    if (axis != null && axis.IsValid())
                    {
                        return axis;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the grouped tooltip data from the series list. Per series it collects the pixel
        /// value coordinates (Y for bar layouts, X otherwise) to find min and max, records a start
        /// position, and adds one data context. The result is placed at the midpoint of min and
        /// max.
        /// </summary>
        private DataToolTipSeriesInfo GetSeriesInfo(Axis targetAxis, IList<Series> series, bool useInterpolation)
        {
            // Starting at Double.MaxValue and Double.MinValue lets the first non-NaN value set
            // both bounds. If no value is ever collected, the two sum to exactly 0, so the
            // midpoint later becomes 0.
            double min = Double.MaxValue;
            double max = Double.MinValue;

            List<DataContext> dataContexts = new List<DataContext>();
            List<object> items = new List<object>();

            bool isBarSeries = false;
            bool isFirstSeries = true;
            // Stays NaN until a series yields a position. Each later series that yields one
            // overwrites it, so the last such series wins.
            Point seriesStartPosition = new Point(Double.NaN, Double.NaN);

            for (int i = 0; i < series.Count; i++)
            {
                Series s = series[i];

                double w = s.SeriesViewer.ActualHeight, h = s.SeriesViewer.ActualWidth;

                // Category series are first flattened into allCatSeries. A stacked series
                // contributes each fragment followed by that fragment's layers, but not itself. A
                // layered series contributes itself and then its layers. Any other series
                // contributes itself alone.
                if (s.IsCategory)
                {
                    Series item = s;
                    // calculate the current value for each subseries
                    var allCatSeries = new List<Series>();

                    if (item.IsStacked)
                    {
                        item.ForSubVisualSeries(sseries =>
                        {
                            allCatSeries.Add(sseries);

                            if (sseries.HasLayers)
                            {
                                sseries.ForLayers(subSeries =>
                                {
                                    allCatSeries.Add(subSeries);
                                    return true;
                                });
                            }
                            return true;
                        });
                    }
                    else if (item.HasLayers)
                    {
                        allCatSeries.Add(item);
                        item.ForLayers(subSeries =>
                        {
                            allCatSeries.Add(subSeries);
                            return true;
                        });
                    }
                    else
                    {
                        allCatSeries.Add(item);
                    }

                    for (int ci = 0; ci < allCatSeries.Count; ci++)
                    {
                        // Every flattened entry must implement IHasCategoryAxis, or this cast
                        // throws. Entries with no viewer or an invalid category axis are skipped.
                        IHasCategoryAxis catSeries = (IHasCategoryAxis)allCatSeries[ci];
                        Series s2 = allCatSeries[ci];
                        // calculate the current value for each subseries
                        if (s2.SeriesViewer != null && catSeries.CategoryAxis.IsValid())
                        {
                            if (isFirstSeries)
                            {
                                isBarSeries = s2.IsVertical;
                            }
                            if (isFirstSeries == false && isBarSeries != s2.IsVertical)
                            {
                                continue;
                            }
                            // Item1 reports whether a category position was found for the pointer,
                            // and Item2 is that position. Only when one is found does the series
                            // update the start position and min/max; a NaN coordinate is ignored.
                            var pos = this.GetCategoryPosition(s2, this.CurrentPosition);
                            if (pos.Item1)
                            {
                                seriesStartPosition = s2.FromWorldPosition(pos.Item2);
                                Point value = s2.GetSeriesValuePosition(pos.Item2, useInterpolation, false);

                                if (isBarSeries)
                                {
                                    if (!Double.IsNaN(value.Y))
                                    {
                                        min = Math.Min(min, value.Y);
                                        max = Math.Max(max, value.Y);
                                    }
                                }
                                else if (!Double.IsNaN(value.X))
                                {
                                    min = Math.Min(min, value.X);
                                    max = Math.Max(max, value.X);
                                }
                            }
                        }
                    }

                }
                else
                {
                    // get the current value
                    var axes = s.GetAxes();

                    foreach (Axis a in axes)
                    {
                        a.IsValid();
                    }
                    // Non-category series are read directly at CurrentPosition. isBarSeries keeps
                    // whatever value an earlier category series set, or false if there was none.
                    Point value = s.GetSeriesValuePosition(this.CurrentPosition, useInterpolation, false);
                    seriesStartPosition = s.FromWorldPosition(this.CurrentPosition);

                    // update the min/max
                    if (isBarSeries)
                    {
                        if (!Double.IsNaN(value.Y))
                        {
                            min = Math.Min(min, value.Y);
                            max = Math.Max(max, value.Y);
                        }
                    }
                    else if (!Double.IsNaN(value.X))
                    {
                        min = Math.Min(min, value.X);
                        max = Math.Max(max, value.X);
                    }
                }

                // Exactly one context is added per input series, even when no value was found. The
                // series builds the context itself only when its default tooltip is selected and
                // an item exists. Otherwise a plain DataContext holds the possibly null item and
                // the series.
                DataContext dc = null;
                object item2 = s.GetItem(this.CurrentPosition);

                if (s.IsDefaultToolTipSelected && item2 != null)
                {
                    dc = s.GetTooltipContext(item2);
                }
                else
                {
                    dc = new DataContext();
                    dc.Item = item2;
                    dc.Series = s;
                }

                dataContexts.Add(dc);
            }

            // Bar layout example: collected Ys of 40 and 120 give y = 80. x is the start X if
            // known, else Viewport.Right. A y below 0 or past Viewport.Bottom becomes NaN. In the
            // other layout, Xs of 100 and 300 give x = 200 with y taken from the start Y (else 0).
            // With Viewport.Right at 150 that x of 200 would become NaN.
            double x = 0, y = 0;
            if (isBarSeries)
            {
                y = (min + max) / 2;
                x = Viewport.Right;
                if (!Double.IsNaN(seriesStartPosition.X))
                {
                    x = seriesStartPosition.X;
                }
                if (y < 0 || y > Viewport.Bottom)
                {
                    y = Double.NaN;
                }
            }
            else
            {
                x = (min + max) / 2;
                if (!Double.IsNaN(seriesStartPosition.Y))
                {
                    y = seriesStartPosition.Y;
                }
                if (x < 0 || x > Viewport.Right)
                {
                    x = Double.NaN;
                }
            }



            // ActualPosition is the raw start position and may still be NaN when no series
            // produced one.
            return new DataToolTipSeriesInfo
            {
                Position = new Point(x, y),
                ActualPosition = new Point(seriesStartPosition.X, seriesStartPosition.Y),
                DataContexts = dataContexts,
                IsBarSeries = isBarSeries
            };
        }

        /// <summary>
        /// Sets the "no position" state (both NaN), re-renders, then hides the view's tooltips with
        /// false. HideToolTipsImmediate is identical except that it passes true.
        /// </summary>
        public override void HideToolTips()
        {
            this.CurrentPosition = new Point(Double.NaN, Double.NaN);
            this.RenderSeries(false);
            this.DataTooltipView.HideTooltips(false);
        }

        public override void HideToolTipsImmediate()
        {
            this.CurrentPosition = new Point(Double.NaN, Double.NaN);
            this.RenderSeries(false);
            this.DataTooltipView.HideTooltips(true);
        }

        /// <summary>
        /// The view's viewport rebuilt from its top-left and size, in the layer's own coordinates.
        /// The grouped Pin Y modes measure from this rectangle.
        /// </summary>
        internal Rect PlotAreaRect
        {
            get
            {
                Point topLeft = RectUtil.GetTopLeft(this.View.Viewport);
                Size size = new Size(this.View.Viewport.Width, this.View.Viewport.Height);
                return new Rect(topLeft, size);
            }
        }

        /// <summary>
        /// Same size as PlotAreaRect, with its top-left mapped through RelativeToAbsolute.
        /// </summary>
        internal Rect PlotAreaAbsoluteRect
        {
            get
            {
                Point topLeft = RectUtil.GetTopLeft(this.View.Viewport);
                Size size = new Size(this.View.Viewport.Width, this.View.Viewport.Height);
                return new Rect(this.DataTooltipView.RelativeToAbsolute(topLeft), size);
            }
        }

        /// <summary>
        /// The whole viewer area, starting at the origin and sized to ActualWidth by ActualHeight,
        /// with its top-left mapped through RelativeToAbsolute.
        /// </summary>
        internal Rect ChartAbsoluteRect
        {
            get
            {
                Rect rect = new Rect(0, 0, this.SeriesViewer.ActualWidth, this.SeriesViewer.ActualHeight);
                Point topLeft = RectUtil.GetTopLeft(rect);
                Size size = new Size(rect.Width, rect.Height);
                return new Rect(this.DataTooltipView.RelativeToAbsolute(topLeft), size);
            }
        }

        /// <summary>
        /// Starts at the origin and takes its size from the view's GetValidAreaSize.
        /// </summary>
        internal Rect ValidAreaAbsoluteRect
        {
            get
            {
                return new Rect(new Point(0, 0), this.DataTooltipView.GetValidAreaSize());
            }
        }

        /// <summary>
        /// Constraint bounds are always the plot area rectangle.
        /// </summary>
        private Rect ResolveConstraintBounds()
        {
            return this.PlotAreaRect;
        }

        /// <summary>
        /// An empty rect means "no constraint", so all four bound checks return false for it. The
        /// top and left checks fail only when the coordinate lies strictly before the edge.
        /// </summary>
        private bool IsOutOfTopBound(Rect bounds, double offsetY, double yCoordinate)
        {
            if (bounds == Rect.Empty)
            {
                return false;
            }
            double yTopBound = bounds.Top;
            return yCoordinate < yTopBound;
        }

        /// <summary>
        /// The comparison is inclusive: with Bottom 300 and height 50, y = 250 gives 300 &gt;= 300,
        /// so the tooltip counts as out of bounds.
        /// </summary>
        private bool IsOutOfBottomBound(Rect bounds, double offsetY, double yCoordinate, Size tooltipSize)
        {
            if (bounds == Rect.Empty)
            {
                return false;
            }
            double yBottomBound = bounds.Bottom;
            return yCoordinate + tooltipSize.Height >= yBottomBound;
        }

        private bool IsOutOfLeftBound(Rect bounds, double offsetX, double xCoordinate)
        {
            if (bounds == Rect.Empty)
            {
                return false;
            }
            double xLeftBound = bounds.Left;
            return xCoordinate < xLeftBound;
        }

        /// <summary>
        /// The comparison is strict: with Right 400 and width 100, x = 300 gives 400 &gt; 400,
        /// which is false, so the tooltip fits.
        /// </summary>
        private bool IsOutOfRightBound(Rect bounds, double offsetX, double xCoordinate, Size tooltipSize)
        {
            if (bounds == Rect.Empty)
            {
                return false;
            }
            double xRightBound = bounds.Right;
            return xCoordinate + tooltipSize.Width > xRightBound;
        }

        /// <summary>
        /// Pin modes ignore both cursor and series and measure from the rect's edges. Example: Top
        /// 20, offset 5 gives 25; with Bottom 300 and height 50, YPinBottom gives 245.
        /// </summary>
        private double YPinTop(Rect bounds, double offsetY)
        {
            return bounds.Top + offsetY;
        }

        private double YPinBottom(Rect bounds, double offsetY, Size tooltipSize)
        {
            return bounds.Bottom - tooltipSize.Height - offsetY;
        }

        /// <summary>
        /// Centres the tooltip vertically in the rect; no offset is applied. With Top 0, Bottom 300
        /// and height 50 the result is 125.
        /// </summary>
        private double YPinMiddle(Rect bounds, Size tooltipSize)
        {
            return ((bounds.Bottom + bounds.Top) / 2) - (tooltipSize.Height / 2);
        }

        /// <summary>
        /// Track modes follow the cursor. Top puts the tooltip's bottom edge offsetY above the
        /// cursor; Bottom puts its top edge offsetY below it.
        /// </summary>
        private double YTrackTop(Rect bounds, double offsetY, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double yTrackTop = cursorPosition.Y - tooltipSize.Height - offsetY;
            return yTrackTop;
        }

        private double YTrackBottom(Rect bounds, double offsetY, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double yTrackBottom = cursorPosition.Y + offsetY;
            return yTrackBottom;
        }

        /// <summary>
        /// Centres on the cursor Y without applying offsetY. Cursor Y 200 with height 60 gives 170.
        /// </summary>
        private double YTrackMiddle(Rect bounds, double offsetY, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double yTrackMiddle = cursorPosition.Y - tooltipSize.Height / 2;
            return yTrackMiddle;
        }

        /// <summary>
        /// Snap modes use the same formulas as the Track modes, but anchored at the series start
        /// position instead of the cursor.
        /// </summary>
        private double YSnapTop(Rect bounds, double offsetY, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double ySnapTop = seriesStartPosition.Y - tooltipSize.Height - offsetY;
            return ySnapTop;
        }

        private double YSnapBottom(Rect bounds, double offsetY, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double ySnapBottom = seriesStartPosition.Y + offsetY;
            return ySnapBottom;
        }

        private double YSnapMiddle(Rect bounds, double offsetY, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double ySnapMiddle = seriesStartPosition.Y - tooltipSize.Height / 2;
            return ySnapMiddle;
        }

        /// <summary>
        /// XPinMiddle centres in the rect and then adds offsetX. With Left 0, Right 400, width 80
        /// and offset 10 the result is 170.
        /// </summary>
        private double XPinLeft(Rect bounds, double offsetX)
        {
            return bounds.Left + offsetX;
        }

        private double XPinRight(Rect bounds, double offsetX, Size tooltipSize)
        {
            return bounds.Right - tooltipSize.Width - offsetX;
        }

        private double XPinMiddle(Rect bounds, double offsetX, Size tooltipSize)
        {
            return (bounds.Right + bounds.Left) / 2 - tooltipSize.Width / 2 + offsetX;
        }

        /// <summary>
        /// With cursor X 200, width 80 and offset 10: Left gives 110, Right gives 210, and Middle
        /// gives 170. Unlike the Y middle mode, the X middle mode adds the offset.
        /// </summary>
        private double XTrackLeft(Rect bounds, double offsetX, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double xTrackLeft = cursorPosition.X - tooltipSize.Width - offsetX;
            return xTrackLeft;
        }

        private double XTrackRight(Rect bounds, double offsetX, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double xTrackRight = cursorPosition.X + offsetX;
            return xTrackRight;
        }

        private double XTrackMiddle(Rect bounds, double offsetX, Point cursorPosition, Size tooltipSize, bool checkBounds)
        {
            double xTrackMiddle = cursorPosition.X - tooltipSize.Width / 2 + offsetX;
            return xTrackMiddle;
        }

        /// <summary>
        /// Same arithmetic as the X Track modes, anchored at the series start X.
        /// </summary>
        private double XSnapLeft(Rect bounds, double offsetX, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double xSnapLeft = seriesStartPosition.X - tooltipSize.Width - offsetX;
            return xSnapLeft;
        }

        private double XSnapRight(Rect bounds, double offsetX, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double xSnapRight = seriesStartPosition.X + offsetX;
            return xSnapRight;
        }

        private double XSnapMiddle(Rect bounds, double offsetX, Point seriesStartPosition, Size tooltipSize, bool checkBounds)
        {
            double xSnapMiddle = seriesStartPosition.X - tooltipSize.Width / 2 + offsetX;
            return xSnapMiddle;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// The bounds for resolving can be a view viewport rectangle or a chart window rectangle.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="offsetY">Offset Y.</param>
        /// <param name="groupSize">Size of the category group.</param>
        /// <param name="plotArea">Plot area.</param>
        /// <param name="bounds">Bounds.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <param name="cursorPosition">Cursor position.</param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <returns></returns>

        private double RetorneVooltipCoordinateY(DataTooltipGroupedPositionY position, double offsetY, double groupSize, Rect plotArea, Rect bounds, Size tooltipSize, Point cursorPosition, Point seriesStartPosition)
        {
            // Pin cases measure from plotArea. Snap and edge cases measure from
            // seriesStartPosition, with edge cases first moved half a group up or down. Track
            // cases measure from the cursor. Values not listed fall to TrackBottom.
            switch (position)
            {
                case DataTooltipGroupedPositionY.SnapTop:
                    return YSnapTop(bounds, offsetY, seriesStartPosition, tooltipSize, true);
                case DataTooltipGroupedPositionY.SnapBottom:
                    return YSnapBottom(bounds, offsetY, seriesStartPosition, tooltipSize, true);
                case DataTooltipGroupedPositionY.SnapMiddle:
                    return YSnapMiddle(bounds, offsetY, seriesStartPosition, tooltipSize, true);
                case DataTooltipGroupedPositionY.TopEdgeSnapBottom:
                    return YTopEdgeSnapBottom(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.TopEdgeSnapMiddle:
                    return YTopEdgeSnapMiddle(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.TopEdgeSnapTop:
                    return YTopEdgeSnapTop(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.BottomEdgeSnapBottom:
                    return YBottomEdgeSnapBottom(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.BottomEdgeSnapMiddle:
                    return YBottomEdgeSnapMiddle(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.BottomEdgeSnapTop:
                    return YBottomEdgeSnapTop(bounds, groupSize, offsetY, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionY.PinTop:
                    return YPinTop(plotArea, offsetY);
                case DataTooltipGroupedPositionY.PinBottom:
                    return YPinBottom(plotArea, offsetY, tooltipSize);
                case DataTooltipGroupedPositionY.PinMiddle:
                    return YPinMiddle(plotArea, tooltipSize);
                case DataTooltipGroupedPositionY.TrackTop:
                    return YTrackTop(bounds, offsetY, cursorPosition, tooltipSize, true);
                case DataTooltipGroupedPositionY.TrackMiddle:
                    return YTrackMiddle(bounds, offsetY, cursorPosition, tooltipSize, true);
                case DataTooltipGroupedPositionY.TrackBottom:
                default:
                    return YTrackBottom(bounds, offsetY, cursorPosition, tooltipSize, true);
            }
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate to the left of the right edge of the category group.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XRightEdgeSnapLeft(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            // The edge is half a group right of the start X. With start 200, group 60, width 80
            // and offset 5: SnapLeft gives 145, SnapMiddle gives 195, and SnapRight gives 235.
            return seriesStartPosition.X + groupSize / 2 - tooltipSize.Width - positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate centered on the right edge of the category group.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XRightEdgeSnapMiddle(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.X + groupSize / 2 - tooltipSize.Width / 2 + positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate to the right of the right edge of the category group.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XRightEdgeSnapRight(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.X + groupSize / 2 + positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XLeftEdgeSnapLeft(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            // The edge is half a group left of the start X. With start 200, group 60, width 80 and
            // offset 5 the edge is 170, giving 85 here, 135 for SnapMiddle and 175 for SnapRight.
            return seriesStartPosition.X - groupSize / 2 - tooltipSize.Width - positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XLeftEdgeSnapMiddle(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.X - groupSize / 2 - tooltipSize.Width / 2 + positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip x-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetX"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double XLeftEdgeSnapRight(Rect bounds, double groupSize, double positionOffsetX, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.X - groupSize / 2 + positionOffsetX;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YBottomEdgeSnapTop(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            // The Y edge variants mirror the X ones: BottomEdge anchors at start Y plus half a
            // group, TopEdge at start Y minus half a group. With start 200, group 60, height 40
            // and offset 5 this gives 185 here.
            return seriesStartPosition.Y + groupSize / 2 - tooltipSize.Height - positionOffsetY;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YBottomEdgeSnapMiddle(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.Y + groupSize / 2 - tooltipSize.Height / 2 + positionOffsetY;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YBottomEdgeSnapBottom(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.Y + groupSize / 2 + positionOffsetY;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YTopEdgeSnapTop(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            // With start Y 200, group 60, height 40 and offset 5: TopEdgeSnapTop gives 125,
            // TopEdgeSnapMiddle gives 155, and TopEdgeSnapBottom gives 175.
            return seriesStartPosition.Y - groupSize / 2 - tooltipSize.Height - positionOffsetY;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YTopEdgeSnapMiddle(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.Y - groupSize / 2 - tooltipSize.Height / 2 + positionOffsetY;
        }

        /// <summary>
        /// Resolves the tooltip y-coordinate based on requested position, given bounds and size.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        /// <param name="groupSize"></param>
        /// <param name="positionOffsetY"></param>
        /// <param name="seriesStartPosition">Series start position.</param>
        /// <param name="tooltipSize">Tooltip size.</param>
        /// <returns></returns>
        private double YTopEdgeSnapBottom(Rect bounds, double groupSize, double positionOffsetY, Point seriesStartPosition, Size tooltipSize)
        {
            return seriesStartPosition.Y - groupSize / 2 + positionOffsetY;
        }

        private double RetorneVooltipCoordinateX(DataTooltipGroupedPositionX position, double offsetX, double groupSize, Rect plotArea, Rect bounds, Size tooltipSize, Point cursorPosition, Point seriesStartPosition)
        {
            // Dispatches on the X position mode; values not listed fall to SnapRight. Edge cases
            // shift the anchor by half of groupSize before the snap arithmetic.
            switch (position)
            {
                case DataTooltipGroupedPositionX.TrackLeft:
                    return XTrackLeft(bounds, offsetX, cursorPosition, tooltipSize, true);
                case DataTooltipGroupedPositionX.TrackRight:
                    return XTrackRight(bounds, offsetX, cursorPosition, tooltipSize, true);
                case DataTooltipGroupedPositionX.TrackMiddle:
                    return XTrackMiddle(bounds, offsetX, cursorPosition, tooltipSize, true);
                case DataTooltipGroupedPositionX.PinLeft:
                    return XPinLeft(plotArea, offsetX);
                case DataTooltipGroupedPositionX.PinRight:
                    return XPinRight(bounds, offsetX, tooltipSize);
                case DataTooltipGroupedPositionX.PinMiddle:
                    return XPinMiddle(bounds, offsetX, tooltipSize);
                case DataTooltipGroupedPositionX.LeftEdgeSnapRight:
                    return XLeftEdgeSnapRight(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.LeftEdgeSnapMiddle:
                    return XLeftEdgeSnapMiddle(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.LeftEdgeSnapLeft:
                    return XLeftEdgeSnapLeft(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.RightEdgeSnapRight:
                    return XRightEdgeSnapRight(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.RightEdgeSnapMiddle:
                    return XRightEdgeSnapMiddle(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.RightEdgeSnapLeft:
                    return XRightEdgeSnapLeft(bounds, groupSize, offsetX, seriesStartPosition, tooltipSize);
                case DataTooltipGroupedPositionX.SnapLeft:
                    return XSnapLeft(bounds, offsetX, seriesStartPosition, tooltipSize, true);
                case DataTooltipGroupedPositionX.SnapMiddle:
                    return XSnapMiddle(bounds, offsetX, seriesStartPosition, tooltipSize, true);
                case DataTooltipGroupedPositionX.SnapRight:
                default:
                    return XSnapRight(bounds, offsetX, seriesStartPosition, tooltipSize, true);
            }
        }

        /// <summary>
        /// Resolves the tooltip x and y-coordinates based on requested horizontal and vertical positions, horizontal and vertical offsets,
        /// given bounds and size.
        /// If a resolved coordinate is not valid within the bounds, falls back to the fallback positions of that position mode.
        /// The bounds for resolving can be a view viewport rectangle or a chart window rectangle.
        /// </summary>
        /// <param name="bounds">Bounds of where tooltip can be placed.</param>
        /// <param name="tooltipSize">Size of the tooltips.</param>
        /// <param name="cursorPosition">Position of the cursor.</param>
        /// <param name="seriesStartPosition">Position of the first data point of the grouping.</param>
        /// <returns>Point with x and y-coordinates for where tooltip should be placed.</returns>
        private Point RetorneVooltipPosition(Rect bounds, Size tooltipSize, Point cursorPosition, Point seriesStartPosition)
        {
            // groupSize comes from the target axis only when that axis is a category axis. Such an
            // axis must implement ICategoryScaler. In CategoryMode.Mode0 groupSize is forced to 0,
            // so every edge mode lands on the same coordinate as the plain snap mode.
            DataTooltipGroupedPositionX positionModeX = this.ActualGroupedPositionModeX;
            DataTooltipGroupedPositionY positionModeY = this.ActualGroupedPositionModeY;
            Axis targetAxis = GetAutoTargetAxis();

            double groupSize = 0;
            if (targetAxis != null && targetAxis.IsCategory && this.SeriesViewer != null)
            {
                groupSize = ((ICategoryScaler)targetAxis).GetCategorySize(this.SeriesViewer.ActualWindowRect, this.Viewport, this.GetEffectiveViewport());
                if (((ICategoryScaler)targetAxis).CategoryMode == CategoryMode.Mode0)
                {
                    groupSize = 0;
                }
            }

            double yOffset = ResolvePositionOffsetY(positionModeY);
            double xOffset = ResolvePositionOffsetX(positionModeX);

            // Using specified position mode
            double x = RetorneVooltipCoordinateX(positionModeX, xOffset, groupSize, this.PlotAreaRect, bounds, tooltipSize, cursorPosition, seriesStartPosition);
            double y = RetorneVooltipCoordinateY(positionModeY, yOffset, groupSize, this.PlotAreaRect, bounds, tooltipSize, cursorPosition, seriesStartPosition);

            // X and Y are validated and fall back independently, so one axis can keep its
            // requested mode while the other switches.
            bool isValidX = this.IsXPositionValid(bounds, xOffset, x, tooltipSize);
            bool isValidY = this.IsYPositionValid(bounds, yOffset, y, tooltipSize);

            // Using fallback position if necessary
            if (!isValidX)
            {
                // Chain entries are tried in order until one validates. If none does, the values
                // from the last entry tried are kept; with an empty chain the original result
                // stands. Each entry re-resolves its own offset, because the default offset
                // depends on the mode.
                DataTooltipGroupedPositionX[] xFallbackChain = this.GetFallbackChainX(positionModeX);
                for (int i = 0; !isValidX && i < xFallbackChain.Length; i++)
                {
                    positionModeX = xFallbackChain[i];
                    xOffset = ResolvePositionOffsetX(positionModeX);
                    x = RetorneVooltipCoordinateX(positionModeX, xOffset, groupSize, this.PlotAreaRect, bounds, tooltipSize, cursorPosition, seriesStartPosition);
                    isValidX = this.IsXPositionValid(bounds, xOffset, x, tooltipSize);
                }
            }
            if (!isValidY)
            {
                DataTooltipGroupedPositionY[] yFallbackChain = this.GetFallbackChainY(positionModeY);
                for (int i = 0; !isValidY && i < yFallbackChain.Length; i++)
                {
                    positionModeY = yFallbackChain[i];
                    yOffset = ResolvePositionOffsetY(positionModeY);
                    y = RetorneVooltipCoordinateY(positionModeY, yOffset, groupSize, this.PlotAreaRect, bounds, tooltipSize, cursorPosition, seriesStartPosition);
                    isValidY = this.IsYPositionValid(bounds, yOffset, y, tooltipSize);
                }
            }

            return new Point(x, y);
        }

        /// <summary>
        /// An explicit, non-NaN PositionOffsetY applies to every mode, and an explicit 0 also
        /// counts as set. Otherwise TrackMiddle, SnapMiddle, BottomEdgeSnapMiddle and PinMiddle get
        /// 0, and every other value, TopEdgeSnapMiddle included, gets DefaultPositionOffsetY.
        /// </summary>
        private double ResolvePositionOffsetY(DataTooltipGroupedPositionY positionModeY)
        {
            if (!Double.IsNaN(this.PositionOffsetY))
                return this.PositionOffsetY;
            switch (positionModeY)
            {
                case DataTooltipGroupedPositionY.TrackBottom:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.TrackTop:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.TrackMiddle:
                    return 0;
                case DataTooltipGroupedPositionY.SnapBottom:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.SnapTop:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.SnapMiddle:
                    return 0;
                case DataTooltipGroupedPositionY.BottomEdgeSnapBottom:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.BottomEdgeSnapTop:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.BottomEdgeSnapMiddle:
                    return 0;
                case DataTooltipGroupedPositionY.TopEdgeSnapBottom:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.TopEdgeSnapTop:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.TopEdgeSnapMiddle:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.PinBottom:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.PinTop:
                    return this.DefaultPositionOffsetY;
                case DataTooltipGroupedPositionY.PinMiddle:
                    return 0;
                default:
                    return this.DefaultPositionOffsetY;
            }
        }

        /// <summary>
        /// An explicit, non-NaN PositionOffsetX applies to every mode. Otherwise the five Middle
        /// modes get 0 and all other values, including unlisted ones, get DefaultPositionOffsetX.
        /// </summary>
        private double ResolvePositionOffsetX(DataTooltipGroupedPositionX positionModeX)
        {
            if (!Double.IsNaN(this.PositionOffsetX))
                return this.PositionOffsetX;
            switch (positionModeX)
            {
                case DataTooltipGroupedPositionX.LeftEdgeSnapRight:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.LeftEdgeSnapMiddle:
                    return 0;
                case DataTooltipGroupedPositionX.LeftEdgeSnapLeft:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.PinLeft:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.PinMiddle:
                    return 0;
                case DataTooltipGroupedPositionX.PinRight:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.RightEdgeSnapLeft:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.RightEdgeSnapMiddle:
                    return 0;
                case DataTooltipGroupedPositionX.RightEdgeSnapRight:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.SnapLeft:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.SnapMiddle:
                    return 0;
                case DataTooltipGroupedPositionX.SnapRight:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.TrackLeft:
                    return this.DefaultPositionOffsetX;
                case DataTooltipGroupedPositionX.TrackMiddle:
                    return 0;
                case DataTooltipGroupedPositionX.TrackRight:
                    return this.DefaultPositionOffsetX;
                default:
                    return this.DefaultPositionOffsetX;
            }
        }
    }
}
