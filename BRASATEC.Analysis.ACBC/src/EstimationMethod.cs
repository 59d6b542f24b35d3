/*
 * Names the three estimation methods: HB, monotone regression and logit.
 */
namespace BRASATEC.Analysis.ACBC {
    public enum EstimationMethod {
        HB,
        MonotoneRegression,
        Logit,
    };
}
