/*
 * Turns one rowset row element into a Member. The first constructor call fills a static XName
 * cache. Deserialize reads fifteen columns as text, then parses the numeric ones while it builds
 * the Member. The level number, member type and children cardinality are required integers, scope
 * is a nullable integer, and parent level defaults to 0.
 */
using System.Xml.Linq;
using System.Collections.Generic;

using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MemberXmlTypeSerializer : IXmlTypeSerializer<Member>
    {
        /// <summary>
        /// Shared by all instances and keyed by column local name. Every key that Deserialize reads
        /// through the indexer must be added in the constructor, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, XName> XNamesCache;

        public MemberXmlTypeSerializer()
        {
            if (XNamesCache != null)
            {
                return;
            }

            XNamesCache = new Dictionary<string, XName>();

            XNamesCache["CATALOG_NAME"] = XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["CUBE_NAME"] = XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEMBER_NAME"] = XName.Get("MEMBER_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEMBER_UNIQUE_NAME"] = XName.Get("MEMBER_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEMBER_TYPE"] = XName.Get("MEMBER_TYPE", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_UNIQUE_NAME"] = XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["HIERARCHY_UNIQUE_NAME"] = XName.Get("HIERARCHY_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["LEVEL_UNIQUE_NAME"] = XName.Get("LEVEL_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEMBER_CAPTION"] = XName.Get("MEMBER_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DESCRIPTION"] = XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["LEVEL_NUMBER"] = XName.Get("LEVEL_NUMBER", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["CHILDREN_CARDINALITY"] = XName.Get("CHILDREN_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["PARENT_UNIQUE_NAME"] = XName.Get("PARENT_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["SCOPE"] = XName.Get("SCOPE", "urn:schemas-microsoft-com:xml-analysis:rowset");
            // Deserialize builds the PARENT_LEVEL name directly instead of reading this entry.
            // Both give an equal XName, so the lookup finds the same element either way.
            XNamesCache["PARENT_LEVEL"] = XName.Get("PARENT_LEVEL", "urn:schemas-microsoft-com:xml-analysis:rowset");
        }

        public Member Deserialize(XNode node)
        {
            // A node that is not an element gives null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var catalogName = SerializerUtils.GetText(element.Element(XNamesCache["CATALOG_NAME"]));
            var cubeName = SerializerUtils.GetText(element.Element(XNamesCache["CUBE_NAME"]));
            var memberName = SerializerUtils.GetText(element.Element(XNamesCache["MEMBER_NAME"]));
            var memberUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["MEMBER_UNIQUE_NAME"]));
            // MEMBER_TYPE is later parsed as an integer and cast to MemberType without checking
            // that the enum defines the value.
            var memberTypeStr = SerializerUtils.GetText(element.Element(XNamesCache["MEMBER_TYPE"]));
            var dimensionUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["DIMENSION_UNIQUE_NAME"]));
            var hierarchyUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["HIERARCHY_UNIQUE_NAME"]));
            var levelUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["LEVEL_UNIQUE_NAME"]));
            var memberCaption = SerializerUtils.GetText(element.Element(XNamesCache["MEMBER_CAPTION"]));
            var description = SerializerUtils.GetText(element.Element(XNamesCache["DESCRIPTION"]));
            var levelNumberStr = SerializerUtils.GetText(element.Element(XNamesCache["LEVEL_NUMBER"]));
            var childrenCardinalityStr = SerializerUtils.GetText(element.Element(XNamesCache["CHILDREN_CARDINALITY"]));
            var parentUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["PARENT_UNIQUE_NAME"]));
            // Scope becomes null only when the SCOPE column is absent. An empty SCOPE element
            // yields "", which int.Parse rejects with FormatException.
            var scopeStr = SerializerUtils.GetText(element.Element(XNamesCache["SCOPE"]));
            var parentLevelNumberStr = SerializerUtils.GetText(element.Element(XName.Get("PARENT_LEVEL", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // Parsing happens inside the initializer, so a bad numeric column throws before any
            // Member is returned. A missing LEVEL_NUMBER, MEMBER_TYPE or CHILDREN_CARDINALITY
            // throws ArgumentNullException, and non-numeric text throws FormatException.
            // ParentLevel treats a missing and an empty column alike: an absent column gives 0 and
            // "2" gives 2.
            var deserializedItem = new Member
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                DimensionUniqueName = dimensionUniqueName,
                HierarchyUniqueName = hierarchyUniqueName,
                LevelUniqueName = levelUniqueName,
                LevelDepth = int.Parse(levelNumberStr),
                Name = memberName,
                UniqueName = memberUniqueName,
                MemberType = (MemberType)int.Parse(memberTypeStr),
                Caption = memberCaption,
                ChildrenCardinality = int.Parse(childrenCardinalityStr),
                Description = description,
                ParentUniqueName = parentUniqueName,
                Scope = scopeStr == null ? (int?)null : int.Parse(scopeStr),
                ParentLevel = string.IsNullOrEmpty(parentLevelNumberStr) ? 0 : int.Parse(parentLevelNumberStr),
            };

            return deserializedItem;
        }
    }
}
