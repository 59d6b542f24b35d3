/*
 * Maps one row of the hierarchy rowset into a Hierarchy. The constructor fills a static table from
 * column name to XName on first use, and Deserialize reads nine columns through that table by the
 * same strings. Most columns are copied as text. The origin column is parsed into the
 * HierarchyOrigin enum, with a default when the value is null.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class HierarchyXmlTypeSerializer
        : IXmlTypeSerializer<Hierarchy>
    {
        /// <summary>
        /// Static and shared; filled by whichever instance is constructed first and keyed by plain
        /// column names, which Deserialize must repeat exactly.
        /// </summary>
        static Dictionary<string, XName> XNamesCache;

        public HierarchyXmlTypeSerializer()
        {
            // The null check stops later instances from rebuilding the table.
            if (XNamesCache == null)
            {
                XNamesCache = new Dictionary<string, XName>();
                const string schema = "urn:schemas-microsoft-com:xml-analysis:rowset";
                const string name = "HIERARCHY_NAME";
                XNamesCache[name] = XName.Get(name, schema);

                const string uniqueName = "HIERARCHY_UNIQUE_NAME";
                XNamesCache[uniqueName] = XName.Get(uniqueName, schema);

                const string caption = "HIERARCHY_CAPTION";
                XNamesCache[caption] = XName.Get(caption, schema);

                const string description = "DESCRIPTION";
                XNamesCache[description] = XName.Get(description, schema);

                const string defMember = "DEFAULT_MEMBER";
                XNamesCache[defMember] = XName.Get(defMember, schema);

                const string all = "ALL_MEMBER";
                XNamesCache[all] = XName.Get(all, schema);                

                const string dimUniqueName = "DIMENSION_UNIQUE_NAME";
                XNamesCache[dimUniqueName] = XName.Get(dimUniqueName, schema);

                const string displayFolder = "HIERARCHY_DISPLAY_FOLDER";
                XNamesCache[displayFolder] = XName.Get(displayFolder, schema);

                const string hierachyOrigin = "HIERARCHY_ORIGIN";
                XNamesCache[hierachyOrigin] = XName.Get(hierachyOrigin, schema);
            }
        }

        public Hierarchy Deserialize(System.Xml.Linq.XNode node)
        {
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;
            
            var name = element.Element(XNamesCache["HIERARCHY_NAME"]).GetText();
            var uniqueName = element.Element(XNamesCache["HIERARCHY_UNIQUE_NAME"]).GetText();
            var caption = element.Element(XNamesCache["HIERARCHY_CAPTION"]).GetText();
            var description = element.Element(XNamesCache["DESCRIPTION"]).GetText();
            var defMember = element.Element(XNamesCache["DEFAULT_MEMBER"]).GetText();
            var allMember = element.Element(XNamesCache["ALL_MEMBER"]).GetText();
            
            var dimensionUniqueName = element.Element(XNamesCache["DIMENSION_UNIQUE_NAME"]).GetText();
            // Despite the variable name, this is the HIERARCHY_DISPLAY_FOLDER column, and it is
            // stored in HierarchyDisplayFolder.
            var hierarchyDisplayName = element.Element(XNamesCache["HIERARCHY_DISPLAY_FOLDER"]).GetText();
            
            var hierarchyOrigin = element.Element(XNamesCache["HIERARCHY_ORIGIN"]).GetText();

            // A null origin defaults to AttributeHierarchy. Otherwise the text is parsed as an int
            // and cast, so "1" gives (HierarchyOrigin)1, while empty or non-numeric text makes
            // int.Parse throw.
            return new Hierarchy
            {
                Name = name,
                UniqueName = uniqueName,
                Caption = caption,
                Description = description,
                DefaultMember = defMember,
                AllMember = allMember,                

                HierarchyDisplayFolder = hierarchyDisplayName,
                DimensionUniqueName = dimensionUniqueName,

                HierarchyOrigin = hierarchyOrigin == null ? HierarchyOrigin.AttributeHierarchy : (HierarchyOrigin)int.Parse(hierarchyOrigin)
            };
        }
    }
}
