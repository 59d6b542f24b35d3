/*
 * Holds the single restriction name for filtering instances by name.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class InstanceRestrictions
    {
        public const string InstanceName = "INSTANCE_NAME";
    }
}
