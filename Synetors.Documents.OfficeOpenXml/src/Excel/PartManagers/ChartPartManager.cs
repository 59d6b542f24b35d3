/*
 * Fixes how a chart part is identified in a spreadsheet package: one content type, one base part
 * name for Excel, and a relationship type for each conformance class. The overrides are sealed, so
 * a concrete subclass cannot change these answers and only adds its own behaviour to
 * XmlPartManagerBase.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartPartManager : XmlPartManagerBase
    {
        #region Constants

        /// <summary>
        /// The folder prefix shared with BasePartName.
        /// </summary>
        public const string BasePartRoot = "/xl/charts/";
        public const string BasePartName = "/xl/charts/chart.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/chart";

        #endregion // Constants

        #region ContentType

        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        #endregion // ContentType

        #region GetPartName

        /// <summary>
        /// Returns the single base name for Excel and null for every other application, so a caller
        /// must check for null before it builds a part from the result.
        /// </summary>
        public override sealed string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return BasePartName;
                default:
                    return null;
            }
        }

        #endregion // GetPartName

        #region GetRelationshipType

        /// <summary>
        /// Example: ST_ConformanceClass.strict returns RelationshipTypeValueStrict, while an
        /// out-of-range value reaches the default branch and returns the transitional type.
        /// </summary>
        public override sealed string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;
                default:
                    return RelationshipTypeValueTransitional;
            }
        }

        #endregion

        #region IsNumbered

        public override sealed bool IsNumbered
        {
            get { return true; }
        } 

        #endregion // IsNumbered
    }
}
