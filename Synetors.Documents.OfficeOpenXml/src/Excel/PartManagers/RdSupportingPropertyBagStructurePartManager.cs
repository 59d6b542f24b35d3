/*
 * Describes an RdSupportingPropertyBagStructure part: its content type, its part name in the
 * richData folder for Excel, and one relationship type that does not depend on conformance class.
 * Every override is sealed, so subclasses of this abstract XmlPartManagerBase descendant inherit
 * these values unchanged.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class RdSupportingPropertyBagStructurePartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = "/xl/richData/rdsupportingpropertybagstructure.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.rdsupportingpropertybagstructure+xml";
        /// <summary>
        /// The only relationship constant, returned for both strict and transitional packages.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBagStructure";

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
        /// All of the labels fall through to one return, so even an unlisted conformance value gets
        /// RelationshipTypeValue.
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
