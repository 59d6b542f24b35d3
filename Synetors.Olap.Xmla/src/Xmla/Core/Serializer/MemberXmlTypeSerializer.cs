/*
 * Turns one XMLA rowset row into a Member, reading every column from the rowset namespace through
 * SerializerUtils. Names, captions and unique names are copied as text, while level number, member
 * type, children cardinality, scope and parent level are parsed into numbers. The numeric columns
 * differ in how they treat absence, so a missing column may throw, become null or become zero
 * depending on which one it is.
 */
using System.Xml;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MemberXmlTypeSerializer : IXmlTypeSerializer<Member>
    {
        public Member Deserialize(XNode node)
        {
            // Non-element nodes yield null rather than a Member.
            if (node.NodeType !=XmlNodeType.Element)
                return null;

            var e = (XElement)node;
            
            // Each column is looked up by exact name; a missing element gives null text.
            var catalogName = SerializerUtils.GetText(e.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var cubeName = SerializerUtils.GetText(e.Element(XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var name = SerializerUtils.GetText(e.Element(XName.Get("MEMBER_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var uniqueName = SerializerUtils.GetText(e.Element(XName.Get("MEMBER_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var memberType = SerializerUtils.GetText(e.Element(XName.Get("MEMBER_TYPE", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var dimensionUniqueName = SerializerUtils.GetText(e.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var hierarchyUniqueName = SerializerUtils.GetText(e.Element(XName.Get("HIERARCHY_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var levelUniqueName = SerializerUtils.GetText(e.Element(XName.Get("LEVEL_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var caption = SerializerUtils.GetText(e.Element(XName.Get("MEMBER_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var description = SerializerUtils.GetText(e.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var level = SerializerUtils.GetText(e.Element(XName.Get("LEVEL_NUMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var childrenCardinality = SerializerUtils.GetText(e.Element(XName.Get("CHILDREN_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var parentUniqueName = SerializerUtils.GetText(e.Element(XName.Get("PARENT_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var scope = SerializerUtils.GetText(e.Element(XName.Get("SCOPE", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var parentLevelString = SerializerUtils.GetText(e.Element(XName.Get("PARENT_LEVEL", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // LEVEL_NUMBER, MEMBER_TYPE and CHILDREN_CARDINALITY are required: null text makes
            // int.Parse throw. SCOPE becomes null only when the column is missing, and empty text
            // throws FormatException. PARENT_LEVEL falls back to 0 when missing or empty. For
            // example, LEVEL_NUMBER 2, MEMBER_TYPE 1, CHILDREN_CARDINALITY 5, no SCOPE and empty
            // PARENT_LEVEL give LevelDepth 2, MemberType value 1, ChildrenCardinality 5, Scope
            // null and ParentLevel 0.
            var member = new Member
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                DimensionUniqueName = dimensionUniqueName,
                HierarchyUniqueName = hierarchyUniqueName,
                LevelUniqueName = levelUniqueName,
                LevelDepth = int.Parse(level),
                Name = name,
                UniqueName = uniqueName,
                MemberType = (MemberType)(int.Parse(memberType)),
                Caption = caption,
                ChildrenCardinality = int.Parse(childrenCardinality),
                Description = description,
                ParentUniqueName = parentUniqueName,
                Scope = scope == null ? (int?)null : int.Parse(scope),
                ParentLevel = string.IsNullOrEmpty(parentLevelString) ? 0 : int.Parse(parentLevelString)
            };



            return member;
        }
    }
}
