namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Defines the flags that a cube can have.
    /// </summary>
    public enum CubeType
    {
        // Summary:
        //     The MDSCHEMA_CUBES coordinate can have values that are not defined in the
        //     specification. A value of zero denotes that the cube is a regular cube.
        Cube = 0,

        /// <summary>
        /// Only 0 has a stated meaning; values the server sends outside this list are still cast
        /// in.
        /// </summary>
        Dimension = 1,

        Unknown = 2,
    }
}
