/*
 * Identifies an external link part: its content type, its base name in the externalLinks folder
 * for Excel, and a relationship type picked by conformance class. All overrides are sealed, so
 * subclasses of this abstract XmlPartManagerBase descendant cannot alter any of these answers.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ExternalLinkPartManager : XmlPartManagerBase
    {
        public const string BasePartName = "/xl/externalLinks/externalLink.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/externalLink";

        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Returns the base name for Excel and null for any other application, so callers must
        /// check the result.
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

        /// <summary>
        /// Strict selects its own constant; transitional and any other value select the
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

        /// <summary>
        /// Fixed at true for every subclass.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
