using System.ComponentModel;

namespace Synetors
{
    /// <summary>
    /// Specifies the current animation state for a graph during highlighting operations.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum HighlightState
    {
        /// <summary>
        /// The item is hidden.
        /// </summary>
        Hidden,

        /// <summary>
        /// The item is not yet shown but will become shown.
        /// </summary>
        StartShowing,

        /// <summary>
        /// The item is becoming shown but is not shown yet.
        /// </summary>
        Showing,

        /// <summary>
        /// The item is shown.
        /// </summary>
        Shown,

        /// <summary>
        /// The item is not yet hidden but will become hidden.
        /// </summary>
        StartHiding,

        /// <summary>
        /// The item is becoming hidden but is not fully hidden yet.
        /// </summary>
        Hiding
    }
}
