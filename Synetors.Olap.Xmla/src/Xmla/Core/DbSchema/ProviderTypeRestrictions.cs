namespace Synetors.Olap.Xmla.Core.DbSchema
{
    /// <summary>
    /// Restrictions for DBSCHEMA_PROVIDER_TYPES Rowset 
    /// </summary>
    // Don't add constants that are not mandatory for DBSCHEMA_PROVIDER_TYPES Rowset
    internal class ProviderTypeRestrictions
    {
        // Don't add constants that are not mandatory for DBSCHEMA_PROVIDER_TYPES Rowset
    }
}
