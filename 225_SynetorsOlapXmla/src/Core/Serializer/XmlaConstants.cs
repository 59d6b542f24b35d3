namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal static class XmlaConstants
    {
        public const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";
        public const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";
        public const string RestrictionListStringConstant = "RestrictionList";
        public const string PropertyListStringConstant = "PropertyList";
        public const string DataSourceInfoStringConstant = "DataSourceInfo";
        public const string CatalogPropertyNameStringConstant = "Catalog";

        // Fileds names are important and are fetched from QUERY REQUEST SCHEMA, REQUEST RESTRICTIONS.
        // when dealing with text case serializer we need to create this custom fileds from Datatable(TEXT CASE:Request results are in text format.)
        // Below constants are those fields. (Only required for Text case)
        public const string SchemaNameStringConstant = "SCHEMA_NAME";

        // XML CASE
        public const string RowStringConstant = "row";        

        // Following are shared across multiple schema files     
        public const string DescriptionStringConstant = "DESCRIPTION";
        /// <summary>
        /// Shared prefixes, not full column names; they are combined with other text before use.
        /// </summary>
        public const string CubeStringConstant = "CUBE";
        public const string DimensionStringConstant = "DIMENSION";

        /// <summary>
        /// These values repeat the OlapSchemaConstants values, so both must stay identical for
        /// requests and readers to agree.
        /// </summary>
        public const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";

        // MDSCHEMA_MEASUREGROUPS
        public const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";

        /// <summary>
        /// These field names duplicate those in the OlapSchema constant classes; a change in one
        /// place without the other lets request and parsing code disagree.
        /// </summary>
        public const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";
        public const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";
        public const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
        public const string DimensionNameStringConstant = "DIMENSION_NAME";
        public const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";
        public const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";
        public const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";
        public const string MeasureNameStringConstant = "MEASURE_NAME";
        public const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";
        public const string MeasureCaptionStringConstant = "MEASURE_CAPTION";
        public const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";
        public const string DimensionTypeStringConstant = "DIMENSION_TYPE";
        public const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";
        public const string HierarchyNameStringConstant = "HIERARCHY_NAME";
        public const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";
        public const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";
        public const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";
        public const string DefaultMemberStringConstant = "DEFAULT_MEMBER";
        public const string AllMemberStringConstant = "ALL_MEMBER";
        public const string LevelNameStringConstant = "LEVEL_NAME";
        public const string LevelCaptionStringConstant = "LEVEL_CAPTION";
        public const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";
        public const string LevelNumberStringConstant = "LEVEL_NUMBER";
        public const string LevelCardinalityStringConstant = "LEVEL_CARDINALITY";
        public const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";
        public const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";
        public const string TreeOpStringConstant = "TREE_OP";
        public const string MemberNameStringConstant = "MEMBER_NAME";
        public const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";
        public const string MemberCaptionStringConstant = "MEMBER_CAPTION";
        public const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";
        public const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";

        // [MDX] Wide records schema reading requires below property to be defined in request schema.
        public const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";

        // [MDX] Wide records schema reading requires below property to be defined in request schema.
        public const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";

        // [MDX] Wide records schema reading requires below property to be defined in request schema.
        public const string ScopeStringConstant = "SCOPE";
    }
}
