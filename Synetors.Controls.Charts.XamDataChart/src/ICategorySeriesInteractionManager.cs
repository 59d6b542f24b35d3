/*
 * Maps a world point to items, item indices and highlighting info for category series; every call
 * takes the target series explicitly.
 */
using Synetors.Controls.Charts.Util;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// The manager for all the mouse interaction made upon the CategoryChart.
    /// </summary>
    [ObfuscationPrefix("b$")]
    interface ICategorySeriesInteractionManager
    {
        #region GetItem

        object GetItem(Series target, Point world);

        #endregion

        #region GetItemIndex

        int GetItemIndexSorted(Series target, Point world);

        #endregion

        #region GetExactItemIndex

        /// <summary>
        /// Returns a double, so a point between categories can yield a fractional index, unlike
        /// GetItemIndexSorted.
        /// </summary>
        double GetExactItemIndex(Series target, Point world);

        #endregion

        int GetSortingCategoryBucketIndex(Series target, List<double[]> buckets, Point world);

        HighlightingInfo GetSpecificMarkerHighlightingInfo(Series target, List<Marker> markers, int startBucket, int bucketSize, List<double[]> buckets, object item, Point world, HighlightingInfo prevValue);
        /// <summary>
        /// Both highlighting lookups take the previous HighlightingInfo and return a new one,
        /// letting the caller carry state between calls.
        /// </summary>
        HighlightingInfo GetSpecificHighlightingInfo(Series target, List<double[]> buckets, List<double> frameIndexes, int firstBucket, int lastBucket, int bucketSize, object item, Point world, HighlightingInfo prevValue);
    }

}
