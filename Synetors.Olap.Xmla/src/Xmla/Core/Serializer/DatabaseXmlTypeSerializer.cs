/*
 * Maps one DBSCHEMA_CATALOGS row to a Catalog, using only the CATALOG_NAME and DESCRIPTION
 * columns.
 */
using Synetors.Olap.Core.Data;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class DatabaseXmlTypeSerializer : IXmlTypeSerializer<Catalog>
    {
        public Catalog Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string catalogName = SerializerUtils.GetText(ele.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            string description = SerializerUtils.GetText(ele.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // The single catalog name fills Name, Caption and UniqueName, so a row with
            // CATALOG_NAME Sales sets all three to Sales.
            return new Catalog()
            {
                Name = catalogName,
                Caption = catalogName,
                UniqueName = catalogName,
                Description = description,
            };
        }
    }
}
