/*
 * Groups series values into buckets by index and reports which bucket range and size are in
 * effect.
 */
using Synetors.Collections;
using Synetors;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    [SwiftClassBoundInterface]
    internal interface IBucketizer
    {
        [KotlinClientName("getBucketizerBucket")]
        double[] GetBucket(int index);
        [KotlinClientName("getBucketizerBucketWithoutUnknowns")]
        double[] GetBucketWithoutUnknowns(int index);
        [KotlinClientName("getBucketizerErrorBucket")]
        double GetErrorBucket(int index, IFastItemColumn<double> column);
        /// <summary>
        /// All four values come back through out parameters, so one call gives the first and last
        /// bucket, size and resolution.
        /// </summary>
        [KotlinClientName("getBucketizerBucketInfo")]
        void GetBucketInfo(out int firstBucket, out int lastBucket, out int bucketSize, out double resolution);
    }
}
