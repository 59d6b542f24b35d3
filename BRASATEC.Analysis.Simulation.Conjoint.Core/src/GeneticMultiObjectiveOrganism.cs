/*
 * Gives a multi-objective organism a random GUID identity and direct access to its evaluation's
 * scores, which throws while no evaluation is set.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System;
  using System.Linq;

  internal class GeneticMultiObjectiveOrganism : GeneticOrganism<GeneticMultiObjectiveEvaluation>,
      IDominationRankObjectivesProvider {
    public double[] ObjectiveScores {
      get {
        if (Evaluation==null) throw new Exception("The evaluation is null");
        return Evaluation.Scores;
      }
    }

    public string ID { get; private set; } = Guid.NewGuid().ToString();

    public override string ToString() {
      // Falls back to the ID alone, since ObjectiveScores would throw here.
      if (Evaluation==null) return ID ?? "";
      return string.Format("{0},[{1}],{2},{3:F3}", ID, string.Join(",", ObjectiveScores.Select(x => x.ToString("F3"))),
          Evaluation.Rank, Evaluation.CrowdingDistance);
    }
  }
}
