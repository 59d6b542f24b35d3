/*
 * Turns a tuple element into a Tuple by passing each Member child through
 * AxisMemberXmlTypeSerializer. It then points every member's Position back at the new tuple, so
 * each member can reach the tuple that holds it.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class TupleXmlTypeSerializer
        : IXmlTypeSerializer<Tuple>
    {
        static Dictionary<string, XName> XNamesCache;

        public TupleXmlTypeSerializer()
        {
            if (XNamesCache == null)
            {
                XNamesCache = new Dictionary<string, XName>();
                XNamesCache["0"] = XName.Get("Member", "urn:schemas-microsoft-com:xml-analysis:mddataset");
            }
        }
        public Tuple Deserialize(System.Xml.Linq.XNode node)
        {
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;

            var serArr = new ArraySerializer();
            var axisMembers = serArr.Deserialize(element, XNamesCache["0"], new AxisMemberXmlTypeSerializer());

            var tuple = new Tuple(axisMembers);

            // The back-reference can only be set after the Tuple has been built from the completed
            // member list, so it is done here rather than in the member serializer.
            foreach (var member in axisMembers)            
                member.Position = tuple;          

            return tuple;   
        }
    }
}
