/*
 * Column names of the MDSCHEMA_MEASURES rowset, read from each measure row by element name.
 * MEASURE_UNIQUE_NAME is the key used in MDX, while MEASUREGROUP_NAME ties a measure to a row of
 * the measure group rowset.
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
        /// MEASURE_AGGREGATOR and DATA_TYPE are numeric codes rather than text; NUMERIC_PRECISION
        /// and NUMERIC_SCALE only carry meaning for numeric data types.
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
        public const string MeasureGroupName = "MEASUREGROUP_NAME";
        public const string MeasureDisplayFolder = "MEASURE_DISPLAY_FOLDER";
        /// <summary>
        /// DEFAULT_FORMAT_STRING is the format the server applies to this measure's cell values.
        /// </summary>
        public const string DefaultFormatString = "DEFAULT_FORMAT_STRING";
    }
}
