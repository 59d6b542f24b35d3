namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Constants for DBSCHEMA_TABLES Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for the DBSCHEMA_TABLES Rowset
    internal class TableConstants
    {
        // Don't add constants that are not mandatory for the DBSCHEMA_TABLES Rowset
    }
}
