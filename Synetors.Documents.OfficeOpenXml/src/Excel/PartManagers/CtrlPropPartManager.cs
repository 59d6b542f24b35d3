/*
 * Gives the content type, Excel part name and relationship type of a control property part. It
 * derives from PartManagerBase, not XmlPartManagerBase, and its sealed overrides fix these answers
 * for every subclass.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class CtrlPropPartManager : PartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/ctrlProp.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.controlproperties+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";
        /// <summary>
        /// This constant equals RelationshipTypeValueTransitional, so the conformance class makes
        /// no difference to the relationship type returned.
        /// </summary>
        public const string RelationshipTypeValueStrict = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel returns BasePartNameInExcel; any other application returns null.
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
        /// A value that is neither transitional nor strict takes the default branch and still
        /// returns the transitional constant.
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
        /// True, so each control property part gets its own numbered name.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
