/*
 * Restriction names for MDSCHEMA_MEASUREGROUP_DIMENSIONS requests; sending CUBE_NAME together with
 * MEASUREGROUP_NAME narrows the result to the dimensions of one group.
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
