/*
 * Column names of the MDSCHEMA_CUBES schema rowset, one constant per element name read from each
 * returned row. XML element names are case-sensitive, so each value must match the server's
 * spelling exactly or the lookup finds nothing.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class CubeConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        /// <summary>
        /// CUBE_TYPE holds text such as CUBE or DIMENSION, which match the first two CubeType
        /// values.
        /// </summary>
        public const string CubeType = "CUBE_TYPE";
        public const string LastSchemaUpdate = "LAST_SCHEMA_UPDATE";
        public const string LastDataUpdate = "LAST_DATA_UPDATE";
        public const string Description = "DESCRIPTION";
        public const string IsDrillThroughEnabled = "IS_DRILLTHROUGH_ENABLED";
        public const string IsLinkable = "IS_LINKABLE";
        public const string IsWriteEnabled = "IS_WRITE_ENABLED";
        public const string IsSQLEnabledConstatnt = "IS_SQL_ENABLED";
        public const string CubeCaption = "CUBE_CAPTION";
        public const string BaseCubeName = "BASE_CUBE_NAME";
        public const string Annotations = "ANNOTATIONS";
    }
}
