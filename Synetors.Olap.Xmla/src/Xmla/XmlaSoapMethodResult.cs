/*
 * Base for XMLA SOAP method responses read by XmlSerializer: the return element is kept whole as
 * an XElement for later parsing by the type serializers, followed by a session id string.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Synetors.Olap.Xmla
{
    public abstract class XmlaSoapMethodResult : IXmlaMethodResult
    {

        private const string ReturnPropertyName = "return";
        private XElement _returnField;

        /// <summary>
        /// Order 0 and 1 make XmlSerializer expect return before SessionId; once one member sets
        /// Order, the others must set it too.
        /// </summary>
        [XmlElement(ElementName=ReturnPropertyName, Order = 0)]
        public XElement Return
        {
            get { return _returnField; }
            set { _returnField = value; }
        }

        [XmlElement(Order=1)]
        public string SessionId { get; set; }
    }
}
