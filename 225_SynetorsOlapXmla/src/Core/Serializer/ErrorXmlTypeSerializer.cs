/*
 * Copies the five descriptive attributes of an error element into a new Error. There is no
 * node-type check here, so a non-element node makes the cast to XElement throw.
 */
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class ErrorXmlTypeSerializer
        : IXmlTypeSerializer<Error>
    {
        public Error Deserialize(System.Xml.Linq.XNode node)
        {         
            var error = new Error();
            var element = (XElement)node;

            error.ErrorCode = element.Attribute(XName.Get("ErrorCode", "")).GetText();
            error.Description = element.Attribute(XName.Get("Description", "")).GetText();
            error.Source = element.Attribute(XName.Get("Source", "")).GetText();
            error.HelpFile = element.Attribute(XName.Get("HelpFile", "")).GetText();
            error.Severity = element.Attribute(XName.Get("Severity", "")).GetText();           
            
            return error;
        }
    }
}
