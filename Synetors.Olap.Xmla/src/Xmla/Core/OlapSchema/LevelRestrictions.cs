/*
 * Restriction names for MDSCHEMA_LEVELS requests. LEVEL_VISIBILITY uses the same bitmask as the
 * other visibility restrictions, with 1 for visible and 2 for hidden, and LEVEL_NUMBER is absent
 * here although LevelConstants has it as a column.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class LevelRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string HierarchyUniqueName = "HIERARCHY_UNIQUE_NAME";
        public const string LevelName = "LEVEL_NAME";
        public const string LevelUniqueName = "LEVEL_UNIQUE_NAME";
        public const string LevelOrigin = "LEVEL_ORIGIN";
        public const string CubeSource = "CUBE_SOURCE";
        public const string LevelVisibility = "LEVEL_VISIBILITY";
    }
}
