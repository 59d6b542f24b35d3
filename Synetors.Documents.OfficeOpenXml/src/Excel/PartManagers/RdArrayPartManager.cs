/*
 * Gives the content type, the part name in the richData folder for Excel, and the single
 * relationship type of an RdArray part. The class is abstract over XmlPartManagerBase, and its
 * sealed overrides fix these answers for every subclass.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class RdArrayPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/richData/rdarray.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.rdarray+xml";
        /// <summary>
        /// There is only one relationship constant, because this part does not vary by conformance
        /// class.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2017/06/relationships/rdArray";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel returns BasePartNameInExcel; every other application returns null.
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
        /// The stacked case labels all lead to the same return, so every conformance value, listed
        /// or not, gets RelationshipTypeValue.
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
        /// False, and sealed.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }
    }
}
