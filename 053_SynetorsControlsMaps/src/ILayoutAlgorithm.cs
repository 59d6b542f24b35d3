/*
 * Declares the two layout entry points: one takes a count and whether to scatter nodes first; the
 * other needs only the list.
 */
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    #region ILayoutAlgorithm

    internal interface ILayoutAlgorithm
    {
        #region Methods

        void ComputeLocations( List<NetworkNodeNode> nodes, int nodesNumber, bool initializeInitialLocations );
        void ComputeLocations( List<NetworkNodeNode> nodes );

        #endregion // Methods
    }
    #endregion // ILayoutAlgorithm
}
