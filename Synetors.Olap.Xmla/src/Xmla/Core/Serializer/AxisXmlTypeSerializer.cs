/*
 * Builds an Axis from an Axis element. It reads the name attribute, then parses each Tuple under
 * the Tuples child through TupleXmlTypeSerializer.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Core.Data;
using System.Xml;
using System.Xml.Linq;
using Tuple = Synetors.Olap.Core.Data.Tuple;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class AxisXmlTypeSerializer : IXmlTypeSerializer<Axis>
    {
        public Axis Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string name = SerializerUtils.GetText(ele.Attribute(XName.Get("name")));

            // Tuples is required. If it is absent, the ArraySerializer call dereferences null.
            XElement tuples = ele.Element(XName.Get("Tuples", "urn:schemas-microsoft-com:xml-analysis:mddataset"));

            ArraySerializer arraySer = new ArraySerializer();

            List<Tuple> listTuple = arraySer.Deserialize(tuples, XName.Get("Tuple", "urn:schemas-microsoft-com:xml-analysis:mddataset"), new TupleXmlTypeSerializer());

            // The member count per tuple is read from the first tuple only. For example, three
            // tuples of two members each give 2, and no tuples give 0.
            int axisMembersCount = 0;
            if (listTuple.Count > 0)
            {
                axisMembersCount = listTuple[0].Members.Count;
            }

            return new Axis(listTuple, axisMembersCount) { Name = name};
        }
    }
}
