/*
 * Names the columns of an XMLA MDSCHEMA_MEASURES rowset as exact, case-sensitive strings. Measure
 * rows belong to a cube by CUBE_NAME and to a measure group by MEASUREGROUP_NAME, and
 * MEASURE_UNIQUE_NAME is the value that identifies a measure in MDX.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class MeasureConstants
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string MeasureName = "MEASURE_NAME";
        public const string MeasureUniqueName = "MEASURE_UNIQUE_NAME";
        public const string MeasureCaption = "MEASURE_CAPTION";
        /// <summary>
        /// MEASURE_AGGREGATOR is a numeric code for how the measure is summed up, not a name.
        /// </summary>
        public const string MeasureAggregator = "MEASURE_AGGREGATOR";
        public const string DataType = "DATA_TYPE";
        public const string NumericPrecision = "NUMERIC_PRECISION";
        public const string NumericScale = "NUMERIC_SCALE";
        public const string Expression = "EXPRESSION";
        public const string Description = "DESCRIPTION";
        public const string MeasureIsVisible = "MEASURE_IS_VISIBLE";
        public const string MeasureNameSqlCoulmnName = "MEASURE_NAME_SQL_COLUMN_NAME";
        public const string MeasureUnqualifiedCaption = "MEASURE_UNQUALIFIED_CAPTION";
        /// <summary>
        /// MEASUREGROUP_NAME uses the same string as in MeasureGroupConstants, so measures can be
        /// grouped under their measure group.
        /// </summary>
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string MeasureDisplayFolder = "MEASURE_DISPLAY_FOLDER";
        public const string DefaultFormatString = "DEFAULT_FORMAT_STRING";
    }
}
