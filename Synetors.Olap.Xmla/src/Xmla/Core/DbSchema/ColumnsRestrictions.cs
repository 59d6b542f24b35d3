namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Restrictions for DBSCHEMA_COLUMNS Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for DBSCHEMA_COLUMNS Rowset
    internal class ColumnsRestrictions
    {
        // Don't add constants that are not mandatory for DBSCHEMA_COLUMNS Rowset
    }
}
