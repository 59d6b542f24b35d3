namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Specifies the session header sent with an XMLA SOAP message.
    /// </summary>
    public enum XmlaSoapMessageHeader
    {
        /// <summary>
        /// No session header.
        /// </summary>
        None,

        /// <summary>
        /// A header that refers to an existing session.
        /// </summary>
        Session,

        /// <summary>
        /// A header that begins a new session.
        /// </summary>
        BeginSession,

        /// <summary>
        /// A header that ends an existing session.
        /// </summary>
        EndSession
    }
}
