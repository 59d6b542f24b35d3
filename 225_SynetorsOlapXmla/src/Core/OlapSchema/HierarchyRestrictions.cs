/*
 * Lists restriction names that filter an XMLA hierarchies Discover request; HIERARCHY_VISIBILITY
 * and CUBE_SOURCE exist only as restrictions, while HIERARCHY_ORIGIN shares its string with the
 * column in HierarchyConstants.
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
