/*
 * Another implementation of IRespondentWeightingProvider, taking a respondent id and a
 * cancellation token like the other providers.
 */
using BRASATEC.Data.Abstractions;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Weighting
{
    public class UtilityRunRespondentWeighting : IRespondentWeightingProvider
    {
        public Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }
    }

}
