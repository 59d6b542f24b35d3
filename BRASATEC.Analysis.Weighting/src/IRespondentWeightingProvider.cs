/*
 * Asynchronous lookup of a respondent's weight by id; the result is nullable, so a respondent can
 * have no weight.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Weighting
{
    public interface IRespondentWeightingProvider
    {
        Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken);
    }
}
