/*
 * Callbacks an interaction search uses to show progress messages, add reports with fit statistics
 * and a grid, add charts, and poll for cancel.
 */
namespace BRASATEC.Analysis.ACBC {
    public interface IInteractionSearchProgress {
        void ShowProgress();
        void AddMessage(string strText, double dProgress);
        void AddReport(string strTitle, int iNumParameters, double dLogLikelihood, double dChiSq, double dPValue, double dPctCert, ReportGridData reportgrid);
        void AddChart(InteractionSearchChart chart);
        bool CheckForCancel();
    }
}
