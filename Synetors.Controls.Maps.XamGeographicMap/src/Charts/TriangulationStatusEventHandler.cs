namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Handles notifications about the progress of a triangulation.
    /// </summary>
    /// <param name="sender">The source of the notification.</param>
    /// <param name="args">The status information.</param>
    public delegate void TriangulationStatusEventHandler(object sender, TriangulationStatusEventArgs args);
}
