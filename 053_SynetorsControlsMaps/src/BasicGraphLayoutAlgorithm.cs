/*
 * Holds the settings shared by graph layout algorithms and the random scattering of nodes before a
 * layout runs. Subclasses implement the three-argument ComputeLocations. The one-argument overload
 * forwards to it with the list's count and a request to scatter first. InitializeNodeLocations
 * places each node at a random point in the Width by Height area.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    #region BasicGraphLayoutAlgorithm

    internal abstract class BasicGraphLayoutAlgorithm : ILayoutAlgorithm
    {
        #region Abstract Methods

        public abstract void ComputeLocations( List<NetworkNodeNode> nodes, int nodesNumber, bool initializeInitialLocations );
        #endregion // Abstract Methods

        #region Properties

        public float K
        {
            get;
            set;
        }

        public float Height
        {
            get;
            set;
        }

        public float Width
        {
            get;
            set;
        }

        public int Iterations
        {
            get;
            set;
        }

        public bool IsLayoutRandom
        {
            get;
            set;
        }

        /// <summary>
        /// Not derived here; a subclass has to set it before it is read, as FruchtermanReingold
        /// does with K * K just ahead of its force loops.
        /// </summary>
        internal float KSquared
        {
            get;
            set;
        }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Always passes true, so any X and Y already on the nodes are replaced by random starting
        /// points.
        /// </summary>
        public virtual void ComputeLocations( List<NetworkNodeNode> nodes )
        {
            ComputeLocations( nodes, nodes.Count, true );
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Each coordinate is floored at double.Epsilon, so no node starts at exactly zero. With
        /// IsLayoutRandom off and the same nodesNumber, repeated calls give identical starting
        /// positions.
        /// </summary>
        protected void InitializeNodeLocations( List<NetworkNodeNode> nodes, int nodesNumber )
        {
            Random generator = GetRandomGenerator( nodesNumber );
            foreach ( NetworkNodeNode node in nodes )
            {
                node.X = Math.Max(double.Epsilon, generator.NextDouble() * Width);
                node.Y = Math.Max(double.Epsilon, generator.NextDouble() * Height);
            }
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Seeding with the node count makes layouts of equal-sized lists repeatable, while
        /// IsLayoutRandom switches to an unseeded generator so each run differs.
        /// </summary>
        private Random GetRandomGenerator( int seed )
        {
            if ( IsLayoutRandom )
            {
                return new Random();
            }

            return new Random( seed );
        }

        #endregion // Private Methods
    }
    #endregion // BasicGraphLayoutAlgorithm
}
