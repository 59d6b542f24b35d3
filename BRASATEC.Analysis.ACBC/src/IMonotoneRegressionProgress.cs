/*
 * Callbacks for a monotone regression to show, update and hide progress and poll for cancel.
 */
namespace BRASATEC.Analysis.ACBC {
    public interface IMonotoneRegressionProgress {
        void ShowProgress();
        void AddMessage(string strText, double dProgress);
        bool CheckForCancel();
        void HideProgress();
    }
}
