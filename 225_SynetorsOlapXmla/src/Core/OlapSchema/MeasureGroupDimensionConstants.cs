/*
 * Names the columns of an XMLA MDSCHEMA_MEASUREGROUP_DIMENSIONS rowset, where each row relates one
 * measure group to one dimension of a cube.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureGroupDimensionConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string MeasureGroupCardinality = "MEASUREGROUP_CARDINALITY";
        /// <summary>
        /// The pair MEASUREGROUP_NAME and DIMENSION_UNIQUE_NAME links a row to the measure-group
        /// and dimension rows through identical strings.
        /// </summary>
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string DimensionCardinality = "DIMENSION_CARDINALITY";
        public const string DimensionIsVisible = "DIMENSION_IS_VISIBLE";
        public const string DimensionIsFactDimension = "DIMENSION_IS_FACT_DIMENSION";
        public const string DimensionPath = "DIMENSION_PATH";
        public const string DimensionGranularity = "DIMENSION_GRANULARITY";
    }
}
