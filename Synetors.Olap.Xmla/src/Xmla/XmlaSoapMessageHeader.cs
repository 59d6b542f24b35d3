namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents XMLA SOAP message headers.
    /// </summary>
    public enum XmlaSoapMessageHeader
    {
        /// <summary>
        /// None of the listed headers are present.
        /// </summary>
        None = 0,
        /// <summary>
        /// Session header present.
        /// </summary>
        Session = 1,
        /// <summary>
        /// BeginSession header present.
        /// </summary>
        BeginSession = 2,
        /// <summary>
        /// EndSession header present.
        /// </summary>
        EndSession = 3
    }
}
