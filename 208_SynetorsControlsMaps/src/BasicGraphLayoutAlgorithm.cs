using System;
using System.Collections.Generic;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Base for layouts that start from scattered positions. KSquared is not updated when K is set
    /// here.
    /// </summary>
    internal abstract class BasicGraphLayoutAlgorithm : ILayoutAlgorithm
    {
        #region Abstract methods
        public abstract void ComputeLocations(List<NetworkNodeNode> nodes, int nodesNumber, bool initializeInitialLocations);
        #endregion
        #region Public properties
        /// <summary>
        /// Desired edge length
        /// </summary>
        public float K { get; set; }
        
        /// <summary>
        /// Desired device's height
        /// </summary>
        public float Height { get; set; }
        
        /// <summary>
        /// Desired device's width
        /// </summary>
        public float Width { get; set; }
        
        /// <summary>
        /// The number of iterations
        /// </summary>
        public int Iterations { get; set; }
        
        /// <summary>
        /// Use random layout
        /// </summary>
        public bool IsLayoutRandom { get; set; }
        #endregion
        #region Internal properties
        internal float KSquared { get; set; }
        #endregion
        /// <summary>
        /// Computes nodes locations for a <paramref name="nodes"/> collection.
        /// </summary>
        /// <param name="nodes">List of nodes</param>
        public virtual void ComputeLocations(List<NetworkNodeNode> nodes)
        {
            // Passes the list's own count and always asks for fresh start positions.
            ComputeLocations(nodes, nodes.Count, true);
        }
        /// <summary>
        /// Initializes nodes's initial locations.
        /// </summary>
        /// <param name="nodes">List of nodes</param>
        /// <param name="nodesNumber">Number of nodes</param>
        protected void InitializeNodeLocations(List<NetworkNodeNode> nodes, int nodesNumber)
        {
            // The node count is the seed, so two runs over the same number of nodes get the same
            // start positions unless IsLayoutRandom is set.
            var random = GetRandomGenerator(nodesNumber);
            foreach (NetworkNodeNode node in nodes)
            {
                // NextDouble is in [0, 1), so X falls in [double.Epsilon, Width). With Width 800
                // and a draw of 0.25, X is 200. A zero draw, or a zero or negative Width, gives
                // double.Epsilon, so coordinates are never zero or negative.
                node.X = Math.Max(double.Epsilon, random.NextDouble() * Width);
                node.Y = Math.Max(double.Epsilon, random.NextDouble() * Height);
            }
        }
        /// <summary>
        /// Gets a <see cref="Random"/> instance.
        /// </summary>
        /// <param name="seed">A number used to calculate a starting value for the pseudo-random number sequence.</param>
        /// <returns>A <see cref="Random"/> instance.</returns>
        private Random GetRandomGenerator(int seed)
        {
            // new Random() is seeded from the clock, so start positions differ between runs.
            return this.IsLayoutRandom ? new Random() : new Random(seed);
        }
    }
}
