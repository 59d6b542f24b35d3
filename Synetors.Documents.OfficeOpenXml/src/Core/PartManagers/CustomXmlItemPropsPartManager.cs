/*
 * Supplies package metadata for the properties part attached to a custom XML item. It follows the
 * same pattern as the custom XML item manager: an Excel-only base name, its own content type and a
 * relationship type for each conformance class.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    internal abstract class CustomXmlItemPropsPartManager : PartManagerBase {
        public const string BasePartNameInExcel = "/customXml/itemProps.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.customXmlProperties+xml";

        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/customXmlProps";

        public sealed override string ContentType {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Any application other than Excel gets null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application) {
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict documents get the purl.oclc.org URI; transitional and unknown values get the
        /// openxmlformats.org URI.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            switch (conformance) {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;
                default:
                    return RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered {
            get { return true; }
        }
    }
}
