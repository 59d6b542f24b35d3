/*
 * Maps one row of the catalog rowset into a Catalog, reading only the CATALOG_NAME and DESCRIPTION
 * columns.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
namespace Synetors.Olap.Xmla.Core.Serializer
{
    class DatabaseXmlTypeSerializer
        : IXmlTypeSerializer<Catalog>
    {
        public Catalog Deserialize(System.Xml.Linq.XNode node)
        {
            if(node.NodeType != System.Xml.XmlNodeType.Element)
                return null;
            
            var element = (XElement)node;

            var name = element.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            var description = element.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();

            // Name, Caption and UniqueName all receive the same CATALOG_NAME text, so for a
            // catalog built here they are always equal.
            return new Catalog
            {
                Name = name,
                Caption = name,
                UniqueName = name,                
                Description = description
            };
        }
    }
}
