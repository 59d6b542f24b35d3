/*
 * Copies the ErrorCode, Description, Source, HelpFile and Severity attributes of an error element
 * into an Error, all as text.
 */
using Synetors.Olap.Core.Data;
using System;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    public class ErrorXmlTypeSerializer : IXmlTypeSerializer<Error>
    {
        public Error Deserialize(XNode node)
        {
            Error error = new Error();
            // Unlike the other serializers, this one has no NodeType guard, so a non-element node
            // makes this cast throw InvalidCastException.
            XElement ele = (XElement)node;

            error.ErrorCode = SerializerUtils.GetText(ele.Attribute(XName.Get("ErrorCode")));
            error.Description = SerializerUtils.GetText(ele.Attribute(XName.Get("Description")));
            error.Source = SerializerUtils.GetText(ele.Attribute(XName.Get("Source")));
            error.HelpFile = SerializerUtils.GetText(ele.Attribute(XName.Get("HelpFile")));
            error.Severity = SerializerUtils.GetText(ele.Attribute(XName.Get("Severity")));

            return error;
        }
    }
}
