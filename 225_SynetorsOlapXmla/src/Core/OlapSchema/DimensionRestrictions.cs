/*
 * Lists restriction names that narrow an XMLA dimensions Discover request; CUBE_SOURCE and
 * DIMENSION_VISIBILITY exist only as restrictions and have no column in DimensionConstants.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class DimensionRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionName = "DIMENSION_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string CubeSource = "CUBE_SOURCE";
        public const string DimensionVisibility = "DIMENSION_VISIBILITY";
    }
}
