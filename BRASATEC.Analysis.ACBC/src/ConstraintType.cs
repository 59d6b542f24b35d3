/*
 * Names the two kinds of constraint: on a level or linear zero.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum ConstraintType {
        Level,
        LinearZero,
    };
}
