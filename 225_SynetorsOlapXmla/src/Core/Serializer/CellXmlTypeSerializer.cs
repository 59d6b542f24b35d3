/*
 * Turns a cell element into a Cell. The ordinal comes from the CellOrdinal attribute, and
 * Properties holds the text of every child element, keyed by local name.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class CellXmlTypeSerializer
        : IXmlTypeSerializer<Cell>
    {
        public Cell Deserialize(System.Xml.Linq.XNode node)
        {            
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;
            
            var element = (XElement)node;
            var cellOrdinal = element.Attribute(XName.Get("CellOrdinal", "")).Value;

            var cell = new Cell
            {
                CellOrdinal = int.Parse(cellOrdinal)
            };

            // At runtime Properties must really be a Dictionary<string, object>, or the cast
            // throws. A repeated child name makes Add throw.
            foreach (var childElement in element.Elements())
                ((Dictionary<string, object>)cell.Properties).Add(childElement.Name.LocalName, childElement.Value);
            
            return cell;
        }
    }
}
