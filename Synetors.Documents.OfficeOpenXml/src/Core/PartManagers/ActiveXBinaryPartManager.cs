/*
 * Supplies the fixed package metadata for a binary ActiveX part: its content type, its Excel part
 * name and its relationship type for each conformance class. These members are sealed, so
 * subclasses inherit the values and cannot replace them.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    internal abstract class ActiveXBinaryPartManager : PartManagerBase {
        public const string BasePartNameInExcel = "/xl/activeX.bin";
        public const string ContentTypeValue = "application/vnd.ms-office.activeX";

        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";
        public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";

        public sealed override string ContentType {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Only Excel has a part name; every other application gets null.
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
        /// Both conformance constants hold the same URI, so strict and transitional documents get
        /// the same relationship type. Any other conformance value falls back to transitional.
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
