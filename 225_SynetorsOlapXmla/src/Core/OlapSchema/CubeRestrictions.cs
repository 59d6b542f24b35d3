/*
 * Lists the cube restriction names for an XMLA Discover request; spelling and case must match
 * exactly.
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
