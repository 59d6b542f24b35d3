using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a render manager for Radial series such as <see cref="Synetors.Controls.Charts.DoughnutChart"/> and <see cref="Synetors.Controls.Charts.PieChart"/> controls.
    /// </summary>
    [WidgetIgnoreDepends("MarkerSeries")]
    [WidgetIgnoreDepends("RadialBase")]
    [WidgetIgnoreDepends("CategoryAxisBase")]
    [WidgetIgnoreDepends("CategoryDateTimeXAxis")]
    public class RadialSeriesRenderManager : SeriesRenderManager
    {
        /// <summary>
        /// The number of data points covered by a radial pie bucket.
        /// </summary>
        public int BucketSize;
        /// <summary>
        /// The index into the bucket where the item at position 0 falls.
        /// </summary>
        public int FirstBucket;
        /// <summary>
        /// Gets the marker style override arguments.
        /// </summary>
        public AssigningRadialMarkerStyleEventArgs RadialMarkerOverrideArgs;
        /// <summary>
        /// Gets the series style override arguments.
        /// </summary>
        public AssigningRadialStyleEventArgs RadialOverrideArgs;
        /// <summary>
        /// Creates the radial marker override event arguments.
        /// </summary>
        protected override AssigningSeriesStyleEventArgsBase CreateMarkerOverrideArgs()
        {
            // The typed reference lets radial code reach the marker args without a cast.
            this.RadialMarkerOverrideArgs = new AssigningRadialMarkerStyleEventArgs();
            return this.RadialMarkerOverrideArgs;
        }
        /// <summary>
        /// Creates the series override event arguments.
        /// </summary>
        protected override AssigningSeriesShapeStyleEventArgsBase CreateShapeStyleOverrideArgs()
        {
            // The typed reference lets radial code reach the shape style args without a cast.
            this.RadialOverrideArgs = new AssigningRadialStyleEventArgs();
            return this.RadialOverrideArgs;
        }
        /// <summary>
        /// Sets up the initial render settings on the render manager.
        /// </summary>
        /// <param name="source">Reference to the <see cref="Synetors.Controls.Charts.Series"/> that the render manager will be working on.</param>
        /// <param name="shouldOverrideMarkerStyle">Whether to fire the assigning marker style event.</param>
        /// <param name="getItems">Function used to lookup the item sources objects for the marker series.</param>
        /// <param name="size">The number of data points covered by a radial pie bucket.</param>
        /// <param name="first">The index into the bucket where the item at position 0 falls.</param>
        public void InitRadialMarkerRenderSettings(MarkerSeries source,
            bool shouldOverrideMarkerStyle, GetCategoryItemsHandler getItems,
            int size, int first)
        {
            // These are stored before the base init so the bucket layout matches this render pass.
            BucketSize = size;
            FirstBucket = first;
            this.InitMarkerRenderSettings(source, shouldOverrideMarkerStyle, getItems);
        }
        /// <summary>
        /// Sets up the initial render settings on the render manager.
        /// </summary>
        /// <param name="source">Reference to the <see cref="Synetors.Controls.Charts.Series"/> that the render manager will be working on.</param>
        /// <param name="shouldOverrideRadialStyle">Whether to fire the style override event.</param>
        /// <param name="getItems">Function used to lookup the item sources objects for the series.</param>
        /// <param name="size">The number of data points covered by a radial pie bucket.</param>
        /// <param name="first">The index into the bucket where the item at position 0 falls.</param>
        public void InitRadialRenderSettings(Series source,
            bool shouldOverrideRadialStyle, GetCategoryItemsHandler getItems,
            int size, int first)
        {
            BucketSize = size;
            FirstBucket = first;
            this.InitRenderSettings(source, shouldOverrideRadialStyle, getItems);
        }
        /// <summary>
        /// Returns the start and end indicies of a bucket.
        /// </summary>
        protected internal int[] GetBucketBounds(int count, int bucket)
        {
            int size = BucketSize;
            // Clamping here keeps the start on the last point when the bucket number is past the
            // data.
            int start = Math.Min(bucket * size, count - 1);
            int end = Math.Min(start + size - 1, count - 1);
            int first = FirstBucket;
            // When the start, shifted by FirstBucket whole buckets, passes the last point, the bucket
            // wraps to the front and the shift is dropped. With count 10, size 2 and FirstBucket
            // 1, bucket 4 gives start 8, 8 + 1*2 = 10 > 9, so start becomes 10 - 10 = 0 and the
            // result is [0, 1].
            if (start + FirstBucket * size > count - 1)
            {
                start = start + FirstBucket * size - count;
                end = Math.Min(start + size - 1, count - 1);
                first = 0;
            }
            // Without wrapping, the start and end move forward by FirstBucket whole buckets. With
            // count 10, size 2 and FirstBucket 1, bucket 0 gives [2, 3] and bucket 1 gives [4, 5].
            // Both ends are clamped to count - 1, so they never pass the last point.
            return new int[] {
                Math.Min(start + first*size, count-1),
                Math.Min(end + first*size, count-1)
            };
        }
        /// <summary>
        /// Fills in the data bounds on the passed in style override event args.
        /// </summary>
        /// <param name="args">The <see cref="AssigningSeriesStyleEventArgsBase"/> object to fill in.</param>
        /// <param name="isSorting">Whether this request is for an indexing pass.</param>
        /// <param name="currentIndex">The current data bucket being rendered.</param>
        /// <param name="buckets">The current buckets being rendered.</param>
        /// <param name="valueCount">The number of data points in the series.</param>
        /// <param name="categoryAxis">A reference to the axis the series is anchored on.</param>
        /// <param name="axisParams">Chart scaling parameters.</param>
        /// <param name="isThumbnail">Whether this is a rendering pass for a scale.</param>
        /// <param name="isMarker">Whether the series is a marker series.</param>
        public void PopulateArgsBounds(AssigningSeriesStyleEventArgsBase args, bool isSorting, List<double[]> buckets,
            int currentIndex, int valueCount, CategoryAxisBase categoryAxis, ScalerParams axisParams, bool isThumbnail, bool isMarker)
        {
            // An index of -1 asks for the whole series, so the bounds cover every point from 0 to
            // valueCount - 1.
            if (currentIndex == -1)
            {
                args.HasDateRange = false;
                args.StartIndex = 0;
                args.EndIndex = valueCount - 1;
                return;
            }
            // A marker stands for one data point, so the range is that index alone. HasDateRange
            // is left as it was.
            if (isMarker)
            {
                args.StartIndex = currentIndex;
                args.EndIndex = currentIndex;
                return;
            }
            // Other series map the index through the bucket layout set by the Init methods.
            int[] bounds = GetBucketBounds(valueCount, currentIndex);
            args.HasDateRange = false;
            args.StartIndex = bounds[0];
            args.EndIndex = bounds[1];
        }
    }
}
