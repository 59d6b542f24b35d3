/*
 * Turns one XMLA rowset row into a MeasureGroupDimension linking a measure group to a dimension.
 * Every field is read from a child element in the rowset namespace via SerializerUtils, so a
 * missing column gives null text or false rather than an error. Cardinality columns map to two
 * enum values, and visibility flags map to booleans.
 */
using System.Xml;
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class MeasureGroupDimensionXmlTypeSerializer : IXmlTypeSerializer<MeasureGroupDimension>
    {
        public MeasureGroupDimension Deserialize(XNode node)
        {
            // Non-element nodes such as text or comments yield null, so callers must skip null
            // rows.
            if (node.NodeType !=XmlNodeType.Element)
                return null;

            var e = (XElement)node;
            
            // Elements are matched by exact name in the rowset namespace; a missing element gives
            // null text.
            var catalogName = SerializerUtils.GetText(e.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var cubeName = SerializerUtils.GetText(e.Element(XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var measureGroupName = SerializerUtils.GetText(e.Element(XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var dimensionUniqueName = SerializerUtils.GetText(e.Element(XName.Get("DIMENSION_UNIQUE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            var mgCardinalityAsString = SerializerUtils.GetText(e.Element(XName.Get("MEASUREGROUP_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // Only the exact text ONE maps to One; anything else, including one in lower case,
            // other text or a missing column, becomes Many.
            var measureGroupCardinality = mgCardinalityAsString == "ONE" ? CardinalityType.One : CardinalityType.Many;

            var dimCardinalityAsString = SerializerUtils.GetText(e.Element(XName.Get("DIMENSION_CARDINALITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var dimensionCardinality = dimCardinalityAsString == "ONE" ? CardinalityType.One : CardinalityType.Many;

            // GetBoolean compares case-insensitively with true: TRUE gives true, while 1, missing
            // or any other text gives false.
            var isDimVisible = SerializerUtils.GetBoolean(e.Element(XName.Get("DIMENSION_IS_VISIBLE", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var isFactDim = SerializerUtils.GetBoolean(e.Element(XName.Get("DIMENSION_IS_FACT_DIMENSION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // Path and granularity are kept as raw text with no parsing.
            var dimensionPath = SerializerUtils.GetText(e.Element(XName.Get("DIMENSION_PATH", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var dimensionGranularity = SerializerUtils.GetText(e.Element(XName.Get("DIMENSION_GRANULARITY", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            var MGD = new MeasureGroupDimension
            {
                CatalogName = catalogName,
                CubeName = cubeName,
                MeasureGroupName = measureGroupName,
                DimensionUniqueName = dimensionUniqueName,
                MeasureGroupCardinality = measureGroupCardinality,
                DimensionCardinality = dimensionCardinality,
                IsDimensionVisible = isDimVisible,
                IsFactDimension = isFactDim,
                DimensionPath = dimensionPath,
                DimensionGranularity = dimensionGranularity
            };



            return MGD;
        }
    }
}
