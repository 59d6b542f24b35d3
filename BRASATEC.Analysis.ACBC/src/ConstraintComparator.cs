/*
 * Lists the two directions a constraint can compare in: less than or greater than.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum ConstraintComparator {
        LessThan,
        GreaterThan
    };
}
