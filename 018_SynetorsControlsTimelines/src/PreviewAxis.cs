/*
 * Draws a compact overview axis that always covers the main timeline axis's whole internal range
 * and maps values to pixels across its own width. Its window, unit, data type, labels and
 * intervals all come from Timeline.Axis, and its font, tick, label and pane properties are bound
 * to that axis unless set locally. On a resize or an ArrangeElements call it rebuilds
 * VisibleEntries. Zero-duration points are thinned on an 8-pixel grid once a series has more than
 * 40 items, and spans are thinned by repeated halving when 40 or more meet the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// PreviewAxis class.
    /// </summary>
    public class PreviewAxis : RangeAxis
    {
        /// <summary>
        /// Minimum count of items after which overlapping items are filtered out.
        /// </summary>
        private const int MinCountForUsingPerformance = 40;

        /// <summary>
        /// Times of the points kept in the current AddItemPoints pass; CheckIfEventPointPossible
        /// tests each new point against them.
        /// </summary>
        private List<double> _pointsValues;
        /// <summary>
        /// Value width of 8 pixels on this axis, set at the start of AddItemPoints.
        /// </summary>
        private double _pointsInterval;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewAxis" /> class.
        /// </summary>
        public PreviewAxis()
        {
            this.DefaultStyleKey = typeof(PreviewAxis);
            // Each resize clips the axis and records its new width before any layout; see
            // PreviewAxis_SizeChanged.
            this.SizeChanged += new SizeChangedEventHandler(PreviewAxis_SizeChanged);
        }
        #endregion Constructor

        #region Base class overrides
        /// <summary>
        /// Gets the pixel value.
        /// </summary>
        /// <param name="pixelPosition">The pixel position.</param>
        /// <returns>Gets the pixel value of preview axis based on the pixel position relative to the PreviewAxis.</returns>
        public override double GetPixelValue(double pixelPosition)
        {
            TimelineAxis axis = Timeline.Axis;
            // Linear map from this axis's pixels onto the main axis's full internal range: with a
            // range of 0 to 100 and SizeInPixels 200, pixel 50 gives 50 * 100 / 200 + 0 = 25.
            double pixelValue = pixelPosition * (axis.InternalMaximum - axis.InternalMinimum) / this.SizeInPixels + axis.InternalMinimum;
            return pixelValue;
        }

        /// <summary>
        /// Gets the pixel value.
        /// </summary>
        /// <param name="pixelPosition">The pixel position.</param>
        /// <returns>Gets the pixel value of preview axis based on the pixel position relative to the PreviewAxis.</returns>
        public override double GetWindowBasedPixelValue(double pixelPosition)
        {
            // The preview axis has no separate zoom window, so the window-based mapping is the
            // plain one.
            return GetPixelValue(pixelPosition);
        }

        /// <summary>
        /// Gets the position based on the value.
        /// </summary>
        /// <param name="valuePosition">The value.</param>
        /// <returns>Gets the position pased on the value for the preview axis.</returns>
        public override double GetPosition(double valuePosition)
        {
            TimelineAxis axis = Timeline.Axis;
            // Inverse of GetPixelValue: with a range of 0 to 100 and SizeInPixels 200, value 25
            // gives 200 / 100 * 25 = 50.
            double position = this.SizeInPixels / (axis.InternalMaximum - axis.InternalMinimum) * (valuePosition - axis.InternalMinimum);
            return position;
        }

        /// <summary>
        /// Gets the position based on the value.
        /// </summary>
        /// <param name="valuePosition">The value.</param>
        /// <returns>Gets the position pased on the value for the preview axis.</returns>
        public override double GetWindowBasedPosition(double valuePosition)
        {
            return GetPosition(valuePosition);
        }

        /// <summary>
        /// Gets or sets the actual unit.
        /// </summary>
        /// <value>The actual unit.</value>
        public override double ActualUnit
        {
            get
            {
                TimelineAxis axis = Timeline.Axis;
                // The unit always follows the main axis, and the setter discards any value, so
                // assignments from shared base code have no effect here.
                return axis.ActualUnit;
            }
            protected internal set
            {
                // nothing
            }
        }

        private List<double> PointsValues
        {
            get
            {
                return this._pointsValues;
            }
            set
            {
                this._pointsValues = value;
            }
        }

        private double PointsInterval
        {
            get
            {
                return this._pointsInterval;
            }
            set
            {
                this._pointsInterval = value;
            }
        }

        #endregion

        internal override double WindowMaximum
        {
            get
            {
                // The preview window is always the main axis's full internal range; assignments
                // are ignored, so this axis never narrows to a sub-range.
                return Timeline.Axis.InternalMaximum;
            }
            set
            {
                // nothing
            }
        }

        internal override double WindowMinimum
        {
            get
            {
                return Timeline.Axis.InternalMinimum;
            }
            set
            {
                // nothing
            }
        }

        internal override DataType DataType
        {
            get
            {
                // Labels and intervals use the main axis's data type, so both axes format values
                // the same way.
                return Timeline.Axis.DataType;
            }
        }

        #region Overrides
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = base.MeasureOverride(availableSize);
            // An infinite available dimension is replaced by the base desired size. A finite one
            // is returned whole, so the axis takes all the space a bounded parent gives it.
            if (double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = desiredSize.Width;
            }
            if (double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = desiredSize.Height;
            }
            return availableSize;
        }

        #endregion // Overrides

        #region Methods
        private void PreviewAxis_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            System.Windows.Media.RectangleGeometry rg = new System.Windows.Media.RectangleGeometry();
            // set the rect using our new size
            rg.Rect = new System.Windows.Rect(0, 0, this.ActualWidth, this.ActualHeight);
            // clip our children to our actual size
            this.Clip = rg;
            // SizeInPixels feeds GetPixelValue and GetPosition, so it must be updated before
            // ArrangeElements runs.
            this.SizeInPixels = e.NewSize.Width;
            // Skipped while the timeline is not initialized or its main axis is not valid, because
            // the layout reads ranges from that axis.
            if (this.Timeline != null && this.Timeline.Initialized && Timeline.Axis.IsValid)
            {
                ArrangeElements();
            }
        }

        internal void SetAxisBindings(TimelineAxis axis)
        {
            // Each property is bound to the same-named property of the main axis only when it has
            // no local value, so values set directly on the preview axis win. The binding itself
            // then counts as the local value, so a later call leaves existing bindings in place.
            if (this.ReadLocalValue(PreviewAxis.FontFamilyProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.FontFamilyProperty, new Binding("FontFamily") { Source = axis });
            }

            if (this.ReadLocalValue(PreviewAxis.FontSizeProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.FontSizeProperty, new Binding("FontSize") { Source = axis });
            }

            if (this.ReadLocalValue(PreviewAxis.FontStretchProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.FontStretchProperty, new Binding("FontStretch") { Source = axis });
            }

            if (this.ReadLocalValue(PreviewAxis.FontStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.FontStyleProperty, new Binding("FontStyle") { Source = axis });
            }

            if (this.ReadLocalValue(PreviewAxis.FontWeightProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.FontWeightProperty, new Binding("FontWeight") { Source = axis });
            }

            if (this.ReadLocalValue(PreviewAxis.ForegroundProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(PreviewAxis.ForegroundProperty, new Binding("Foreground") { Source = axis });
            }

            // The same rule covers the tick mark, pane and label settings declared on RangeAxis.
            if (this.ReadLocalValue(RangeAxis.ShowMajorTickMarksProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.ShowMajorTickMarksProperty, new Binding("ShowMajorTickMarks") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.MajorTickMarkStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.MajorTickMarkStyleProperty, new Binding("MajorTickMarkStyle") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.ShowMinorTickMarksProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.ShowMinorTickMarksProperty, new Binding("ShowMinorTickMarks") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.MinorTickMarkStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.MinorTickMarkStyleProperty, new Binding("MinorTickMarkStyle") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.AxisPaneStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.AxisPaneStyleProperty, new Binding("AxisPaneStyle") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.ShowLabelsProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.ShowLabelsProperty, new Binding("ShowLabels") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.LabelStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.LabelStyleProperty, new Binding("LabelStyle") { Source = axis });
            }
            if (this.ReadLocalValue(RangeAxis.PaneStyleProperty) == DependencyProperty.UnsetValue)
            {
                this.SetBinding(RangeAxis.PaneStyleProperty, new Binding("PaneStyle") { Source = axis });
            }
        }

        #endregion

        #region Axis override methods
        /// <summary>
        /// Sets the type of data for the axis.
        /// </summary>
        /// <param name="axisLabel">The axis label.</param>
        protected internal override void SetDataTypeInfo(AxisLabel axisLabel)
        {
            // Delegates to the main axis, so labels and intervals on both axes share its data type
            // and spacing.
            Timeline.Axis.SetDataTypeInfo(axisLabel);
        }

        internal override IEnumerable<double> GetIntervals(double interval)
        {
            return Timeline.Axis.GetIntervals(interval);
        }

        internal override void ArrangeElements()
        {
            if (this.AxisPane == null)
            {
                // Nothing is laid out until AxisPane exists.
                return;
            }
            // Order matters: the main axis unit is computed for this axis's full range, then the
            // entry list is rebuilt, and only then does the pane arrange, so it works from the new
            // list.
            Timeline.Axis.CalculateActualUnit(this.WindowMinimum, this.WindowMaximum);
            this.UpdateVisiblePreviewEntriesData();
            this.AxisPane.ArrangeElements();
        }

        internal void UpdateVisiblePreviewEntriesData()
        {
            if (!this.IsValid)
            {
                // VisibleEntries is left as it was when the axis is not valid.
                return;
            }

            // VisibleEntries is replaced, not cleared. The pool calls bracket the rebuild:
            // ClearUsedPreviewAxisitems runs first, CreateEntry registers each entry it hands out,
            // and RemoveUnused runs after both passes. Points are added before spans, so they come
            // first in the list.
            VisibleEntries = new List<EventEntry>();
            Timeline.Series.Pool.ClearUsedPreviewAxisitems();

            AddItemPoints();
            AddItemSpans();

            Timeline.Series.Pool.RemoveUnused();
        }

        private void AddItemPoints()
        {
            PointsValues = new List<double>();
            double windowRange = this.WindowMaximum - this.WindowMinimum;

            // preview point's diameter will be 8 pixels
            double maxPoints = this.ActualWidth / 8;
            // With ActualWidth 800, up to 100 points fit, so a window from 0 to 1000 gives a
            // PointsInterval of 10 value units.
            PointsInterval = windowRange / maxPoints;

            foreach (TimelineSeries series in this.Timeline.Series)
            {
                // Hidden series are skipped for both points and spans.
                if (series.Visibility != Visibility.Visible)
                {
                    continue;
                }
                if (series.IsValidDataSource)
                {
                    FastItemsSource fastItemsSource = series.FastItemsSource;
                    // True for series with more than 40 items. It is passed to AddItemPoint as
                    // checkForOverlapping, so smaller series keep every point in the window.
                    bool useInsertionSort = fastItemsSource.Count > MinCountForUsingPerformance;

                    for (int i = 0; i < fastItemsSource.Count; i++)
                    {
                        // A missing time column places every item at 0, and a missing duration
                        // column makes every item a point.
                        double start = 0;
                        if (series.FastTimeColumn != null)
                        {
                            start = series.FastTimeColumn[i];
                        }
                        double end = start;
                        if (series.FastDurationColumn != null)
                        {
                            end = start + series.FastDurationColumn[i];
                        }

                        bool isSpan = start != end;
                        // For a point, start equals end, so the strict tests hide a point lying
                        // exactly on WindowMinimum or WindowMaximum. Items with a duration are
                        // left to AddItemSpans.
                        if (this.WindowMinimum < end && this.WindowMaximum > start && !isSpan)
                        {
                            AddItemPoint(null, series, fastItemsSource[i], start, useInsertionSort);
                        }
                    }
                }
                else
                {
                    if (series.EventEntries == null)
                    {
                        continue;
                    }
                    bool useInsertionSort = series.EventEntries.Count > MinCountForUsingPerformance;
                    foreach (EventEntry data in series.EventEntries)
                    {
                        double start = data.TimeValue;
                        double end = data.EndTimeValue;
                        // Same window test as above, using the entry's own converted values.
                        if (this.WindowMinimum < end && this.WindowMaximum > start && !data.IsSpan)
                        {
                            AddItemPoint(data, series, null, start, useInsertionSort);
                        }
                    }
                }
            }
        }

        private void AddItemSpans()
        {
            // Spans are collected from every visible series without a window test.
            // GetVisibleSpanIndexes does the filtering, separately for top and bottom series, so
            // each row is thinned on its own.
            List<SpanInfo> topSpanIntervals = new List<SpanInfo>();
            List<SpanInfo> bottomSpanIntervals = new List<SpanInfo>();

            foreach (TimelineSeries series in this.Timeline.Series)
            {
                if (series.Visibility != Visibility.Visible)
                {
                    continue;
                }
                if (series.IsValidDataSource)
                {
                    for (int i = 0; i < series.FastItemsSource.Count; i++)
                    {
                        // Without a duration column, a data-source series has no spans.
                        if (series.FastDurationColumn != null)
                        {
                            double start = 0;
                            if (series.FastTimeColumn != null)
                            {
                                start = series.FastTimeColumn[i];
                            }
                            double end = start + series.FastDurationColumn[i];
                            bool hasDuration = start != end;
                            if (hasDuration)
                            {
                                SpanInfo spanInterval = new SpanInfo();
                                spanInterval.Index = i;
                                spanInterval.Series = series;
                                spanInterval.Start = start;
                                spanInterval.End = end;
                                // Any position other than Top goes into the bottom list.
                                if (series.Position == SeriesPosition.Top)
                                {
                                    topSpanIntervals.Add(spanInterval);
                                }
                                else
                                {
                                    bottomSpanIntervals.Add(spanInterval);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (series.EventEntries == null)
                    {
                        continue;
                    }
                    for (int i = 0; i < series.EventEntries.Count; i++)
                    {
                        EventEntry entry = series.EventEntries[i] as EventEntry;
                        if (entry.IsSpan)
                        {
                            SpanInfo spanInterval = new SpanInfo();
                            spanInterval.Series = series;
                            spanInterval.Index = i;
                            spanInterval.Start = entry.TimeValue;
                            spanInterval.End = entry.EndTimeValue;
                            if (series.Position == SeriesPosition.Top)
                            {
                                topSpanIntervals.Add(spanInterval);
                            }
                            else
                            {
                                bottomSpanIntervals.Add(spanInterval);
                            }
                        }
                    }
                }
            }

            // A span bar is 6 pixels thick, so resolution is the value width of 6 pixels:
            // ActualWidth 600 and a window from 0 to 1000 give 100 bars and a resolution of 10.
            double maxSpans = this.ActualWidth / 6;
            double windowRange = this.WindowMaximum - this.WindowMinimum;

            // span bar's thickness will be 6 pixels
            double resolution = windowRange / maxSpans;

            {
                List<int> visibleTopIndexes = GetVisibleSpanIndexes(this.WindowMinimum, this.WindowMaximum, resolution, topSpanIntervals);
                foreach (int index in visibleTopIndexes)
                {
                    var info = topSpanIntervals[index];
                    // Data-source spans get an entry through the pool; declared entries are added
                    // as they are.
                    if (info.Series.IsValidDataSource)
                    {
                        EventEntry eEntry = CreateEntry(info.Series, info.Series.FastItemsSource[info.Index]);
                        this.VisibleEntries.Add(eEntry);
                    }
                    else if (info.Series.EventEntries != null)
                    {
                        this.VisibleEntries.Add(info.Series.EventEntries[info.Index] as EventEntry);
                    }
                }

                {
                    List<int> visibleBottomIndexes = GetVisibleSpanIndexes(this.WindowMinimum, this.WindowMaximum, resolution, bottomSpanIntervals);
                    foreach (int index in visibleBottomIndexes)
                    {
                        var info = bottomSpanIntervals[index];
                        if (info.Series.IsValidDataSource)
                        {
                            EventEntry eEntry = CreateEntry(info.Series, info.Series.FastItemsSource[info.Index]);
                            this.VisibleEntries.Add(eEntry);
                        }
                        else if (info.Series.EventEntries != null)
                        {
                            this.VisibleEntries.Add(info.Series.EventEntries[info.Index] as EventEntry);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the entry, creating one from fastItem when entry is null, and records its time.
        /// With checkForOverlapping set, the point is skipped when a kept point lies strictly
        /// between time - PointsInterval and time. With PointsInterval 10, a point at 55 is dropped
        /// after one at 50, but one at 60 is kept, since 50 is not above 50.
        /// </summary>
        private EventEntry AddItemPoint(EventEntry entry, TimelineSeries series, object fastItem, double time, bool checkForOverlapping)
        {
            bool show = true;
            if (checkForOverlapping)
            {
                show = CheckIfEventPointPossible(this.PointsValues, time - PointsInterval, time);
            }

            if (show)
            {
                if (entry == null)
                {
                    entry = CreateEntry(series, fastItem);
                }
                this.VisibleEntries.Add(entry);
                this.PointsValues.Add(time);
            }
            return entry;
        }

        private EventEntry CreateEntry(TimelineSeries series, object fastItem)
        {
            TimelineSeriesCollection seriesCollection = this.Timeline.Series;
            // Reuses a pooled entry for this series and item when the pool has one, otherwise asks
            // the series to build it. Either way, it is registered with the pool as a preview axis
            // entry.
            EventEntry newEntry = seriesCollection.Pool.GetEntry(series, fastItem);
            if (newEntry == null)
            {
                newEntry = series.CreateEntry(fastItem);
            }
            seriesCollection.Pool.AddPreviewAxisEntry(series, fastItem, newEntry);
            return newEntry;
        }

        /// <summary>
        /// A linear scan over every kept value with both bounds exclusive, so each check costs time
        /// in proportion to the points kept so far.
        /// </summary>
        private static bool CheckIfEventPointPossible(List<double> values, double min, double max)
        {
            foreach (double value in values)
            {
                if (value > min && value < max)
                {
                    return false;
                }
            }

            return true;
        }

        #region Methods

        /// <summary>
        /// Reorders indices[begin..end] so that indices whose value is at most pivot come first. It
        /// returns the first position in that range whose value exceeds pivot, or end + 1 if none
        /// does. Example: values 3, 1, 4 with pivot 2 are swapped to 1, 3, 4, and the result is
        /// begin + 1.
        /// </summary>
        private static int Partition(Func<int, double> value, List<int> indices, double pivot, int begin, int end)
        {
            int i = begin;
            int j = end;

            for (; ; )
            {
                while (i < j && pivot.CompareTo(value(indices[i])) >= 0)
                {
                    ++i;
                }
                while (i < j && pivot.CompareTo(value(indices[j])) < 0)
                {
                    --j;
                }

                // When both scans stop on a misplaced pair, the pair is swapped, and j steps back
                // past the larger value just moved there.
                if (i < j)
                {
                    int tmp = indices[i];
                    indices[i] = indices[j];
                    indices[j] = tmp;

                    --j;
                }
                else
                {
                    ++i;
                    break;
                }
            }

            // The returned split comes from a fresh scan from begin, so it is the first position
            // whose value exceeds pivot.
            i = begin;

            for (; i <= end; ++i)
            {
                if (value(indices[i]) > pivot)
                {
                    break;
                }
            }

            return i;
        }
        #endregion // Methods
        #region Class methods

        /// <summary>
        /// Returns positions in spanIntervals to show. Each span is treated as the point (Start,
        /// End). Spans meeting the window, ends inclusive, are collected and their bounding
        /// rectangle is built, and all of them are returned when there are fewer than 40. Otherwise
        /// the rectangle is halved again and again, each half holding a contiguous run of
        /// intersectedIndexes. One span is kept per run once the run has a single span or its
        /// rectangle is narrower than resolution on either side.
        /// </summary>
        internal static List<int> GetVisibleSpanIndexes(double windowStart, double windowEnd, double resolution, List<SpanInfo> spanIntervals)
        {
            List<int> intersectedIndexes = new List<int>();
            List<int> visibleIndexes = new List<int>();
            // Starting from Rect.Empty, the first Union yields a zero-size rectangle at the first
            // point, and later unions grow it.
            Rect zoomWindow = Rect.Empty;

            for (int i = 0; i < spanIntervals.Count; i++)
            {
                if (spanIntervals[i].Start <= windowEnd &&
                    spanIntervals[i].End >= windowStart)
                {
                    intersectedIndexes.Add(i);
                    // X holds Start and Y holds End, so Width spans the starts and Height spans
                    // the ends.
                    zoomWindow.Union(new Point(spanIntervals[i].Start, spanIntervals[i].End));
                }
            }

            if (intersectedIndexes.Count < MinCountForUsingPerformance)
            {
                return intersectedIndexes;
            }

            Synetors.PriorityQueue<PositionInfo> pq = new Synetors.PriorityQueue<PositionInfo>();
            // The whole rectangle enters with infinite priority. Each half's priority is its area
            // divided by the distance from its center to the top-left corner of the whole
            // rectangle.
            pq.Enqueue(new PositionInfo()
            {
                rect = zoomWindow,
                position = 0,
                count = intersectedIndexes.Count
            }, double.PositiveInfinity);

            while (pq.Count != 0)
            {
                PositionInfo info = pq.Dequeue();
                if (info.count == 0)
                {
                    // An empty run has nothing to show.
                    continue;
                }
                if (info.count == 1 || info.rect.Width < resolution || info.rect.Height < resolution)
                {
                    // The middle index of the run stands for all of it: with position 4 and count
                    // 5, entry 6 of intersectedIndexes is kept.
                    visibleIndexes.Add(intersectedIndexes[info.position + info.count / 2]);
                    continue;
                }

                Rect low;
                Rect high;
                int split;
                // The longer side is split at its midpoint, by Start when wider and by End
                // otherwise. Only this run is partitioned, so each half stays contiguous.
                if (info.rect.Width > info.rect.Height)
                {
                    double splitPosition = info.rect.Left + 0.5 * info.rect.Width;
                    split = Partition(i => spanIntervals[i].Start, intersectedIndexes, splitPosition, info.position, info.position + info.count - 1);
                    low = new Rect(info.rect.Left, info.rect.Top, splitPosition - info.rect.Left, info.rect.Height);
                    high = new Rect(splitPosition, info.rect.Top, info.rect.Right - splitPosition, info.rect.Height);
                }
                else
                {
                    double splitPosition = info.rect.Top + 0.5 * info.rect.Height;
                    split = Partition(i => spanIntervals[i].End, intersectedIndexes, splitPosition, info.position, info.position + info.count - 1);
                    low = new Rect(info.rect.Left, info.rect.Top, info.rect.Width, splitPosition - info.rect.Top);
                    high = new Rect(info.rect.Left, splitPosition, info.rect.Width, info.rect.Bottom - splitPosition);
                }

                // countLow is the number of spans at or below the midpoint, and a half with no
                // spans is not queued. Each split halves one side, so a run that never separates
                // still stops once that side drops under resolution.
                int countLow = split - info.position;
                int countHigh = info.count - countLow;

                if (countLow > 0)
                {
                    double lowX = low.Left + 0.5 * low.Width;
                    double lowY = low.Top + 0.5 * low.Height;
                    double priorityLow = RectUtil.GetArea(low) / MathUtil.Hypot(lowX - zoomWindow.Left, lowY - zoomWindow.Top);
                    pq.Enqueue(new PositionInfo()
                    {
                        rect = low,
                        position = info.position,
                        count = countLow
                    }, priorityLow);
                }

                if (countHigh > 0)
                {
                    double highX = high.Left + 0.5 * high.Width;
                    double highY = high.Top + 0.5 * high.Height;
                    double priorityHigh = RectUtil.GetArea(high) / MathUtil.Hypot(highX - zoomWindow.Left, highY - zoomWindow.Top);
                    pq.Enqueue(new PositionInfo()
                    {
                        rect = high,
                        position = info.position + countLow,
                        count = countHigh
                    }, priorityHigh);
                }
            }

            return visibleIndexes;
        }

        #endregion // Class methods

        #endregion // Axis override methods
    }

    #region Private Classes
    /// <summary>
    /// One span found by AddItemSpans. Index is its position in the series' item source or
    /// EventEntries and is used to fetch or build its entry.
    /// </summary>
    internal class SpanInfo
    {
        public TimelineSeries Series;
        public int Index;
        public double Start;
        public double End;
    }

    /// <summary>
    /// A queued cell of GetVisibleSpanIndexes: rect bounds it in (Start, End) space, and position
    /// and count give its run within intersectedIndexes.
    /// </summary>
    internal class PositionInfo
    {
        public Rect rect;
        public int position;
        public int count;
    }
    #endregion
}
