namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Constants for DBSCHEMA_COLUMNS Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for the DBSCHEMA_COLUMNS Rowset
    internal class ColumnsConstants
    {
        // Don't add constants that are not mandatory for the DBSCHEMA_COLUMNS Rowset
    }
}
