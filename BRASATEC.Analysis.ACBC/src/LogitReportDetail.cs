/*
 * The three levels of detail a logit report can use: minimal, standard, full.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum LogitReportDetail {
        Minimal,
        Standard,
        Full,
    }
}
