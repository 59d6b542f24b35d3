/*
 * Turns one XML for Analysis rowset row element into a Kpi object. Deserialize looks up each KPI
 * column by its local name in the rowset namespace. It passes each column through
 * SerializerUtils.GetText, so a missing column becomes null, and copies the strings into a new
 * Kpi. Unlike the cached serializers in this folder, it builds each XName on every call, and it
 * parses no column into a number.
 */
using System.Xml.Linq;
using Synetors.Olap.Core.Data;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class KpiXmlTypeSerializer : IXmlTypeSerializer<Kpi>
    {
        #region IXmlTypeSerializer<Kpi> Members

        /// <summary>
        /// Returns null for a node that is not an element, such as text or a comment, so callers
        /// must skip nulls. A null node throws NullReferenceException at the NodeType check.
        /// </summary>
        public Kpi Deserialize(XNode node)
        {
            if (node.NodeType != System.Xml.XmlNodeType.Element)
            {
                return null;
            }

            XElement element = (XElement)node;

            var name = SerializerUtils.GetText(element.Element(XName.Get("KPI_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // No separate unique-name column is read, so UniqueName repeats KPI_NAME. For example,
            // a row with KPI_NAME "Margin" gives both Name and UniqueName the value "Margin".
            var uniqueName = name;
            var caption = SerializerUtils.GetText(element.Element(XName.Get("KPI_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var description = SerializerUtils.GetText(element.Element(XName.Get("KPI_DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var measureGroupName = SerializerUtils.GetText(element.Element(XName.Get("MEASUREGROUP_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiDisplayFolder = SerializerUtils.GetText(element.Element(XName.Get("KPI_DISPLAY_FOLDER", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // The value, goal, status, trend and weight columns are kept as raw strings; nothing
            // here parses or evaluates them.
            var kpiValue = SerializerUtils.GetText(element.Element(XName.Get("KPI_VALUE", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiGoal = SerializerUtils.GetText(element.Element(XName.Get("KPI_GOAL", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiStatus = SerializerUtils.GetText(element.Element(XName.Get("KPI_STATUS", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiTrend = SerializerUtils.GetText(element.Element(XName.Get("KPI_TREND", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiWeight = SerializerUtils.GetText(element.Element(XName.Get("KPI_WEIGHT", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiStatusGraphic = SerializerUtils.GetText(element.Element(XName.Get("KPI_STATUS_GRAPHIC", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiTrendGraphic = SerializerUtils.GetText(element.Element(XName.Get("KPI_TREND_GRAPHIC", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiParentKpiName = SerializerUtils.GetText(element.Element(XName.Get("KPI_PARENT_KPI_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            var kpiCurrentTimeMember = SerializerUtils.GetText(element.Element(XName.Get("KPI_CURRENT_TIME_MEMBER", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // Every property receives a string that is null when its column is missing, including
            // KpiWeight.
            var deserializedItem = new Kpi
            {
                Name = name,
                UniqueName = uniqueName,
                Caption = caption,
                Description = description,
                MeasureGroupName = measureGroupName,
                KpiDisplayFolder = kpiDisplayFolder,
                KpiValue = kpiValue,
                KpiGoal = kpiGoal,
                KpiStatus = kpiStatus,
                KpiTrend = kpiTrend,
                KpiStatusGraphic = kpiStatusGraphic,
                KpiTrendGraphic = kpiTrendGraphic,
                KpiWeight = kpiWeight,
                ParentKpiName = kpiParentKpiName,
                CurrentTimeMember = kpiCurrentTimeMember
            };

            return deserializedItem;
        }

        #endregion
    }
}
