/*
 * Supplies the identity of a chartsheet part: the content type, the base part name used when the
 * application is Excel, and the relationship type for the strict or transitional conformance
 * class. The sealed overrides stop subclasses of this abstract XmlPartManagerBase descendant from
 * changing any of these answers.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartsheetPartManager : XmlPartManagerBase
    {
        #region Constants

        /// <summary>
        /// The base name in the chartsheets folder, handed out by GetPartName for Excel.
        /// </summary>
        public const string BasePartName = "/xl/chartsheets/sheet.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet";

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
        /// Excel is the only application with a part name here; any other application gets null.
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
        /// Example: transitional returns the transitional constant and strict returns the strict
        /// one. A value outside both, reached by casting, falls to default and also returns the
        /// transitional constant.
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

        /// <summary>
        /// Always true, and sealed so that subclasses cannot override it.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }

        #endregion // IsNumbered
    }
}
