namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Represents an object that provides persistence for analysis results.
    /// </summary>
    public interface IPersistResultInfo
    {
        /// <summary>
        /// Gets a value indicating whether results have been persisted for the specified 
        /// item and scenario.
        /// </summary>
        bool DoResultsExist(string scenariokey, string itemkey);

        /// <summary>
        /// Discards persisted results for the specified item and scenario.
        /// </summary>
        void RemoveResults(string scenariokey, string itemkey);

        /// <summary>
        /// Gets persisted results as a byte array for the specified item and scenario.
        /// </summary>
        byte[] LoadResults(string scenariokey, string itemkey);

        /// <summary>
        /// Persists results for the specified item and scenario.
        /// </summary>
        void SaveResults(string scenariokey, string itemkey, byte[] results);
    }
}
