/*
 * Callbacks for a logit run to show, update and hide progress and poll for cancel.
 */
namespace BRASATEC.Analysis.ACBC {
    public interface ILogitProgress {
        void ShowProgress();
        void AddMessage(string strText, double dProgress);
        bool CheckForCancel();
        void HideProgress();
    }
}
