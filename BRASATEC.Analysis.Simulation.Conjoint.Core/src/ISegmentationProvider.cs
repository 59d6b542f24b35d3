/*
 * Declares asynchronous access to a list of segment labels and, for each respondent identifier, a
 * boolean array of segment flags.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public interface ISegmentationProvider
    {
        Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken);

        Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken);
    }
}
