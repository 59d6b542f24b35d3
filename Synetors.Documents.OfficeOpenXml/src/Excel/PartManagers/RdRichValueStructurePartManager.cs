/*
 * Describes an RdRichValueStructure part: its content type, its richData part name for Excel and
 * one relationship type shared by every conformance class. All overrides are sealed, so concrete
 * subclasses of this abstract XmlPartManagerBase descendant keep these answers unchanged.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class RdRichValueStructurePartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/richData/rdrichvaluestructure.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.rdrichvaluestructure+xml";
        /// <summary>
        /// The single relationship type; no strict variant is defined.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueStructure";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel gets BasePartNameInExcel, and any other application gets null.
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
        /// All three labels fall into one return, so any value, including one not named in the
        /// enum, yields RelationshipTypeValue.
        /// </summary>
        public override sealed string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                case ST_ConformanceClass.strict:
                default:
                    return RelationshipTypeValue;
            }
        }

        /// <summary>
        /// Fixed at false.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }
    }
}
