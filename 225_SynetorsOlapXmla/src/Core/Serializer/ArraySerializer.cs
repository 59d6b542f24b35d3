/*
 * Collects every direct child of the given element that has the row name, in document order, and
 * turns each one into a T through the supplied serializer.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class ArraySerializer
    {
        public List<T> Deserialize<T>(XElement element, XName rowElementName, IXmlTypeSerializer<T> serializer)
        {
            var result = new List<T>();
            foreach (var row in element.Elements(rowElementName))
                result.Add(serializer.Deserialize(row));
            
            return result;
        }
    }
}
