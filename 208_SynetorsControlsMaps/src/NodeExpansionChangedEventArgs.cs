using System;
using Synetors.Controls.Maps;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Event arguments of a node expansion event.
    /// </summary>
    public class NodeExpansionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Create a new instance of the <see cref="NodeExpansionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        public NodeExpansionChangedEventArgs(NetworkNodeNode node)
        {
            // Not checked for null. Node cannot change after construction.
            Node = node;
        }

        /// <summary>
        /// The node.
        /// </summary>
        public NetworkNodeNode Node { get; private set; }
    }
}
