namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    /// <summary>
    /// These rowset names repeat the Schema constants in XmlaConstants. Each is a separate const,
    /// so edit both together. DBSCHEMA_CATALOGS exists only in XmlaConstants.
    /// </summary>
    internal static class OlapSchemaConstants
    {
        /// <summary>
        /// MDSCHEMA_CUBES schema rowset name.
        /// </summary>
        public const string Cubes = "MDSCHEMA_CUBES";
        /// <summary>
        /// MDSCHEMA_DIMENSIONS schema rowset name.
        /// </summary>
        public const string Dimensions = "MDSCHEMA_DIMENSIONS";
        /// <summary>
        /// MDSCHEMA_MEASUREGROUPS schema rowset name.
        /// </summary>
        public const string MeasureGroups = "MDSCHEMA_MEASUREGROUPS";
        /// <summary>
        /// MDSCHEMA_MEASUREGROUP_DIMENSIONS schema rowset name.
        /// </summary>
        public const string MeasureGroupDimensions = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
        /// <summary>
        /// MDSCHEMA_MEASURES schema rowset name.
        /// </summary>
        public const string Measures = "MDSCHEMA_MEASURES";
        /// <summary>
        /// MDSCHEMA_HIERARCHIES schema rowset name.
        /// </summary>
        public const string Hierarchies = "MDSCHEMA_HIERARCHIES";
        /// <summary>
        /// MDSCHEMA_LEVELS schema rowset name.
        /// </summary>
        public const string Levels = "MDSCHEMA_LEVELS";
        /// <summary>
        /// MDSCHEMA_MEMBERS schema rowset name.
        /// </summary>
        public const string Members = "MDSCHEMA_MEMBERS";
    }
}
