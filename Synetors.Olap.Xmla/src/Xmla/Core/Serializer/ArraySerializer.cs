/*
 * Collects every direct child element with a given name, in document order, into a list by handing
 * each one to a per-type serializer.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class ArraySerializer
    {
        public List<T> Deserialize<T>(XElement element, XName rowElementName, IXmlTypeSerializer<T> serializer)
        {
            List<T> list = new List<T>();

            foreach (var node in element.Elements(rowElementName))
            {
                list.Add(serializer.Deserialize(node));
            }

            return list;
        }
    }
}
