namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Constants for DBSCHEMA_PROVIDER_TYPES Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for the DBSCHEMA_PROVIDER_TYPES Rowset
    internal class ProviderTypeConstants
    {
        // Don't add constants that are not mandatory for the DBSCHEMA_PROVIDER_TYPES Rowset
    }
}
