/*
 * Reads one Cell element. The CellOrdinal attribute is parsed as an int, and each child element is
 * stored in Properties under its local name.
 */
using Synetors.Olap.Core.Data;
using System;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class CellXmlTypeSerializer : IXmlTypeSerializer<Cell>
    {
        public Cell Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string cellOrdinal = ele.Attribute(XName.Get("CellOrdinal")).Value;

            Cell cell = new Cell()
            {
                CellOrdinal = int.Parse(cellOrdinal),
            };

            // Every child is copied with no filtering, so a child named Value with text 5 becomes
            // the property Value = 5.
            foreach (XElement child in ele.Elements())
            {
                cell.Properties.Add(child.Name.LocalName, child.Value);
            }

            return cell;
        }
    }
}
