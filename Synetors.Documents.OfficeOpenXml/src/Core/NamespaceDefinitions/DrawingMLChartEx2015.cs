namespace Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// Defines XML Namespace for DrawingMLChartEx2015
    /// </summary>
    internal sealed class DrawingMLChartEx2015 : XmlNamespaceDefinitionBase
    {

        private const string NamespaceTransitional = "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";
        private const string NamespaceStrict = "http://purl.oclc.org/ooxml/drawing/2015/9/8/chartex";
        internal const string _NamespacePrefix = "cx1";
        /// <summary>
        /// Holds the transitional address only, whatever the document's conformance; use
        /// GetNamespaceUri when strict documents must be handled.
        /// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";

        /// <summary>
        /// Private so that Instance stays the only object of this class.
        /// </summary>
        private DrawingMLChartEx2015()
        {
        }

        /// <summary>
        /// Gets a namespace Uri
        /// </summary>
        /// <param name="conformance">conformance class</param>
        /// <returns>
        /// a namespace id
        /// </returns>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return NamespaceTransitional;
                case ST_ConformanceClass.strict:
                    return NamespaceStrict;
                // Any conformance value other than strict, including undefined enum values, falls
                // back to the transitional address, so a namespace is always returned.
                default:
                    return NamespaceTransitional;
            }
        }

        /// <summary>
        /// Gets the namespace prefix.
        /// </summary>
        /// <value>The namespace prefix.</value>
        public override string NamespacePrefix
        {
            // The same prefix is used for both transitional and strict documents.
            get { return _NamespacePrefix; }
        }

        /// <summary>
        /// Gets the one and the only static instance of this class.
        /// </summary>
        public static readonly DrawingMLChartEx2015 Instance = new DrawingMLChartEx2015();
    }
}
