/*
 * Fallback provider for when no demographics are selected. Every respondent gets a one-column row
 * holding only a true Total flag, which matches the single Total label.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Segmentation
{
    [ExcludeFromCodeCoverage]
    public class DefaultSegmentProvider: ISegmentationProvider
    {
        public Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken) => Task.FromResult<IList<string>>(new[] { SegmentationProviderConstants.TotalColumnLabel });

        public Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken) => Task.FromResult(new[] { true });
    }
}
