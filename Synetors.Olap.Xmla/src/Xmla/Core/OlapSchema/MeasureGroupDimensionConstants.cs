/*
 * Column names of the MDSCHEMA_MEASUREGROUP_DIMENSIONS rowset, where each row pairs one measure
 * group with one dimension. Joining MEASUREGROUP_NAME and DIMENSION_UNIQUE_NAME against the
 * measure group and dimension rowsets shows which dimensions can slice which measures.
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
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string DimensionCardinality = "DIMENSION_CARDINALITY";
        public const string DimensionIsVisible = "DIMENSION_IS_VISIBLE";
        public const string DimensionIsFactDimension = "DIMENSION_IS_FACT_DIMENSION";
        public const string DimensionPath = "DIMENSION_PATH";
        public const string DimensionGranularity = "DIMENSION_GRANULARITY";
    }
}
