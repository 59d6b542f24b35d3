namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// These are the schema rowset names of the DBSCHEMA family. The values must match the request
    /// type strings that are sent in discover requests.
    /// </summary>
    internal class DbSchemaConstants
    {
        /// <summary>
        /// "DBSCHEMA_CATALOGS" 
        /// </summary>
        public const string Catalogs = "DBSCHEMA_CATALOGS";

        /// <summary>
        /// "DBSCHEMA_COLUMNS"
        /// </summary>
        public const string Columns = "DBSCHEMA_COLUMNS";

        /// <summary>
        /// "DBSCHEMA_TABLES"
        /// </summary>
        public const string Tables = "DBSCHEMA_TABLES";

        /// <summary>
        /// "DBSCHEMA_PROVIDER_TYPES"
        /// </summary>
        public const string ProviderTypes = "DBSCHEMA_PROVIDER_TYPES";
    }
}
