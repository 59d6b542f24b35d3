namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// What the convergence graph shows each iteration: the current mean betas, or their running
    /// average.
    /// </summary>
    public enum GraphData
    {
        Current,
        Average
    }
}
