namespace Synetors.Olap.Data.Xmla
{
    /// <summary>
    /// Represents a database in SSAS.
    /// </summary>
    /// <seealso cref="IOlapSchema"/>
    /// <seealso cref="IXmlaConnection"/>
    public interface IDatabase : IOlapElement
    {
        /// <summary>
        /// Dabase description.
        /// </summary>
        string Description { get; }
    }
}
