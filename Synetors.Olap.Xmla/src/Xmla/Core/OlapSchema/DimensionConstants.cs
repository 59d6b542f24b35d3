/*
 * Column names of the MDSCHEMA_DIMENSIONS rowset, one per element read from each row. Several
 * values also appear as separate literals in XmlaConstants, so editing one copy does not change
 * the other.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class DimensionConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string DimensionName = "DIMENSION_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string DimensionCaption = "DIMENSION_CAPTION";
        public const string DimensionOrdinal = "DIMENSION_ORDINAL";
        /// <summary>
        /// DIMENSION_TYPE carries a number whose codes match DimensionType, for example 1 for a
        /// time dimension and 2 for measures.
        /// </summary>
        public const string DimensionType = "DIMENSION_TYPE";
        public const string DimensionCardinality = "DIMENSION_CARDINALITY";
        public const string DefaultHierarchy = "DEFAULT_HIERARCHY";
        public const string Description = "DESCRIPTION";
        public const string IsVirtual = "IS_VIRTUAL";
        public const string IsReadWrite = "IS_READWRITE";
        public const string DimensionUniqueSettings = "DIMENSION_UNIQUE_SETTINGS";
        public const string DimensionMasterName = "DIMENSION_MASTER_NAME";
        public const string DimensionIsVisible = "DIMENSION_IS_VISIBLE";
    }
}
