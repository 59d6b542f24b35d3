/*
 * Supplies the content type, the richData part name used for Excel and the single relationship
 * type of an RdSupportingPropertyBag part. All overrides are sealed, so concrete subclasses of
 * this abstract XmlPartManagerBase descendant cannot change any of these answers.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class RdSupportingPropertyBagPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/richData/rdsupportingpropertybag.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.rdsupportingpropertybag+xml";
        /// <summary>
        /// One relationship constant, used for both conformance classes.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBag";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Only OfficeApplication.Excel produces a name; every other application produces null.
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
        /// Transitional, strict and default share one body, so the same relationship type is
        /// returned for every input.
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
        /// Fixed at false; sealed so that subclasses cannot change it.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }
    }
}
