/*
 * The four outcomes a logit run reports: success, no convergence, ill-conditioned or canceled.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum LogitResult {
        Success,
        DidNotConverge,
        IllConditioned,
        Canceled,
    }
}
