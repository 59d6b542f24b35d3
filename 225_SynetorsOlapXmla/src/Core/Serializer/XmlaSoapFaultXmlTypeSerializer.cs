/*
 * Builds an XmlaSoapFault from a SOAP fault element. The code, string and actor children are
 * matched by local name in any namespace. Each Error child of an unqualified detail element goes
 * to ErrorXmlTypeSerializer, and the results are collected into FaultDetail.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class XmlaSoapFaultXmlTypeSerializer : IXmlTypeSerializer<XmlaSoapFault>
    {
        public XmlaSoapFault Deserialize(XNode node)
        {
            // The cast throws InvalidCastException for a node that is not an element, whereas the
            // rowset serializers return null in that case.
            XElement xFaultElement = (XElement)node;
            XmlaSoapFault serializedInstance = new XmlaSoapFault();
            foreach (XElement xElement in xFaultElement.Elements())
            {
                // Unknown children are ignored, and a repeated child overwrites the value read
                // before it.
                switch (xElement.Name.LocalName)
                {
                    case "faultcode":
                        serializedInstance.FaultCode = SerializerUtils.GetText(xElement);
                        break;
                    case "faultstring":
                        serializedInstance.FaultString = SerializerUtils.GetText(xElement);
                        break;
                    case "faultactor":
                        serializedInstance.FaultActor = SerializerUtils.GetText(xElement);
                        break;
                }
            }

            // detail and Error are looked up with no namespace, so namespaced ones are not found
            // and FaultDetail stays null. A detail element with no Error children gives an empty
            // array.
            XElement faultDetailElement = xFaultElement.Element(XName.Get("detail", ""));
            if (faultDetailElement != null)
            {
                IEnumerable<XElement> xErrors = faultDetailElement.Elements(XName.Get("Error", ""));
                List<Error> errors = new List<Error>();
                ErrorXmlTypeSerializer ser = new ErrorXmlTypeSerializer();
                foreach (XElement xError in xErrors)
                {
                    Error serError = ser.Deserialize(xError);
                    errors.Add(serError);
                }
                serializedInstance.FaultDetail = new FaultDetail
                {
                    Error = errors.ToArray()
                };
            }
            return serializedInstance;
        }
    }
}
