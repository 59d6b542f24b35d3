/*
 * Holds three instance column names as exact strings: name, port number and state.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class InstanceConstants
    {
        public const string InstanceName = "INSTANCE_NAME";
        public const string InstancePortNumber = "INSTANCE_PORT_NUMBER";
        public const string InstanceState = "INSTANCE_STATE";
    }
}
