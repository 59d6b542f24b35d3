namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// The severity of a script check result.
    /// </summary>
    public enum CalvaVelResultStatus
    {
        Success,
        Warning,
        Error,
    }
}
