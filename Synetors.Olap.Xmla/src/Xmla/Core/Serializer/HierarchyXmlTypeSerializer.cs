/*
 * Maps one MDSCHEMA_HIERARCHIES row to a Hierarchy. Names, caption, description, default and all
 * members, owning dimension and display folder are copied as text, and HIERARCHY_ORIGIN becomes a
 * HierarchyOrigin.
 */
using Synetors.Olap.Core.Data;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class HierarchyXmlTypeSerializer : IXmlTypeSerializer<Hierarchy>
    {
        public Hierarchy Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string name = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string uName = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string hierarchyCaption = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string description = SerializerUtils.GetText(ele.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // DEFAULT_MEMBER and ALL_MEMBER are kept as the text the row holds and are not
            // resolved to member objects.
            string defaultMember = SerializerUtils.GetText(ele.Element(XName.Get("DEFAULT_MEMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string allMember = SerializerUtils.GetText(ele.Element(XName.Get("ALL_MEMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // DIMENSION_UNIQUE_NAME links the hierarchy to its dimension by name only.
            string dimensionUniqueName = SerializerUtils.GetText(ele.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string hierarchyDisplayFolder = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_DISPLAY_FOLDER", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string hierarchyOriginStr = SerializerUtils.GetText(ele.Element(XName.Get("HIERARCHY_ORIGIN", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // Null origin text defaults to 1 before the cast. Empty text is not caught here, so
            // int.Parse throws FormatException on it. Text 2 becomes (HierarchyOrigin)2 whether or
            // not a member has that value.
            HierarchyOrigin hierarchyOrigin = (HierarchyOrigin)(hierarchyOriginStr == null ? 1 : int.Parse(hierarchyOriginStr));

            return new Hierarchy()
            {
                Name = name,
                UniqueName = uName,
                Caption = hierarchyCaption,
                Description = description,
                DefaultMember = defaultMember,
                AllMember = allMember,
                DimensionUniqueName = dimensionUniqueName,
                HierarchyDisplayFolder = hierarchyDisplayFolder,
                HierarchyOrigin = hierarchyOrigin
            };
        }
    }
}
