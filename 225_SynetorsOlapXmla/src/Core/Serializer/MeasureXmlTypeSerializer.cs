/*
 * Turns one rowset row element into a Measure. The first constructor call builds a static XName
 * cache, and Deserialize reads each column through it with SerializerUtils.GetText. All fields
 * stay text except the aggregator, which is parsed into AggregatorType.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureXmlTypeSerializer : IXmlTypeSerializer<Measure>
    {
        /// <summary>
        /// Shared by all instances and keyed by column local name. Every key that Deserialize reads
        /// must be added in the constructor, or the lookup throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, XName> XNamesCache;

        public MeasureXmlTypeSerializer()
        {
            if (XNamesCache != null)
            {
                return;
            }

            XNamesCache = new Dictionary<string, XName>();

            XNamesCache["MEASURE_NAME"] = XName.Get("MEASURE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASURE_UNIQUE_NAME"] = XName.Get("MEASURE_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASURE_CAPTION"] = XName.Get("MEASURE_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DESCRIPTION"] = XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DEFAULT_FORMAT_STRING"] = XName.Get("DEFAULT_FORMAT_STRING", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASUREGROUP_NAME"] = XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASURE_AGGREGATOR"] = XName.Get("MEASURE_AGGREGATOR", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASURE_DISPLAY_FOLDER"] = XName.Get("MEASURE_DISPLAY_FOLDER", "urn:schemas-microsoft-com:xml-analysis:rowset");
        }

        public Measure Deserialize(XNode node)
        {
            // A node that is not an element gives null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var name = SerializerUtils.GetText(element.Element(XNamesCache["MEASURE_NAME"]));
            var uniqueName = SerializerUtils.GetText(element.Element(XNamesCache["MEASURE_UNIQUE_NAME"]));
            var caption = SerializerUtils.GetText(element.Element(XNamesCache["MEASURE_CAPTION"]));
            var description = SerializerUtils.GetText(element.Element(XNamesCache["DESCRIPTION"]));
            var defaultFormatString = SerializerUtils.GetText(element.Element(XNamesCache["DEFAULT_FORMAT_STRING"]));
            var measureGroupName = SerializerUtils.GetText(element.Element(XNamesCache["MEASUREGROUP_NAME"]));
            // MEASURE_AGGREGATOR is required: a missing column throws ArgumentNullException and
            // non-numeric text throws FormatException. The parsed number is cast without checking
            // that AggregatorType defines it, so "1" becomes (AggregatorType)1 whatever that
            // member is.
            var aggregatorType = (AggregatorType)int.Parse(SerializerUtils.GetText(element.Element(XNamesCache["MEASURE_AGGREGATOR"])));
            var measureDisplayFolder = SerializerUtils.GetText(element.Element(XNamesCache["MEASURE_DISPLAY_FOLDER"]));

            // The display folder, format string and description stay null when their columns are
            // absent.
            var deserializedItem = new Measure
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

            return deserializedItem;
        }
    }
}
