namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Represents available cube types.
    /// This is not a flags enumeration type and the cube can
    /// be only of one type at a time.
    /// </summary>
    public enum CubeType
    {
        /// <summary>
        /// Standard multidimensional cube in SSAS.
        /// </summary>
        Cube, 
        /// <summary>
        /// A special representation of a dimension in SSAS.
        /// </summary>
        Dimension,
        /// <summary>
        /// Cube type is unknown.
        /// </summary>
        Unknown
    }
}
