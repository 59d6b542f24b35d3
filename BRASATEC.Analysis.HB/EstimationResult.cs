namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// How an estimation ended. Successful and Cancelled are the older parts' words for OK and
    /// Cancel.
    /// </summary>
    public enum EstimationResult
    {
        OK,
        Successful = OK,
        Cancel,
        Cancelled = Cancel,
        Error
    }
}
