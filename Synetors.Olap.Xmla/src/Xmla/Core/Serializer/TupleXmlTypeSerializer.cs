/*
 * Builds a Tuple from a Tuple element. Each Member child is parsed through
 * AxisMemberXmlTypeSerializer, and then each member is pointed back at the tuple that holds it.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Xml;
using Tuple = Synetors.Olap.Core.Data.Tuple;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class TupleXmlTypeSerializer : IXmlTypeSerializer<Tuple>
    {
        public Tuple Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            ArraySerializer arraySerializer = new ArraySerializer();

            List<AxisMember> listMembers = arraySerializer.Deserialize<AxisMember>(ele, XName.Get("Member", "urn:schemas-microsoft-com:xml-analysis:mddataset"), new AxisMemberXmlTypeSerializer());

            Tuple tuple = new Tuple(listMembers);

            // The back-link is set after construction because the Tuple needs the member list
            // first. Without this loop, Position on each AxisMember would not refer to this tuple.
            foreach (var axisMember in listMembers)
            {
                axisMember.Position = tuple;
            }

            return tuple;
        }
    }
}
