/*
 * Supplies package metadata for a custom XML data item. It has a plain application/xml content
 * type, an Excel-only base part name and separate strict and transitional relationship types.
 * IsNumbered is true.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    internal abstract class CustomXmlItemPartManager : PartManagerBase {
        public const string BasePartNameInExcel = "/customXml/item.xml";
        public const string ContentTypeValue = "application/xml";

        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/customXml"; 

        public sealed override string ContentType {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Non-Excel applications get null.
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
