/*
 * Gives a respondent count and, by index, fills an ID, fit and utility array through ref
 * parameters.
 */
namespace BRASATEC.Analysis.ACBC {
    public interface IMonotoneRegressionUtilities {
        int RespondentCount { get; }
        void GetUtilities(int idx, ref string id, ref double dFit, ref double[] adUtilities);
    }
}
