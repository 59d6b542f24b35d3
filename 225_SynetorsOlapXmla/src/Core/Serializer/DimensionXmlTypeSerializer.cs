/*
 * Maps one row of the dimension rowset into a Dimension. The first constructor call fills a static
 * table that maps each plain column name to its XName in the rowset namespace. Deserialize then
 * looks up each column by that same string. Any column read in Deserialize must therefore also be
 * added in the constructor, or the dictionary lookup throws KeyNotFoundException. The dimension
 * type column is parsed as an integer and cast to DimensionType.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class DimensionXmlTypeSerializer
        : IXmlTypeSerializer<Dimension>
    {
        /// <summary>
        /// Shared by every instance; the keys are the unqualified column names.
        /// </summary>
        static Dictionary<string, XName> XNamesCache;

        public DimensionXmlTypeSerializer()
        {
            // Only the first construction fills the table; later instances reuse it unchanged.
            if (XNamesCache == null)
            {
                XNamesCache = new Dictionary<string, XName>();
                const string schema = "urn:schemas-microsoft-com:xml-analysis:rowset";
                var nameAttrib = "DIMENSION_NAME";
                XNamesCache[nameAttrib] = XName.Get(nameAttrib, schema);

                var uniqueName = "DIMENSION_UNIQUE_NAME";
                XNamesCache[uniqueName] = XName.Get(uniqueName, schema);

                var caption = "DIMENSION_CAPTION";
                XNamesCache[caption] = XName.Get(caption, schema);

                var desc = "DESCRIPTION";
                XNamesCache[desc] = XName.Get(desc, schema);

                var dimType = "DIMENSION_TYPE";
                XNamesCache[dimType] = XName.Get(dimType, schema);

                var defHierarchy = "DEFAULT_HIERARCHY";
                XNamesCache[defHierarchy] = XName.Get(defHierarchy, schema);

            }
        }

        public Dimension Deserialize(System.Xml.Linq.XNode node)
        {

            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;

            var name = element.Element(XNamesCache["DIMENSION_NAME"]).GetText();
            var uniqueName = element.Element(XNamesCache["DIMENSION_UNIQUE_NAME"]).GetText();
            var caption = element.Element(XNamesCache["DIMENSION_CAPTION"]).GetText();
            var description = element.Element(XNamesCache["DESCRIPTION"]).GetText();

            // int.Parse throws on empty or non-numeric text. A number with no matching enum member
            // still casts without error, so "99" becomes (DimensionType)99.
            var dimensionType = (DimensionType)int.Parse(element.Element(XNamesCache["DIMENSION_TYPE"]).GetText());

            var defaultHierarchy = element.Element(XNamesCache["DEFAULT_HIERARCHY"]).GetText(); ;

            return new Dimension
            {
                Name = name,
                UniqueName = uniqueName,
                Caption = caption,
                Description = description,

                DimensionType = dimensionType,

                DefaultHierarchy = defaultHierarchy
            };
        }
    }
}
