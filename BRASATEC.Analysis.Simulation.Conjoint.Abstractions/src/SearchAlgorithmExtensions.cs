namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Extensions of the search engine enumeration
    /// </summary>
    public static class SearchAlgorithmExtensions
    {
        /// <summary>
        /// Determines if the algorithm type requires an objective function
        /// </summary>
        /// <param name="algorithm">The algorithm</param>
        /// <returns>true if an objective function is required, false if otherwise</returns>
        public static bool RequiresObjective(this SearchAlgorithm algorithm)
        {
            // Only these three algorithms need an objective; any other value returns false.
            return algorithm is SearchAlgorithm.Exhaustive
                             or SearchAlgorithm.Genetic
                             or SearchAlgorithm.Grid;
        }
    }
}
