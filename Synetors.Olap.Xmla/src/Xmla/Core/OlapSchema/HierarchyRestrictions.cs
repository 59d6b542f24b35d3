/*
 * Restriction names for MDSCHEMA_HIERARCHIES requests. The server defaults HIERARCHY_VISIBILITY to
 * visible only, and HIERARCHY_ORIGIN filters by the same bit set that the column of that name
 * reports.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class HierarchyRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string HierarchyName = "HIERARCHY_NAME";
        public const string HierarchyUniqueName = "HIERARCHY_UNIQUE_NAME";
        public const string HierarchyOrigin = "HIERARCHY_ORIGIN";
        public const string CubeSource = "CUBE_SOURCE";
        public const string HierarchyVisibility = "HIERARCHY_VISIBILITY";
    }
}
