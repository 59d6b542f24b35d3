/*
 * Maps the DiscoverResponse root in the xml-analysis namespace onto the return and session fields
 * inherited from XmlaSoapMethodResult.
 */
using System.Xml.Serialization;

namespace Synetors.Olap.Xmla
{
    [XmlRoot("DiscoverResponse", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class DiscoverResponseResult : XmlaSoapMethodResult
    {
    }
}
