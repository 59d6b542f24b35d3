/*
 * Restriction names for a cube discovery request; each one narrows the MDSCHEMA_CUBES rows the
 * server returns, and CUBE_SOURCE has no matching column.
 */
namespace Synetors.Olap.Xmla.Core.OlapSchema
{
    internal static class CubeRestrictions
    {
        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string CubeName = "CUBE_NAME";
        public const string CubeSource = "CUBE_SOURCE";
    }
}
