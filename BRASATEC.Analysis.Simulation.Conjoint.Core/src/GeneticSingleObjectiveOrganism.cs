/*
 * An organism whose evaluation is one nullable number, null until assigned.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  internal class GeneticSingleObjectiveOrganism : GeneticOrganism<double?> {}
}
