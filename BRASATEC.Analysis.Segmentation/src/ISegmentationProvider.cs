/*
 * Contract for segment labels and per-respondent flag rows, where flag i belongs to label i.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Segmentation
{
    public interface ISegmentationProvider
    {
        Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken);
        Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken);
    }
}
