namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Represents all known scope types.
    /// </summary>
    /// <remarks>
    /// This is not a set of flags and there is no additional meaning to any of the enumerated values.
    /// </remarks>
    public enum ScopeType
    {
        /// <summary>
        /// Member scope type is unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Scope type is global.
        /// </summary>
        Global = 1,
        /// <summary>
        /// Scope in session.
        /// </summary>
        Session = 2
    }
}
