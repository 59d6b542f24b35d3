/*
 * Turns the root element of an XMLA execute result into a Result, choosing its shape by the
 * element's namespace. A root in the xml-analysis:empty namespace gives a Result flagged empty. An
 * mddataset root has its Axes and CellData children converted by ArraySerializer, with
 * AxisXmlTypeSerializer handling each Axis and CellXmlTypeSerializer each Cell. Any other
 * namespace or a non-element node gives null.
 */
using System.Xml;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class ResultXmlTypeSerializer : IXmlTypeSerializer<Result>
    {
        public Result Deserialize(XNode node)
        {

            if (node.NodeType !=XmlNodeType.Element)
                return null;

            var e = (XElement)node;

            // Only the namespace decides the branch; the root's local name is not checked.
            var ns = e.Name.NamespaceName;
            // The whole node's text is kept on each non-null Result as SourceXml.
            var resultText = node.ToString();

            switch(ns)
            {
                // An empty result carries only the source text and the flag; Axes and Cells stay
                // unset.
                case "urn:schemas-microsoft-com:xml-analysis:empty":
                    return new Result { SourceXml = resultText, IsEmpty = true };
                // One ArraySerializer instance serves both axes and cells.
                case "urn:schemas-microsoft-com:xml-analysis:mddataset":
                    {
                        // Axes and CellData are looked up as direct children only; what a missing
                        // one produces is left to ArraySerializer.
                        var axesElement = e.Element(XName.Get("Axes", "urn:schemas-microsoft-com:xml-analysis:mddataset"));
                        var arraySerializer = new ArraySerializer();
                        var axes = arraySerializer.Deserialize<Axis>(axesElement, XName.Get("Axis", "urn:schemas-microsoft-com:xml-analysis:mddataset"), new AxisXmlTypeSerializer());

                        var cellData = e.Element(XName.Get("CellData", "urn:schemas-microsoft-com:xml-analysis:mddataset"));
                        var cells = arraySerializer.Deserialize<Cell>(cellData, XName.Get("Cell", "urn:schemas-microsoft-com:xml-analysis:mddataset"), new CellXmlTypeSerializer());

                        return new Result
                        {
                            SourceXml = resultText,
                            Axes = axes,
                            Cells = cells
                        };
                    }
                // Null here is the same signal as for a non-element node, so callers cannot tell
                // an unknown namespace from a non-element input.
                default:
                    return null;
            }
        }
    }
}
