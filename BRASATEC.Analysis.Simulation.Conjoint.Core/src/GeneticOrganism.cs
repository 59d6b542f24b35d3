/*
 * Attaches an evaluation of any type to an organism and forwards its typed equality and hashing to
 * the base class, so organisms are equal when their chromosome arrays match element by element.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System;
  using System.Collections.Generic;

  internal class GeneticOrganism<T> : GeneticOrganismBase, IEqualityComparer<GeneticOrganism<T>>, IEquatable<GeneticOrganism<T>> {
    public T Evaluation { get; set; }

    public bool Equals(GeneticOrganism<T> x, GeneticOrganism<T> y) {
      return base.Equals(x, y);
    }

    public int GetHashCode(GeneticOrganism<T> obj) {
      return base.GetHashCode(obj);
    }

    public bool Equals(GeneticOrganism<T> other) {
      return base.Equals(this, other);
    }
  }
}
