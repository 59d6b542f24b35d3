/*
 * Builds XMLA SOAP web clients for an OLAP connection. Its settings are kept as given, and a
 * client is created per call from the XMLA-specific view of them: the server URI, the encoding and
 * optional credentials. A static constructor registers this connection's parts with a shared
 * container, keyed by the connection type, before the type is first used.
 */
using Synetors.Olap.Core;
using Synetors.Olap.Xmla.Core;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents the Olap XMLA connection.
    /// </summary>
    public class XmlaConnection : IOlapConnection, IXmlaConnection
    {
        /// <summary>
        /// Assigned once in the constructor, with no null check. Only an XmlaConnectionSettings
        /// instance lets GetXmlaSoapWebClient produce a client.
        /// </summary>
        private readonly IConnectionSettings _settings;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static XmlaConnection()
        {
            // Runs once per application domain. The composition pairs the XmlaCommand part with
            // this connection type and adds the connection part itself before registering.
            var composition = new OlapComposition();
            composition.AddOlapPart<XmlaCommand>(typeof (XmlaConnection));
            composition.AddOlapPart<XmlaConnection>();

            OlapContainer<XmlaCommand>.Instance.Register(
                typeof (XmlaConnection),
                composition);
        }

        public XmlaConnection(IConnectionSettings settings)
        {
            _settings = settings;
        }

        public IConnectionSettings ConnectionSettings
        {
            get { return _settings; }
        }



        
        /// <summary>
        /// Gets/sets the network credential.
        /// </summary>
        /// <value>The credentials.</value>
        public XmlaNetworkCredential Credentials{ get; set; }

        /// <summary>
        /// Gets the the XmlaConnectionSettings instance.
        /// </summary>
        /// <value>The XmlaConnectionSettings instance.</value>
        protected internal XmlaConnectionSettings XmlaConnectionSettings
        {
            // The as cast yields null, not an exception, when the settings are null or of another
            // settings type.
            get { return _settings as XmlaConnectionSettings; }
        }

        /// <summary>
        /// Gets the XML for analysis soap client method invoker.
        /// </summary>
        public XmlaSoapWebClient<T> GetXmlaSoapWebClient<T>()
            where T : class, IXmlaMethodResult 
        {
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            if (this.XmlaConnectionSettings != null)
            {
                encoding = this.XmlaConnectionSettings.Encoding;
            }
            // Settings of any other type end here with an InvalidOperationException, before any
            // client is built.
            if (this.XmlaConnectionSettings == null)
            {
                throw new System.InvalidOperationException("The connection settings are not XMLA connection settings, so no server address is available.");
            }
            XmlaSoapWebClient<T> client = new XmlaSoapWebClient<T>(this.XmlaConnectionSettings.ServerUri, encoding);

            // Credentials are copied only when present, so otherwise the client keeps its own
            // defaults.
            if (this.XmlaConnectionSettings.Credentials != null)
            {
                client.Credentials = this.XmlaConnectionSettings.Credentials;
            }
            return client;
        }

        
    }
}
