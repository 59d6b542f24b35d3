/*
 * Restriction names for MDSCHEMA_DIMENSIONS requests. DIMENSION_VISIBILITY is a bitmask where 1 is
 * visible and 2 is hidden; servers default it to 1, so hidden dimensions come back only when it is
 * sent with bit 2 set.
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
