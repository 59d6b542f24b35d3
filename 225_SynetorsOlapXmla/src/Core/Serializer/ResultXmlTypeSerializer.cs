/*
 * Wraps any node, element or not, in a Result by storing it as SourceNode without reading its
 * content.
 */
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class ResultXmlTypeSerializer : IXmlTypeSerializer<Result>
    {
        public Result Deserialize(XNode node)
        {
            var deserializedItem = new Result
            {
                SourceNode = node
            };
            return deserializedItem;
        }
    }
}
