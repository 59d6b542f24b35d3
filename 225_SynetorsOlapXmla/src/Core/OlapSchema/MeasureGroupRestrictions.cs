/*
 * Lists the four restriction names for a measure groups Discover request, each matching a column
 * name in MeasureGroupConstants.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureGroupRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
    }
}
