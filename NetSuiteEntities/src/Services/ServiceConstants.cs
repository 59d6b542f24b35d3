/*
 * Names shared by host and clients: the Windows service name and the named-pipe base address and
 * endpoint.
 */
namespace NetSuiteEntities.Services
{
    public static class ServiceConstants
    {
        public const string WindowsServiceName = "NetSuiteDalService";
        public const string PipeBaseUri = "net.pipe://NetSuiteDal";
        public const string PipeEndPoint = "Service";
    }
}
