namespace Synetors.Olap.Xmla
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the session element in the Discover and Execute reponse
    /// </summary>
    [XmlRoot("Session", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class Session
    {
        /// <summary>
        /// Gets or sets the session id
        /// </summary>
        [XmlAttribute]
        public string SessionId { get; set; }
    }
}
