/*
 * Declares interaction helpers for anchored category series: scrolling an item into view,
 * measuring a column shape's bounds and finding the item under a world point.
 */
using Synetors.Controls.Charts.Util;
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Charts
{
    [ObfuscationPrefix("c$")]
    interface IAnchoredCategorySeriesInteractionManager
    {
        bool ScrollIntoView(Series target, IFastItemColumn<double> valueColumn, Axis xAxis, Axis yAxis, double offset, object item);

        Rect GetColumnShapeBoundingBox(Series target, Point world, CategoryAxisBase xAxis, NumericAxisBase yAxis, CategoryFrame currentFrame, int bucketSize, int firstBucket, Func<double[], double> getBucketValue);
        /// <summary>
        /// The caller supplies getItemBase, a point-to-item lookup that the implementation receives
        /// alongside the series columns and axes.
        /// </summary>
        object GetItem(Series target, Point world, int bucketSize, IFastItemColumn<double> valueColumn, Axis xAxis, Axis yAxis, bool isNearestY, Func<Point, object> getItemBase);
    }
}
