/*
 * Names the columns of an XMLA MDSCHEMA_MEMBERS rowset as exact strings. A member row places
 * itself in the cube tree through the dimension, hierarchy and level unique names and
 * LEVEL_NUMBER, and MEMBER_UNIQUE_NAME identifies it in MDX.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MemberConstants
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
        public const string MemberGuid = "MEMBER_GUID";
        public const string MemberCaption = "MEMBER_CAPTION";
        /// <summary>
        /// CHILDREN_CARDINALITY is a child count that a server may report as an estimate, so it
        /// should not be taken as exact.
        /// </summary>
        public const string ChildrenCardinality = "CHILDREN_CARDINALITY";
        public const string ParentLevel = "PARENT_LEVEL";
        /// <summary>
        /// PARENT_UNIQUE_NAME holds the parent's MEMBER_UNIQUE_NAME, which lets members be linked
        /// into a tree.
        /// </summary>
        public const string ParentUniqueName = "PARENT_UNIQUE_NAME";
        public const string ParentCount = "PARENT_COUNT";
        public const string Description = "DESCRIPTION";
        public const string Expression = "EXPRESSION";
        public const string MemberKey = "MEMBER_KEY";
        public const string IsPlaceholderMember = "IS_PLACEHOLDERMEMBER";
        public const string IsDataMember = "IS_DATAMEMBER";
        public const string Scope = "SCOPE";
    }
}
