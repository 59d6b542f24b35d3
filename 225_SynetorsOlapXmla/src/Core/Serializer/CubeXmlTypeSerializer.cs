/*
 * Maps one row of the cube schema rowset into a Cube. Each column is read from the child element
 * of the same name in the rowset namespace. Text columns are copied as they are, the cube type
 * string becomes an enum value, and the two update columns are read as date-times.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class CubeXmlTypeSerializer
        : IXmlTypeSerializer<Cube>
    {
        public Cube Deserialize(System.Xml.Linq.XNode node)
        {
            // A non-element node gives null instead of a Cube.
            if(node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;            
            
            var name = element.Element(XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            var caption = element.Element(XName.Get("CUBE_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            var description = element.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            
            var cubeTypeStr = element.Element(XName.Get("CUBE_TYPE", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            // Only the exact strings "CUBE" and "DIMENSION" map to their enum values. Any other
            // text, including null or "cube" in lower case, gives CubeType.None.
            var cubeType = cubeTypeStr == "CUBE" ? CubeType.Cube :
                cubeTypeStr == "DIMENSION" ? CubeType.Dimension : CubeType.None;

            var catalogName = element.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetText();
            // The pairing is crossed relative to the column names: LAST_DATA_UPDATE goes to
            // LastProcessed, and LAST_SCHEMA_UPDATE goes to LastUpdated.
            var lastProcessed = element.Element(XName.Get("LAST_DATA_UPDATE", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetDateTime();
            var lastUpdated = element.Element(XName.Get("LAST_SCHEMA_UPDATE", "urn:schemas-microsoft-com:xml-analysis:rowset")).GetDateTime();
            
            return new Cube
            {
                Name = name,
                Caption = caption,
                Description = description,
                CubeType = cubeType,
                CatalogName = catalogName,
                LastProcessed = lastProcessed,
                LastUpdated = lastUpdated
            };
        }
    }
}
