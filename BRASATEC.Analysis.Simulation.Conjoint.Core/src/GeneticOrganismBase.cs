/*
 * Makes an organism's identity its chromosome array: two organisms are equal when their genes
 * match in order, and every typed or object Equals ends in that comparison.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System;
  using System.Collections.Generic;
  using System.Linq;

  internal abstract class GeneticOrganismBase : IEqualityComparer<GeneticOrganismBase>, IEquatable<GeneticOrganismBase> {
    public double[] Chromosomes { get; set; }

    public override bool Equals(object obj) {
      if (!(obj is GeneticOrganismBase)) return false;
      var organism = (GeneticOrganismBase) obj;
      return
          Equals(organism);
    }

    public override int GetHashCode() {
      // The hash is 47 times the product of all genes, modulo int.MaxValue: genes {2, 3} give 282,
      // and any zero gene gives 0.
      var n = 47.0;
      foreach (var x in Chromosomes) {
        n *= x;
      }
      return Convert.ToInt32(n%int.MaxValue);
    }

    public bool Equals(GeneticOrganismBase x, GeneticOrganismBase y) {
      return x.Chromosomes.SequenceEqual(y.Chromosomes);
    }

    public int GetHashCode(GeneticOrganismBase obj) {
      return obj.GetHashCode();
    }

    public bool Equals(GeneticOrganismBase other) {
      return Equals(this, other);
    }
  }
}
