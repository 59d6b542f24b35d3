/*
 * Gives the content type, base part name and conformance-dependent relationship type of a comments
 * part in a spreadsheet package. Because the overrides are sealed, concrete subclasses of this
 * abstract XmlPartManagerBase descendant cannot change these values.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class CommentsPartManager : XmlPartManagerBase
    {
        public const string BasePartName = "/xl/comments.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/comments";

        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Returns BasePartName only for OfficeApplication.Excel and null in every other case.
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
        /// Transitional and strict each pick their own constant; any other value falls back to the
        /// transitional constant instead of returning null.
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
        /// Fixed at true and sealed.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
