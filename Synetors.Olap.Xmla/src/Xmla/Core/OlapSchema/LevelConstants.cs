/*
 * Column names of the MDSCHEMA_LEVELS rowset. Rows link upward through HIERARCHY_UNIQUE_NAME and
 * DIMENSION_UNIQUE_NAME, and LEVEL_NUMBER gives depth, with 0 as the top level, which is usually
 * the All level.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class LevelConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string HierarchyUniqueName = "HIERARCHY_UNIQUE_NAME";
        public const string LevelName = "LEVEL_NAME";
        public const string LevelUniqueName = "LEVEL_UNIQUE_NAME";
        public const string LevelCaption = "LEVEL_CAPTION";
        public const string LevelNumber = "LEVEL_NUMBER";
        public const string LevelCardinality = "LEVEL_CARDINALITY";
        /// <summary>
        /// LEVEL_TYPE is the bit-coded value that the LevelType enum spells out, for example 0x14
        /// for a years level and 1 for an All level.
        /// </summary>
        public const string LevelType = "LEVEL_TYPE";
        public const string Description = "DESCRIPTION";
        public const string CustomRollupSettings = "CUSTOM_ROLLUP_SETTINGS";
        public const string LevelUniqueSettings = "LEVEL_UNIQUE_SETTINGS";
        public const string LevelIsVisible = "LEVEL_IS_VISIBLE";
        public const string LevelOrderingProperty = "LEVEL_ORDERING_PROPERTY";
        public const string LevelDbType = "LEVEL_DBTYPE";
        public const string LevelKeyCardinality = "LEVEL_KEY_CARDINALITY";
        public const string LevelOrigin = "LEVEL_ORIGIN";
    }
}
