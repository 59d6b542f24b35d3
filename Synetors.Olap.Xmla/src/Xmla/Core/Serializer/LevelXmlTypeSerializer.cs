/*
 * Maps one MDSCHEMA_LEVELS row to a Level. Names, caption, description, parent dimension and
 * hierarchy names and the ordering property are copied as text, and three numeric columns are
 * parsed.
 */
using Synetors.Olap.Core.Data;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class LevelXmlTypeSerializer : IXmlTypeSerializer<Level>
    {
        public Level Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string lname = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string uName = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string levelCaption = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string description = SerializerUtils.GetText(ele.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string dimensionUniqueName = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string hierarchyUniqueName = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // LEVEL_NUMBER becomes Depth and LEVEL_CARDINALITY becomes MembersCount. Both go
            // through int.Parse with no default, so a row that lacks either one, or holds
            // non-numeric or out-of-range text, throws.
            string depth = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_NUMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string membersCount = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string origin = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_ORIGIN", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // LEVEL_ORDERING_PROPERTY is copied unchanged as text.
            string orderingProperty = SerializerUtils.GetText(ele.Element(XName.Get("LEVEL_ORDERING_PROPERTY", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // LEVEL_ORIGIN is the only optional number: null or empty text gives 0, and text 1
            // gives 1. It is stored from the parsed int without any enum cast.
            return new Level()
            {
                Name = lname,
                UniqueName = uName,
                Caption = levelCaption,
                Description = description,
                DimensionUniqueName = dimensionUniqueName,
                HierarchyUniqueName = hierarchyUniqueName,
                Depth = int.Parse(depth),
                MembersCount = int.Parse(membersCount),
                LevelOrigin = (string.IsNullOrEmpty(origin) ? 0 : int.Parse(origin)),
                LevelOrderingProperty = orderingProperty
            };
        }
    }
}
