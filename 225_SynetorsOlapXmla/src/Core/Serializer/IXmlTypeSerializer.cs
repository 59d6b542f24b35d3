/*
 * Declares the conversion of a LINQ to XML node into a T.
 */
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal interface IXmlTypeSerializer<T>
    {
        T Deserialize(XNode node);
    }
}
