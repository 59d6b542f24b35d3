namespace BRASATEC.Application
{
    /// <summary>
    /// A progress display that a long task drives: Begin, positions between the parameters'
    /// minimum and maximum, End. The task polls CheckForCancel when cancelling is enabled.
    /// </summary>
    public interface IProgressMeter
    {
        void Begin();

        void End();

        void EnableVisualProgress(bool bEnable);

        /// <summary>
        /// Returns whether cancelling was enabled before.
        /// </summary>
        bool EnableCancel(bool bEnable);

        void SetParameters(int iMin, int iMax, int iIncrement = 1);

        void SetPosition(int iPosition, string strMsg = "");

        void IncrementPosition(string strMsg = "");

        bool CheckForCancel();
    }
}
