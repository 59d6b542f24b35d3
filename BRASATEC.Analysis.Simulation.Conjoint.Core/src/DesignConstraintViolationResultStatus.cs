/*
 * Three graded outcomes of a design-constraint check, from not prohibited through warning to
 * prohibited.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	public enum DesignConstraintViolationResultStatus
	{
		NotProhibited,
		Warning,
		Prohibited
	}
}
