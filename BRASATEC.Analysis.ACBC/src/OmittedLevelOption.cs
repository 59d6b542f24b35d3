/*
 * The choices for which levels, if any, are left out of a logit model.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum OmittedLevelOption {
        NoLevelsOmitted,
        LevelsOmitted,
        WorstLevelsOmitted,
        NotAvailableOmitted
    }
}
