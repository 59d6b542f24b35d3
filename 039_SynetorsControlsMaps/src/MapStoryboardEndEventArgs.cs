namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows.Automation.Peers;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Synetors.Collections;
    using Matrix = System.Windows.Media.Matrix;

    /// <summary>
    /// Represents a map storyboard end event.
    /// </summary>
    internal class MapStoryboardEndEventArgs : EventArgs
    {
    }
}
