/*
 * Gives the content type, the richData part name for Excel and the single relationship type of a
 * rich styles part. The abstract class seals all four overrides, so subclasses built on
 * XmlPartManagerBase report exactly these values.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class RichStylesPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/richData/richStyles.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.richstyles+xml";
        /// <summary>
        /// One constant serves every conformance class; there is no strict variant.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2017/06/relationships/richStyles";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel is the only application with a name here; every other one gets null.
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
        /// The stacked labels share one return, so the conformance argument never changes the
        /// result.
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
        /// False, and sealed against change in subclasses.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }
    }
}
