using Synetors.Olap.Core;
using Synetors.Olap.Xmla.Core.WebServices;

namespace Synetors.Olap.Xmla.Core
{
    /// <summary>
    /// Interface for internal xmla connections that would connect to a server and issue a request to the server.
    /// </summary>
    internal interface IXmlaConnection : IConnection
    {
        /// <summary>
        /// Gets a <see cref="XmlaSoapWebClient"/> instance.
        /// </summary>
        XmlaSoapWebClient<T> GetXmlaSoapWebClient<T>() where T : class , IXmlaMethodResult;                
    }    
}
