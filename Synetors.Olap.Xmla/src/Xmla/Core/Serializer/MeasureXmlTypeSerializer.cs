/*
 * Turns one XMLA rowset row into a Measure. Text columns are copied through SerializerUtils, so
 * missing ones become null; the aggregator column alone is parsed, making it the one column whose
 * absence or bad text stops deserialization of the row.
 */
using System.Xml;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureXmlTypeSerializer : IXmlTypeSerializer<Measure>
    {
        public Measure Deserialize(XNode node)
        {
            // Non-element nodes yield null so callers can skip them.
            if (node.NodeType !=XmlNodeType.Element)
                return null;

            var e = (XElement)node;

            // create a measure
            var name = SerializerUtils.GetText(e.Element(XName.Get("MEASURE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var uniqueName = SerializerUtils.GetText(e.Element(XName.Get("MEASURE_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var caption = SerializerUtils.GetText(e.Element(XName.Get("MEASURE_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var description = SerializerUtils.GetText(e.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var defaultFormatString = SerializerUtils.GetText(e.Element(XName.Get("DEFAULT_FORMAT_STRING", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var measureGroupName = SerializerUtils.GetText(e.Element(XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var aggregatorTypeString =
                SerializerUtils.GetText(e.Element(XName.Get("MEASURE_AGGREGATOR",
                                                            "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // int.Parse uses the current culture and throws ArgumentNullException when the column
            // is missing and FormatException on non-numeric text; the enum cast does not check
            // range, so 99 becomes an AggregatorType value of 99 even if no member has that value.
            var aggregatorType = (AggregatorType)(int.Parse(aggregatorTypeString));
            // Display folder stays raw text and may be null.
            var measureDisplayFolder = SerializerUtils.GetText(e.Element(XName.Get("MEASURE_DISPLAY_FOLDER", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            

            var measure = new Measure
            {
                Name = name,
                UniqueName = uniqueName,
                Caption = caption,
                Description = description,
                DefaultFormatString = defaultFormatString,
                MeasureGroupName = measureGroupName,
                AggregatorType = aggregatorType,
                MeasureDisplayFolder = measureDisplayFolder
            };

            return measure;
        }
    }
}
