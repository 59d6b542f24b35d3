/*
 * Column names of the MDSCHEMA_MEMBERS rowset. Each member row links to its parent through
 * PARENT_UNIQUE_NAME and to its level through LEVEL_UNIQUE_NAME and LEVEL_NUMBER, so a member tree
 * can be rebuilt from the flat rows.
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
        /// CHILDREN_CARDINALITY can be an estimate, so a nonzero value does not promise that
        /// fetching the children returns exactly that many rows.
        /// </summary>
        public const string ChildrenCardinality = "CHILDREN_CARDINALITY";
        public const string ParentLevel = "PARENT_LEVEL";
        public const string ParentUniqueName = "PARENT_UNIQUE_NAME";
        public const string ParentCount = "PARENT_COUNT";
        public const string Description = "DESCRIPTION";
        public const string Expression = "EXPRESSION";
        public const string MemberKey = "MEMBER_KEY";
        public const string IsPlaceholderMember = "IS_PLACEHOLDERMEMBER";
        public const string IsDataMember = "IS_DATAMEMBER";
        /// <summary>
        /// SCOPE holds the numeric scope code, 1 for global and 2 for session, which matches
        /// ScopeType.
        /// </summary>
        public const string Scope = "SCOPE";
    }
}
