using System.Xml.Linq;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// SessionId is settable, unlike Return, so a result can be tagged with the session it came
    /// from.
    /// </summary>
    public interface IXmlaMethodResult
    {
        /// <summary>
        /// Represents the result of a XMLA method call.
        /// </summary>
        XElement Return { get; }
        /// <summary>
        /// Provides the ability to retrieve or set the sessionId of the
        /// method result's originating session.
        /// </summary>
        string SessionId { get; set; }
    }
}
