using Synetors.Olap.Xmla;

namespace Synetors.Olap.Xmla.Core
{
    /// <summary>
    /// Represents a connection to XMLA provider.
    /// </summary>
    internal interface IXmlaConnection : Synetors.Olap.Core.IConnection
    {
        /// <summary>
        /// Returns a web client for a SOAP method execution.
        /// </summary>
        /// <typeparam name="T">The type of a SOAP method or a concrete method.</typeparam>
        XmlaSoapWebClient<T> GetXmlaSoapWebClient<T>( ) where T : class, IXmlaMethodResult;
    }
}
