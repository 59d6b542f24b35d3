/*
 * Turns one rowset row element into a MeasureGroupDimension. The first constructor call fills a
 * static XName cache, and Deserialize looks up every column in that cache, so an instance must be
 * constructed before Deserialize runs. Text columns pass through SerializerUtils.GetText, and the
 * visibility and fact-dimension flags go through GetBoolean. The two cardinality columns are
 * mapped to CardinalityType.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureGroupDimensionXmlTypeSerializer : IXmlTypeSerializer<MeasureGroupDimension>
    {
        /// <summary>
        /// Shared by all instances and keyed by column local name. It stays null until the first
        /// constructor call. Every key that Deserialize uses must be added in the constructor, or
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, XName> XNamesCache;

        public MeasureGroupDimensionXmlTypeSerializer()
        {
            // Later instances reuse the cache built by the first one.
            if (XNamesCache != null)
            {
                return;
            }

            XNamesCache = new Dictionary<string, XName>();

            // Each entry maps a local name to the same name in the XML for Analysis rowset
            // namespace.
            XNamesCache["CATALOG_NAME"] = XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["CUBE_NAME"] = XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASUREGROUP_NAME"] = XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_UNIQUE_NAME"] = XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["MEASUREGROUP_CARDINALITY"] = XName.Get("MEASUREGROUP_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_CARDINALITY"] = XName.Get("DIMENSION_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_IS_VISIBLE"] = XName.Get("DIMENSION_IS_VISIBLE", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_IS_FACT_DIMENSION"] = XName.Get("DIMENSION_IS_FACT_DIMENSION", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_PATH"] = XName.Get("DIMENSION_PATH", "urn:schemas-microsoft-com:xml-analysis:rowset");
            XNamesCache["DIMENSION_GRANULARITY"] = XName.Get("DIMENSION_GRANULARITY", "urn:schemas-microsoft-com:xml-analysis:rowset");
        }

        public MeasureGroupDimension Deserialize(XNode node)
        {
            // A node that is not an element gives null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var catalogName = SerializerUtils.GetText(element.Element(XNamesCache["CATALOG_NAME"]));
            var cubeName = SerializerUtils.GetText(element.Element(XNamesCache["CUBE_NAME"]));
            var measureGroupName = SerializerUtils.GetText(element.Element(XNamesCache["MEASUREGROUP_NAME"]));
            var dimensionUniqueName = SerializerUtils.GetText(element.Element(XNamesCache["DIMENSION_UNIQUE_NAME"]));
            var measureGroupCardinalityStr = SerializerUtils.GetText(element.Element(XNamesCache["MEASUREGROUP_CARDINALITY"]));
            var dimensionCardinalityStr = SerializerUtils.GetText(element.Element(XNamesCache["DIMENSION_CARDINALITY"]));
            // GetBoolean compares the text to "true" without regard to case, so "TRUE" gives true
            // and "1" gives false. A missing column gives null text, and ToLower then throws
            // NullReferenceException.
            var isDimensionVisible = SerializerUtils.GetBoolean(element.Element(XNamesCache["DIMENSION_IS_VISIBLE"]));
            var isFactDimension = SerializerUtils.GetBoolean(element.Element(XNamesCache["DIMENSION_IS_FACT_DIMENSION"]));
            var dimensionPath = SerializerUtils.GetText(element.Element(XNamesCache["DIMENSION_PATH"]));
            var dimensionGranularity = SerializerUtils.GetText(element.Element(XNamesCache["DIMENSION_GRANULARITY"]));

            // Only the exact text "ONE" maps to CardinalityType.One. "MANY", "one", an empty value
            // or a missing column all map to Many.
            var deserializedItem = new MeasureGroupDimension
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                MeasureGroupName = measureGroupName,
                DimensionUniqueName = dimensionUniqueName,
                MeasureGroupCardinality = measureGroupCardinalityStr == "ONE" ? CardinalityType.One : CardinalityType.Many,
                DimensionCardinality = dimensionCardinalityStr == "ONE" ? CardinalityType.One : CardinalityType.Many,
                IsDimensionVisible = isDimensionVisible,
                IsFactDimension = isFactDimension,
                DimensionPath = dimensionPath,
                DimensionGranularity = dimensionGranularity
            };
            return deserializedItem;
        }
    }
}
