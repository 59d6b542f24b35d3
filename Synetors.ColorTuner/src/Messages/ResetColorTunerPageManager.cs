namespace Synetors.ColorTuner.Messages
{
    /// <summary>
    /// Published to return the tool window to its projects page and reload the projects.
    /// </summary>
    public class ResetColorTunerPageManager
    {
    }
}
