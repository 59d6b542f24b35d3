/*
 * Fixes how a pivot table part is identified: its content type, its base name in the pivotTables
 * folder for Excel, and a relationship type chosen by conformance class. Because every override is
 * sealed, concrete subclasses of this abstract XmlPartManagerBase descendant reuse these values
 * unchanged.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class PivotTablePartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = @"/xl/pivotTables/pivotTable.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/pivotTable";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Excel is the only application given a name; any other one returns null.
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
        /// Transitional and strict each return their own constant, and any value outside them falls
        /// back to the transitional constant.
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
        /// Fixed at true for every subclass.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
