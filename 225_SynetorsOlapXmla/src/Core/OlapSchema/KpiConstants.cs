/*
 * Names the columns of an XMLA MDSCHEMA_KPIS rowset as exact strings. A KPI row is tied to its
 * cube by CUBE_NAME and to its measure group by MEASUREGROUP_NAME.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class KpiConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string KpiName = "KPI_NAME";
        public const string KpiCaption = "KPI_CAPTION";
        public const string KpiDescription = "KPI_DESCRIPTION";
        public const string KpiDisplayFolder = "KPI_DISPLAY_FOLDER";
        /// <summary>
        /// KPI_VALUE, KPI_GOAL, KPI_STATUS and KPI_TREND hold unique names of the members that
        /// compute each part, not the numbers themselves.
        /// </summary>
        public const string KpiValue = "KPI_VALUE";
        public const string KpiGoal = "KPI_GOAL";
        public const string KpiStatus = "KPI_STATUS";
        public const string KpiTrend = "KPI_TREND";
        public const string KpiStatusGraphic = "KPI_STATUS_GRAPHIC";
        public const string KpiTrendGraphic = "KPI_TREND_GRAPHIC";
        public const string KpiWeight = "KPI_WEIGHT";
        public const string KpiCurrentTimeMember = "KPI_CURRENT_TIME_MEMBER";
        public const string KpiParentKpiName = "KPI_PARENT_KPI_NAME";

    }
}
