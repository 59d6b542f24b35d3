/*
 * Lists restriction names for a measure-group dimensions Discover request; DIMENSION_VISIBILITY is
 * a filter only, with no column in MeasureGroupDimensionConstants.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureGroupDimensionRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string DimensionUniqueName = "DIMENSION_UNIQUE_NAME";
        public const string DimensionVisibility = "DIMENSION_VISIBILITY";
    }
}
