/*
 * Restriction that limits instance discovery to one named instance.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class InstanceRestrictions
    {
        public const string InstanceName = "INSTANCE_NAME";
    }
}
