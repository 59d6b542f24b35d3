namespace Synetors.Olap.Xmla
{
    using System.Xml.Serialization;

    /// <summary>
    /// ExecuteResponse method result class
    /// </summary>
    [XmlRootAttribute("ExecuteResponse", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class ExecuteResponseResult : XmlaSoapMethodResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteResponseResult"/> class.
        /// </summary>
        public ExecuteResponseResult()
        {
        }
    }
}
