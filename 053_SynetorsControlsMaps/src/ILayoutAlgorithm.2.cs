namespace Synetors.Controls.Maps
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the contract implemented by all algorithms for graph layouts.
    /// </summary>
    internal interface ILayoutAlgorithm
    {
        #region Methods

        /// <summary>
        /// Computes locations of the specified full nodes number, based on the specified input nodes.
        /// </summary>
        /// <param name="nodes">The original nodes.</param>
        /// <param name="nodesNumber">The number of nodes to lay out.</param>
        /// <param name="initializeInitialLocations">Initializes the initial locations.</param>
        void ComputeLocations(List<NetworkNodeNode> nodes, int nodesNumber, bool initializeInitialLocations);

        /// <summary>
        /// Computes graph layout based on the specified input nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        void ComputeLocations(List<NetworkNodeNode> nodes);

        #endregion Methods
    }
}
