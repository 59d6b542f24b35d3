/*
 * Exposes one set of utilities per respondent: the utility type and counts are properties, and
 * each respondent's record is fetched by ID, with cancellation optional.
 */
using BRASATEC.Analysis.Abstractions;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityProvider : IRespondentIdsProvider
    {
        UtilityType UtilityType { get; }

        int UtilityCount { get; }

        int RespondentCount { get; }

        Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default(CancellationToken));
    }
}
