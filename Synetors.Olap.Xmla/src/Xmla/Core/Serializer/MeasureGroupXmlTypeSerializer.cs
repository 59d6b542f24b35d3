/*
 * Turns one XMLA rowset row into a MeasureGroup, copying catalog, cube, name, caption and
 * description columns as text. Nothing is parsed, so missing columns give null fields instead of
 * errors.
 */
using System.Xml;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureGroupXmlTypeSerializer : IXmlTypeSerializer<MeasureGroup>
    {
        public MeasureGroup Deserialize(XNode node)
        {
            // Non-element nodes yield null rather than throwing.
            if (node.NodeType !=XmlNodeType.Element)
                return null;

            var e = (XElement)node;
            
            // Each lookup uses an exact name in the rowset namespace.
            var catalogName = SerializerUtils.GetText(e.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var cubeName = SerializerUtils.GetText(e.Element(XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var name = SerializerUtils.GetText(e.Element(XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var caption = SerializerUtils.GetText(e.Element(XName.Get("MEASUREGROUP_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var description = SerializerUtils.GetText(e.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            

            var measureGroup = new MeasureGroup
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                Name = name,
                Caption = caption,
                Description = description
            };



            return measureGroup;
        }
    }
}
