using System;
using System.Linq;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents namespaces sent to and retrieved from XMLA providers.
    /// </summary>
    public static class XmlaNamespace
    {
        /// <summary>
        /// SQL namespace.
        /// </summary>
        public const string Sql = "urn:schemas-microsoft-com:xml-sql";
        /// <summary>
        /// Analysis namespace.
        /// </summary>
        public const string Analysis = "urn:schemas-microsoft-com:xml-analysis";
        /// <summary>
        /// Multidimensional dataset definition namespace.
        /// </summary>
        public const string MdDataset = "urn:schemas-microsoft-com:xml-analysis:mddataset";
        /// <summary>
        /// Rowset definition namespace.
        /// </summary>
        public const string Rowset = "urn:schemas-microsoft-com:xml-analysis:rowset";
        /// <summary>
        /// Empty definition namespace.
        /// </summary>
        public const string Empty = "urn:schemas-microsoft-com:xml-analysis:empty";
        /// <summary>
        /// Exception definition namespace.
        /// </summary>
        public const string Exception = "urn:schemas-microsoft-com:xml-analysis:exception";
    }
}
