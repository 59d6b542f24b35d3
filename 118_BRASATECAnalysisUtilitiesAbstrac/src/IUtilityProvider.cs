using BRASATEC.Analysis.Abstractions;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IUtilityProvider : IRespondentIdsProvider
    {
        Task<UtilityProviderMetaData> GetProviderMetaDataAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns one respondent's scores by id; the ids to ask for come from the inherited
        /// IRespondentIdsProvider.
        /// </summary>
        Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken);
    }
}
