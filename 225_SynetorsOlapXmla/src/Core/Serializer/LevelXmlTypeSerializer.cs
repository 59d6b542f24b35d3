/*
 * Turns one rowset row element into a Level. Deserialize reads the level columns as text through
 * SerializerUtils.GetText. It then converts the number, cardinality and origin columns to integers
 * while it builds the Level.
 */
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class LevelXmlTypeSerializer : IXmlTypeSerializer<Level>
    {
        public Level Deserialize(XNode node)
        {
            // A node that is not an element gives null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var levelName = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var uniqueName = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var levelCaption = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var description = SerializerUtils.GetText(element.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var dimensionUniqueName = SerializerUtils.GetText(element.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var hierarchyUniqueName = SerializerUtils.GetText(element.Element(XName.Get("HIERARCHY_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // LEVEL_NUMBER and LEVEL_CARDINALITY are required. int.Parse throws
            // ArgumentNullException when either column is missing and FormatException when its
            // text is not numeric.
            var levelNumberStr = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_NUMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var levelCardinalityStr = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // LEVEL_ORIGIN is optional: a missing or empty column maps to 0. For example, an
            // absent column gives 0 and "3" gives 3.
            var levelOriginStr = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_ORIGIN", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var levelOrderingProperty = SerializerUtils.GetText(element.Element(XName.Get("LEVEL_ORDERING_PROPERTY", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // Depth comes from LEVEL_NUMBER and MembersCount from LEVEL_CARDINALITY. Any parse
            // failure throws before a Level is returned.
            var deserializedItem = new Level
            {
                Name = levelName,
                UniqueName = uniqueName,
                Caption = levelCaption,
                Description = description,
                DimensionUniqueName = dimensionUniqueName,
                HierarchyUniqueName = hierarchyUniqueName,
                Depth = int.Parse(levelNumberStr),
                MembersCount = int.Parse(levelCardinalityStr),
                LevelOrigin = string.IsNullOrEmpty(levelOriginStr) ? 0 : int.Parse(levelOriginStr),
                LevelOrderingProperty = levelOrderingProperty,
            };
            return deserializedItem;
        }
    }
}
