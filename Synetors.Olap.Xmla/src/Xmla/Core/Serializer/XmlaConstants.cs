using System.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    #region XmlaConstants Class
    /// <summary>
    /// Defines global XMLA constants.
    /// </summary>
    public static class XmlaConstants
    {
        #region Constant Declarations
        /// <summary>
        /// Schema of the schema rowset containing list of available databases.
        /// </summary>
        public const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";
        /// <summary>
        /// Schema of the schema rowset containing list of available cubes.
        /// </summary>
        public const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";
        /// <summary>
        /// Schema [element] of restricted list of schema rowset restrictions.
        /// </summary>
        public const string RestrictionListStringConstant = "RestrictionList";
        /// <summary>
        /// Schema [element] that represents a list of properties returned
        /// in a schema rowset.
        /// </summary>
        public const string PropertyListStringConstant = "PropertyList";
        /// <summary>
        /// Schema [element] that represents a list of properties sent to
        /// an XMLA provider and these properties might have an effect
        /// on the behavior of the provider or the message content.
        /// </summary>
        public const string DataSourceInfoStringConstant = "DataSourceInfo";
        /// <summary>
        /// Schema [element] that represents a catalog/database property.
        /// </summary>
        public const string CatalogPropertyNameStringConstant = "Catalog";
        /// <summary>
        /// Schema [element] that represents a schema name property.
        /// </summary>
        public const string SchemaNameStringConstant = "SCHEMA_NAME";
        /// <summary>
        /// Schema [element means] of a rowset row.
        /// </summary>
        public const string RowStringConstant = "row";
        /// <summary>
        /// Schema [element] of an entity description.
        /// </summary>
        public const string DescriptionStringConstant = "DESCRIPTION";
        /// <summary>
        /// Schema [element] of a cube name.
        /// </summary>
        public const string CubeStringConstant = "CUBE";
        /// <summary>
        /// Schema [element] of a dimension name.
        /// </summary>
        public const string DimensionStringConstant = "DIMENSION";
        /// <summary>
        /// Schema of the schema rowset containing list of dimensions.
        /// </summary>
        public const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";
        /// <summary>
        /// Schema of the schema rowset containing list of measure groups in a cube.
        /// </summary>
        public const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";
        /// <summary>
        /// Schema [element] of a measure group.
        /// </summary>
        public const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";
        /// <summary>
        /// Schema [element] of a measure group used in captions instead of the name.
        /// </summary>
        public const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";
        /// <summary>
        /// Schema of the schema rowset containing measure group -- dimension relationship data.
        /// </summary>
        public const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
        /// <summary>
        /// Schema [element] of a dimension name.
        /// </summary>
        public const string DimensionNameStringConstant = "DIMENSION_NAME";
        /// <summary>
        /// Schema [element] of a dimension unique name that identifies a dimension within a cube.
        /// </summary>
        public const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a dimension caption that could be displayed to a user instead of a dimension name.
        /// </summary>
        public const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";
        /// <summary>
        /// Schema of the schema rowset containing a list of measures in a cube.
        /// </summary>
        public const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";
        /// <summary>
        /// Schema [element] of a measure name.
        /// </summary>
        public const string MeasureNameStringConstant = "MEASURE_NAME";
        /// <summary>
        /// Schema [element] of a measure unique name that uniquely identifies a measure within a cube.
        /// </summary>
        public const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a measure caption that could be displayed to a user instead of a measure name.
        /// </summary>
        public const string MeasureCaptionStringConstant = "MEASURE_CAPTION";
        /// <summary>
        /// Schema [element] representing an aggregation function to apply to one or more measures.
        /// </summary>
        public const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";
        /// <summary>
        /// Schema [element] of a dimension type.
        /// </summary>
        public const string DimensionTypeStringConstant = "DIMENSION_TYPE";
        /// <summary>
        /// Schema of the schema rowset containing a list of hierarchies within a cube.
        /// </summary>
        public const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";
        /// <summary>
        /// Schema [element] of a hierarchy name.
        /// </summary>
        public const string HierarchyNameStringConstant = "HIERARCHY_NAME";
        /// <summary>
        /// Schema [element] of a hierarchy unique name that identifies a hierarchy within a cube.
        /// </summary>
        public const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a hierarchy caption that could be displayed to users instead of a hierarchy name.
        /// </summary>
        public const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";
        /// <summary>
        /// Schema [element] of a hierarchy origin that identifies whether a dimension to which a hierarchy belongs
        /// is a multidimensional one or a relational one.
        /// </summary>
        public const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";
        /// <summary>
        /// Schema [element] of a member name that should be used by default when a client application needs a single
        /// member from a hierarchy.
        /// </summary>
        public const string DefaultMemberStringConstant = "DEFAULT_MEMBER";
        /// <summary>
        /// Schema [element] of a member name that represents a grand total member.
        /// </summary>
        public const string AllMemberStringConstant = "ALL_MEMBER";
        /// <summary>
        /// Schema [element] of a level name.
        /// </summary>
        public const string LevelNameStringConstant = "LEVEL_NAME";
        /// <summary>
        /// Schema [element] of a level name caption that could be presented to users instead of a level name.
        /// </summary>
        public const string LevelCaptionStringConstant = "LEVEL_CAPTION";
        /// <summary>
        /// Schema [element] of a member unique name that uniquely identifies a level within a hierarchy.
        /// </summary>
        public const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a level number that defines the depth of a level in a hierarchy or
        /// the position of a level within a hierarchy.
        /// </summary>
        public const string LevelNumberStringConstant = "LEVEL_NUMBER";
        /// <summary>
        /// Schema [element] of a level cardinality which is the number of members on a level.
        /// </summary>
        public const string LevelCardinalityStringConstant = "LEVEL_CARDINALITY";
        /// <summary>
        /// Schema of the schema rowset containing a list of levels within a hierarchy.
        /// </summary>
        public const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";
        /// <summary>
        /// Schema of the schema rowset containing a list of members within a hierarchy.
        /// </summary>
        public const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";
        /// <summary>
        /// Schema [element] of a tree operation type.
        /// </summary>
        public const string TreeOpStringConstant = "TREE_OP";
        /// <summary>
        /// Schema [element] of a member name.
        /// </summary>
        public const string MemberNameStringConstant = "MEMBER_NAME";
        /// <summary>
        /// Schema [element] of a member unique name that is used to uniquely identify a member within a hierarchy.
        /// </summary>
        public const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a member caption that could be presented to a user instead of a member name.
        /// </summary>
        public const string MemberCaptionStringConstant = "MEMBER_CAPTION";
        /// <summary>
        /// Schema [element] of a parent unique name that is used to identify a parent to which
        /// a child actually belongs to via its parent's uniquename.
        /// </summary>
        public const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";
        /// <summary>
        /// Schema [element] of a member children cardinality constraint which is an estimated number of children
        /// belonging to a member given its unique_name.
        /// </summary>
        public const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";
        /// <summary>
        /// Schema [element] of a default member format string.
        /// </summary>
        public const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";
        /// <summary>
        /// Schema [element] of a hierarchy display folder that is used for logical grouping of hierarchies.
        /// </summary>
        public const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";
        /// <summary>
        /// Schema [element] of a scope in which a simple arithmetic calculation is performed.
        /// </summary>
        public const string ScopeStringConstant = "SCOPE";
        #endregion //Constant Declarations
    }
    #endregion //XmlaConstants Class
}
