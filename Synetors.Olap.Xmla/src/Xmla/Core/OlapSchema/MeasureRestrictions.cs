/*
 * Restriction names for MDSCHEMA_MEASURES requests. MEASURE_VISIBILITY defaults to visible only,
 * and MEASUREGROUP_NAME limits the result to the measures of one group.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureName = "MEASURE_NAME";
        public const string MeasureUniqueName = "MEASURE_UNIQUE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string CubeSource = "CUBE_SOURCE";
        public const string MeasureVisibility = "MEASURE_VISIBILITY";
    }
}
