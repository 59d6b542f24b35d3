namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Restrictions for DBSCHEMA_CATALOGS Rowset 
    /// </summary>
    internal class CatalogRestrictions
    {
        /// <summary>
        /// CATALOG_NAME
        /// </summary>
        public const string CatalogName = "CATALOG_NAME";
    }
}
