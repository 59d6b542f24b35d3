/*
 * Streams utility records asynchronously; the segment and weight variables default to null, and
 * each streamed record holds a segment value and a nullable weight value.
 */
using BRASATEC.Analysis.Abstractions;
using System.Collections.Generic;
using System.Threading;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityRecordProvider
    {
        IAsyncEnumerable<UtilityRecord2> GetUtilityRecordsAsync(SegmentVariable segmentVariable = null, WeightVariable weightVariable = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
