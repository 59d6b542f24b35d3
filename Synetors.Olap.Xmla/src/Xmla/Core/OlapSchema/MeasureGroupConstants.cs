/*
 * Column names of the MDSCHEMA_MEASUREGROUPS rowset; MEASUREGROUP_NAME is the value that measure
 * rows and measure group dimension rows refer back to.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureGroupConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string Description = "DESCRIPTION";
        public const string MeasureGroupCaption = "MEASUREGROUP_CAPTION";
    }
}
