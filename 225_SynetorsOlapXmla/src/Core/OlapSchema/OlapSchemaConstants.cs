/*
 * Names the XMLA Discover request types for the OLAP schema rowsets, from cubes down to members
 * and KPIs. Each value is sent as the request type, and XmlaConstants repeats several of these
 * strings.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class OlapSchemaConstants
    {
        public const string Cubes = "MDSCHEMA_CUBES";
        public const string Dimensions = "MDSCHEMA_DIMENSIONS";
        public const string MeasureGroups = "MDSCHEMA_MEASUREGROUPS";
        public const string MeasureGroupDimensions = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
        public const string Measures = "MDSCHEMA_MEASURES";
        public const string Hierarchies = "MDSCHEMA_HIERARCHIES";
        public const string Levels = "MDSCHEMA_LEVELS";
        public const string Members = "MDSCHEMA_MEMBERS";
        public const string Kpis = "MDSCHEMA_KPIS";
    }
}
