using System.Windows.Input;
using Synetors.Controls.Maps;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Defines the parameters that are passed to the <see cref="XamNetworkNode.MouseWheel"/> event.
    /// </summary>
    public class NetworkNodeMouseWheelEventArgs : NetworkNodeEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkNodeMouseWheelEventArgs"/> class.
        /// </summary>
        /// <param name="nodeControl">The network node control that received the mouse wheel event.</param>
        /// <param name="e">The event arguments associated with the mouse event.</param>
        #region Constructor
        public NetworkNodeMouseWheelEventArgs(NetworkNodeNodeControl nodeControl, MouseWheelEventArgs e)
            : base(nodeControl)
        {
            // Stored as passed, not copied, so handlers read the same wheel delta, position and
            // Handled flag the control received.
            this.MouseEventArgs = e;
        }
        #endregion

        /// <summary>
        /// Gets the mouse button event arguments associated with the mouse wheel event.
        /// </summary>
        #region MouseEventArgs
        public MouseWheelEventArgs MouseEventArgs
        {
            get;
            private set;
        }
        #endregion
    }
}
