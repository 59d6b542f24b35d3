namespace Synetors.Olap.Xmla
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the session element in the Discover and Execute reponse
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Gets or sets the session id
        /// </summary>
        public string SessionId { get; set; }
    }
}
