/*
 * Column names of the MDSCHEMA_HIERARCHIES rowset, each matched case-sensitively against row
 * element names. DIMENSION_UNIQUE_NAME lets a hierarchy row be attached to the dimension row that
 * has the same value.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class HierarchyConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string HierarchyName = "HIERARCHY_NAME";
        public const string HierarchyUniqueName = "HIERARCHY_UNIQUE_NAME";
        public const string HierarchyCaption = "HIERARCHY_CAPTION";
        /// <summary>
        /// DIMENSION_TYPE repeats the owning dimension's numeric type and is decoded with the
        /// DimensionType codes.
        /// </summary>
        public const string DimensionType = "DIMENSION_TYPE";
        public const string HierarchyCardinality = "HIERARCHY_CARDINALITY";
        /// <summary>
        /// DEFAULT_MEMBER and ALL_MEMBER hold member unique names; ALL_MEMBER is not filled for a
        /// hierarchy without an All level.
        /// </summary>
        public const string DefaultMember = "DEFAULT_MEMBER";
        public const string AllMember = "ALL_MEMBER";
        public const string Description = "DESCRIPTION";
        public const string IsVirtual = "IS_VIRTUAL";
        public const string IsReadWrite = "IS_READWRITE";
        public const string DimensionUniqueSettings = "DIMENSION_UNIQUE_SETTINGS";
        public const string DimensionIsVisible = "DIMENSION_IS_VISIBLE";
        public const string DimensionMasterUniqueName = "DIMENSION_MASTER_UNIQUE_NAME";
        public const string HierarchyOrdinal = "HIERARCHY_ORDINAL";
        public const string DimensionIsShared = "DIMENSION_IS_SHARED";
        public const string HierarchyIsVisible = "HIERARCHY_IS_VISIBLE";
        /// <summary>
        /// HIERARCHY_ORIGIN is a bit set that tells user-defined hierarchies apart from hierarchies
        /// built from attributes.
        /// </summary>
        public const string HierarchyOrigin = "HIERARCHY_ORIGIN";
        public const string HierarchyDisplayFolder = "HIERARCHY_DISPLAY_FOLDER";
        public const string InstanceSelection = "INSTANCE_SELECTION";
        public const string GroupingBehavior = "GROUPING_BEHAVIOR";
        public const string StructureType = "STRUCTURE_TYPE";
    }
}
