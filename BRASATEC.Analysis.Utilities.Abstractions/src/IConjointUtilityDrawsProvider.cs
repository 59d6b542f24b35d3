/*
 * Adds to draw-based utility access a call that returns conjoint metadata, which also carries the
 * inherited draw count and base counts.
 */
using BRASATEC.Analysis.Abstractions;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IConjointUtilityDrawsProvider : IUtilityDrawsProvider, IRespondentIdsProvider
    {
        Task<ConjointUtilityDrawsProviderMetaData> GetConjointMetaDataAsync(CancellationToken cancellationToken);
    }
}
