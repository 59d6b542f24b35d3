/*
 * Holds one organism's objective scores, its domination rank and the crowding-distance factors
 * gathered for it. It orders evaluations so that the better one compares greater: lower rank
 * first, then larger average crowding distance, then the shared score comparer. SetObjectives must
 * run before any tie reaches that static comparer.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System;
  using System.Linq;
  using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

  internal class GeneticMultiObjectiveEvaluation : IComparable<GeneticMultiObjectiveEvaluation> {
    private static ObjectivesComparer _scorecomparer;

    public double[] Scores { get; set; }

    public static void SetObjectives(IList<ObjectiveFunction> objectives) {
      _scorecomparer = new ObjectivesComparer(objectives);
    }

    public double CrowdingDistance {
      get { return _crowdingdistancefactors.Any() ? _crowdingdistancefactors.Average() : 0; }
    }

    public void AddCrowdingDistanceFactor(double value) {
      _crowdingdistancefactors.Add(value);
    }

    public double MatingProbability {
      // Rank defaults to int.MaxValue, so an unranked evaluation gets almost zero; rank 2 with
      // distance 0.6 gives 0.3.
      get { return CrowdingDistance/Rank; }
    }

    public int Rank { get; set; } = int.MaxValue;

    public int CompareTo(GeneticMultiObjectiveEvaluation other) {
      if (Rank<other.Rank) return 1;
      if (Rank>other.Rank) return -1;
      if (CrowdingDistance>other.CrowdingDistance) return 1;
      if (CrowdingDistance<other.CrowdingDistance) return -1;
      return _scorecomparer.Compare(Scores, other.Scores);
    }

    private readonly List<double> _crowdingdistancefactors = new List<double>();
  }
}
