using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Abstractions
{
    /// <summary>
    /// Anything that holds respondents: their ids, in the provider's order.
    /// </summary>
    public interface IRespondentIdsProvider
    {
        Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken);
    }
}
