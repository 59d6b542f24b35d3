/*
 * Turns an axis element into an Axis. It reads the name attribute, then passes each Tuple child of
 * the Tuples element through TupleXmlTypeSerializer using ArraySerializer. The member count of the
 * first tuple becomes the per-tuple width of the whole axis.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class AxisXmlTypeSerializer
        : IXmlTypeSerializer<Axis>
    {
        static Dictionary<string, XName> XNamesCache;

        public AxisXmlTypeSerializer()
        {
            if (XNamesCache == null)
            {
                XNamesCache = new Dictionary<string, XName>();
                XNamesCache["0"] = XName.Get("Tuple", "urn:schemas-microsoft-com:xml-analysis:mddataset");

                XNamesCache["1"] = XName.Get("Tuples", "urn:schemas-microsoft-com:xml-analysis:mddataset");                
            }
        }

        public Axis Deserialize(System.Xml.Linq.XNode node)
        {
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;
            var name = element.Attribute(XName.Get("name", "")).GetText();

            // If the axis has no Tuples child, this is null and ArraySerializer throws when it
            // asks that null element for its children.
            var tuplesElement = element.Element(XNamesCache["1"]);
            var serArr = new ArraySerializer();
            var tuples = serArr.Deserialize(tuplesElement, XNamesCache["0"], new TupleXmlTypeSerializer());

            // An empty axis gets width 0. Three tuples of two members each give 2, because only
            // tuples[0] is inspected.
            var membersPerTuple = 0;
            if (tuples.Count > 0)
                membersPerTuple = tuples[0].Members.Count;

            return new Axis(tuples, membersPerTuple) { Name = name };
        }
    }
}
