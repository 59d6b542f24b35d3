/*
 * Restriction names for MDSCHEMA_MEMBERS requests. TREE_OP is a bitmask applied relative to the
 * member given in MEMBER_UNIQUE_NAME, for example 1 for its children, so the two are sent
 * together.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MemberRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string HierarchyUniqueName = "HIERARCHY_UNIQUE_NAME";
        public const string LevelUniqueName = "LEVEL_UNIQUE_NAME";
        public const string LevelNumber = "LEVEL_NUMBER";
        public const string MemberName = "MEMBER_NAME";
        public const string MemberUniqueName = "MEMBER_UNIQUE_NAME";
        public const string MemberType = "MEMBER_TYPE";
        public const string TreeOp = "TREE_OP";
        public const string CubeSource = "CUBE_SOURCE";
    }
}
