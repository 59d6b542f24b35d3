/*
 * Plain holder of an ID and its objective scores, which any caller can set.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class SimpleObjectiveScoresInfo : IDominationRankObjectivesProvider
    {
        public string ID { get; set; }
        public double[] ObjectiveScores { get; set; }
    }
}
