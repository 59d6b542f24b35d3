/*
 * Turns one rowset row element into a MeasureGroup holding its catalog, cube, name, caption and
 * description. The first constructor call fills a static XName cache, and Deserialize reads each
 * column through it. Every value stays a string, and a missing column becomes null.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureGroupXmlTypeSerializer : IXmlTypeSerializer<MeasureGroup>
    {
        /// <summary>
        /// Shared by all instances of this class. It is a separate field from the caches of the
        /// same name in the other serializers.
        /// </summary>
        private static Dictionary<string, XName> XNamesCache;

        public MeasureGroupXmlTypeSerializer()
        {
            if (XNamesCache != null)
            {
                return;
            }

            XNamesCache = new Dictionary<string, XName>();

            XNamesCache["CATALOG_NAME"] = XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["CUBE_NAME"] = XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASUREGROUP_NAME"] = XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASUREGROUP_CAPTION"] = XName.Get("MEASUREGROUP_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DESCRIPTION"] = XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
        }

        public MeasureGroup Deserialize(XNode node)
        {
            // A node that is not an element gives null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var catalogName = SerializerUtils.GetText(element.Element(XNamesCache["CATALOG_NAME"]));
            var cubeName = SerializerUtils.GetText(element.Element(XNamesCache["CUBE_NAME"]));
            var measureGroupName = SerializerUtils.GetText(element.Element(XNamesCache["MEASUREGROUP_NAME"]));
            var measureGroupCaption = SerializerUtils.GetText(element.Element(XNamesCache["MEASUREGROUP_CAPTION"]));
            var description = SerializerUtils.GetText(element.Element(XNamesCache["DESCRIPTION"]));

            // MEASUREGROUP_NAME goes to Name and MEASUREGROUP_CAPTION goes to Caption; nothing is
            // parsed, so this step cannot throw on bad text.
            var deserializedItem = new MeasureGroup
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                Name = measureGroupName,
                Caption = measureGroupCaption,
                Description = description
            };

            return deserializedItem;
        }
    }
}
