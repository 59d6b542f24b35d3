/*
 * Counts how many attribute level combinations the design constraints prohibit. PerformAnalysis
 * enumerates the combinations in parallel, maps level indexes to level values, checks each
 * combination with the constraints manager, and tallies prohibited ones with interlocked counters.
 * Cancellation and other exceptions are returned as a Cancelled or Error result instead of being
 * thrown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Shared.CombinationEnumerator;
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class ProhibitionImpactAnalysis
    {
        private readonly IAttributeTable _attributeTable;
        private readonly DesignConstraintsManager _designConstraintsManager;

        public ProhibitionImpactAnalysis(IAttributeTable attributeTable, DesignConstraintsManager designConstraintsManager)
        {
            _attributeTable = attributeTable;
            _designConstraintsManager = designConstraintsManager;
        }

        public OperationResult<ProhibitionImpactAnalysisResultModel> PerformAnalysis(IProgress<ProgressUpdate> progress, CancellationToken cancellationToken, int maxDegreeOfParallelism = -1)
        {
            try
            {
                // The level count of each attribute, in table order, which the enumerator uses as
                // the range of each index.
                var levelsPerAttribute = _attributeTable.Select(x => x.Count).ToArray();
                long totalCombinations = Convert.ToInt64(CombinationEnumerator<int>.GetTotalCombinations(levelsPerAttribute));
                long completed = 0, prohibitedCount = 0;

                var combos = CombinationEnumerator<int>.Create(levelsPerAttribute).GetCombinations();

                // A maxDegreeOfParallelism of -1 leaves the thread count unbounded; the token
                // stops new combinations from being scheduled once cancellation is requested.
                Parallel.ForEach(combos, new ParallelOptions() { MaxDegreeOfParallelism = maxDegreeOfParallelism, CancellationToken = cancellationToken }, (combo) =>
                {
                    // The enumerator yields zero-based level indexes, while the constraint check
                    // takes level values, so 0,2 becomes the first level's value and the third's.
                    var attInput = combo.Select((x, a) => _attributeTable[a].GetLevelValues()[x]).ToArray();

                    // Each combination is checked as a design with a single row.
                    var evalResult = _designConstraintsManager.IsProhibited(new double[][] { attInput });

                    // Interlocked because many loop bodies update the counters at once.
                    if (evalResult.Status == DesignConstraintViolationResultStatus.Prohibited)
                        Interlocked.Increment(ref prohibitedCount);

                    if (progress != null)
                    {
                        // completed advances only when progress is reported and plays no part in
                        // the result.
                        Interlocked.Increment(ref completed);
                        // Reports come from worker threads, so they may arrive out of order.
                        progress.Report(new ProgressUpdate((double)completed / totalCombinations, $"Finished {completed} of {totalCombinations} combinations..."));
                    }
                });

                // Catches a cancellation that arrives as the loop finishes, so that it yields
                // Cancelled rather than Success.
                cancellationToken.ThrowIfCancellationRequested();

                var result = new ProhibitionImpactAnalysisResultModel()
                {
                    TotalCombinations = totalCombinations,
                    ProhibitedCombinations = prohibitedCount
                };

                return new OperationResult<ProhibitionImpactAnalysisResultModel>(OperationResultStatus.Success, null, result);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<ProhibitionImpactAnalysisResultModel>(OperationResultStatus.Cancelled, null, null);
            }
            catch (Exception exc)
            {
                // Any other failure is returned as Error with the exception's message.
                return new OperationResult<ProhibitionImpactAnalysisResultModel>(OperationResultStatus.Error, exc.Message, null);
            }
        }
    }
}
