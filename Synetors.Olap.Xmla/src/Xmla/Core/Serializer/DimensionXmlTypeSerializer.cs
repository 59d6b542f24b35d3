/*
 * Maps one MDSCHEMA_DIMENSIONS row to a Dimension. Names, caption and description are copied as
 * text, and DIMENSION_TYPE becomes a DimensionType.
 */
using Synetors.Olap.Core.Data;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class DimensionXmlTypeSerializer : IXmlTypeSerializer<Dimension>
    {
        public Dimension Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string name = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string uname = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string dimCaption = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string description = SerializerUtils.GetText(ele.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string typeStr = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_TYPE", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // DIMENSION_TYPE is required, because int.Parse throws on null or non-numeric text.
            // The cast accepts any int, so a number with no matching DimensionType member still
            // passes as that raw value: text 3 becomes (DimensionType)3.
            DimensionType type = (DimensionType)int.Parse(typeStr);

            return new Dimension()
            {
                Name = name,
                UniqueName = uname,
                Caption = dimCaption,
                Description = description,
                DimensionType = type
            };
        }
    }
}
