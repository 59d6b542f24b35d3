/*
 * Hit-testing and highlight geometry for horizontal anchored category series: marker bounds, area
 * hit tests and high and low stroke segments near a position.
 */
using Synetors.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    [ObfuscationPrefix("d$")]
    interface IHorizontalAnchoredCategorySeriesInteractionManager
    {
        Rect GetSeriesValueMarkerBoundingBox(Series target, List<Point> markers, Point world, Func<int, Rect> getMarkerBoundingBox);
        /// <summary>
        /// isFinger is passed so touch and pointer input can be told apart.
        /// </summary>
        bool TestAreaOver(Series target, NumericAxisBase valueAxis, Point position, Point snapPosition, bool isFinger);
        Point[][] GetHighStrokeSegments(Series target, List<double[]> buckets, int bucketSize, int firstBucket, Point position);
        Point[][] GetLowStrokeSegments(Series target, List<double[]> buckets, int bucketSize, int firstBucket, Point position);
    }
}
