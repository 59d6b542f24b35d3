namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Constants for DBSCHEMA_CATALOGS Rowset 
    /// </summary>
    internal class CatalogConstants
    {
        /// <summary>
        /// CATALOG_NAME
        /// </summary>
        public const string CatalogName = "CATALOG_NAME";

        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public const string Description = "DESCRIPTION";

        /// <summary>
        /// ROLES
        /// </summary>
        public const string Roles = "ROLES";

        /// <summary>
        /// DATE_MODIFIED
        /// </summary>
        public const string DateModified = "DATE_MODIFIED";
    }
}
