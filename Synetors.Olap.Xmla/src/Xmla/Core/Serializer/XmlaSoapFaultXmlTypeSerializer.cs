/*
 * Turns a SOAP Fault element into an XmlaSoapFault. Code, string and actor are taken from direct
 * children matched by local name, and detail Error children are each passed to
 * ErrorXmlTypeSerializer and collected into an array on FaultDetail.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    public class XmlaSoapFaultXmlTypeSerializer : IXmlTypeSerializer<XmlaSoapFault>
    {
        public XmlaSoapFault Deserialize(XNode node)
        {
            // Unlike the row serializers, no node-type check is made; a non-element node throws
            // InvalidCastException here.
            var docElement = (XElement)node;

            var fault = new XmlaSoapFault();

            foreach (var elem in docElement.Elements())
            {
                // Matching ignores namespaces, and if a name repeats, the last element wins.
                switch (elem.Name.LocalName)
                {
                    case "faultcode":
                        fault.FaultCode = SerializerUtils.GetText(elem);
                        break;

                    case "faultstring":
                        fault.FaultString = SerializerUtils.GetText(elem);
                        break;

                    case "faultactor":
                        fault.FaultActor = SerializerUtils.GetText(elem);
                        break;
                }
            }

            // Unlike the loop above, detail and Error are matched only in the empty namespace, so
            // namespaced ones are ignored.
            var detailNode = docElement.Element(XName.Get("detail", string.Empty));

            if (detailNode != null)
            {

                var errorElements = detailNode.Elements(XName.Get("Error", string.Empty));
                var errors = new List<Error>();

                var errorSerializer = new ErrorXmlTypeSerializer();
                foreach (var errorElement in errorElements)
                {
                    var error = errorSerializer.Deserialize(errorElement);
                    errors.Add(error);
                }

                // FaultDetail is set only when a detail element exists; with no Error children it
                // holds an empty array.
                fault.FaultDetail = new FaultDetail
                {
                    Error = errors.ToArray()
                };
            }

            

            return fault;
        }
    }
}
