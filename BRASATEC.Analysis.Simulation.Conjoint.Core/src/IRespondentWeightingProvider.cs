/*
 * Declares an asynchronous, cancellable lookup of a nullable weight for a respondent identifier.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public interface IRespondentWeightingProvider
    {
        Task<double?> GetWeightAsync(string id, CancellationToken cancellationToken);
    }
}
