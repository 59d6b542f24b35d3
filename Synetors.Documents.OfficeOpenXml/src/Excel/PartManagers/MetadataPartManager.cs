/*
 * Gives the content type, Excel part name and relationship type of the metadata part in a
 * spreadsheet package. IsNumbered reports false. The overrides are sealed, so subclasses of this
 * abstract XmlPartManagerBase descendant keep every value as it is here.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class MetadataPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/metadata.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheetMetadata+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sheetMetadata";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/sheetMetadata";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel maps to BasePartNameInExcel; every other application gets null.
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
        /// Transitional and strict each return their own constant, and any value outside the two
        /// falls back to the transitional one.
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
        /// False, and sealed so that no subclass can change it.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }
    }
}
