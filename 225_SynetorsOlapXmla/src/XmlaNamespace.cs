/*
 * Holds the XMLA namespace URIs as strings. LINQ to XML matches elements by namespace and local
 * name together, so an element is only found when its namespace equals one of these strings
 * exactly.
 */
namespace Synetors.Olap.Xmla
{
    internal static class XmlaNamespace
    {
        public const string Sql = "urn:schemas-microsoft-com:xml-sql";
        public const string Analysis = "urn:schemas-microsoft-com:xml-analysis";
        public const string MdDataset = "urn:schemas-microsoft-com:xml-analysis:mddataset";
        public const string Rowset = "urn:schemas-microsoft-com:xml-analysis:rowset";
        public const string Empty = "urn:schemas-microsoft-com:xml-analysis:empty";
        public const string Exception = "urn:schemas-microsoft-com:xml-analysis:exception";
    }
}
