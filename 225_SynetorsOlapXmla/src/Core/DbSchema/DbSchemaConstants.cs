/*
 * Holds string constants for XML for Analysis schema requests. DbSchemaConstants names the four
 * schema rowsets, CatalogConstants names the catalog rowset columns, and CatalogRestrictions names
 * the catalog restriction. The Columns, ProviderType and Table constant and restriction classes
 * declare no members.
 */
namespace Synetors.Olap.Xmla.Core.DbSchema
{
    #region CatalogConstants

    internal class CatalogConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string Description = "DESCRIPTION";
        public const string Roles = "ROLES";
        public const string DateModified = "DATE_MODIFIED"; 
    }

    #endregion

    #region ColumnsConstants

    internal class ColumnsConstants
    {
    }

    #endregion

    #region ProviderTypeConstants

    internal class ProviderTypeConstants
    {
    }

    #endregion

    #region TableConstants

    internal class TableConstants
    {
    }

    #endregion
    
    #region DbSchemaConstants

    internal class DbSchemaConstants
    {
        /// <summary>
        /// Of these four rowsets, only Catalogs has column and restriction classes here that
        /// contain members.
        /// </summary>
        public const string Catalogs = "DBSCHEMA_CATALOGS";
        public const string Columns = "DBSCHEMA_COLUMNS";
        public const string Tables = "DBSCHEMA_TABLES";
        public const string ProviderTypes = "DBSCHEMA_PROVIDER_TYPES";
    }

    #endregion

    #region CatalogRestrictions

    internal class CatalogRestrictions
    {
        /// <summary>
        /// Has the same text as CatalogConstants.CatalogName, but the two are separate constants,
        /// so changing one leaves the other as it is.
        /// </summary>
        public const string CatalogName = "CATALOG_NAME";
    }

    #endregion

    #region ColumnsRestrictions

    internal class ColumnsRestrictions
    {
    }

    #endregion

    #region ProviderTypeRestrictions

    internal class ProviderTypeRestrictions
    {
    }

    #endregion

    #region TableRestrictions

    internal class TableRestrictions
    {
    }

    #endregion
}
