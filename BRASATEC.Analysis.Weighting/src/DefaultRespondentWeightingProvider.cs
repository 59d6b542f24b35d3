/*
 * Supplies a constant weight of 1 for every respondent as an already completed task, ignoring the
 * id and cancellation token and doing no lookup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Weighting
{
    public class DefaultRespondentWeightingProvider : IRespondentWeightingProvider
    {
        private readonly double? _weight = 1;

        #region IRespondentWeightingProvider Members

        public Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken)
        {
            return Task.FromResult(_weight);
        }

        #endregion IRespondentWeightingProvider Members
    }
}
