/*
 * Reads sampled utilities: the metadata gives the draw count, and each draw is fetched by
 * respondent ID and draw number as one utility record.
 */
using BRASATEC.Analysis.Abstractions;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityDrawsProvider : IRespondentIdsProvider
    {
        Task<UtilityDrawsProviderMetaData> GetProviderMetaDataAsync(CancellationToken cancellationToken);

        Task<UtilityRecord> GetDrawAsync(string id, int draw, CancellationToken cancellationToken);
    }
}
