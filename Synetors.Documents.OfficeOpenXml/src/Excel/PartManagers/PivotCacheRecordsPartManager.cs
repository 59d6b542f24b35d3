/*
 * Supplies the content type, Excel part name and conformance-dependent relationship type of a
 * pivot cache records part. All overrides are sealed, so subclasses of this abstract
 * XmlPartManagerBase descendant cannot change what it reports for the part.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class PivotCacheRecordsPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = @"/xl/pivotCache/pivotCacheDefinition.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheRecords";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Returns BasePartNameInExcel for Excel and null for every other application.
        /// </summary>
        public override sealed string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict returns the strict constant; transitional and any unlisted value return the
        /// transitional constant, so the result is never null.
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
        /// Fixed at true and sealed against change in subclasses.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
