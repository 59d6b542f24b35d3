namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Restrictions for DBSCHEMA_TABLES Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for DBSCHEMA_TABLES Rowset
    internal class TableRestrictions
    {
        // Don't add constants that are not mandatory for DBSCHEMA_TABLES Rowset
    }
}
