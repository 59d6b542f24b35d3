/*
 * Orders organisms solely by their chromosome arrays, handing both arrays to a
 * DoubleArrayComparer; evaluations and scores play no part in the order.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
  using BRASATEC.Extensions.Comparers;

  internal class GeneticOrganismComparer : GeneticOrganismBase, IComparer<GeneticOrganismBase>
  {
    private readonly DoubleArrayComparer _comparer = new DoubleArrayComparer(); 
    public int Compare(GeneticOrganismBase x, GeneticOrganismBase y)
    {
      return _comparer.Compare(x.Chromosomes, y.Chromosomes);
    }
  }
}
