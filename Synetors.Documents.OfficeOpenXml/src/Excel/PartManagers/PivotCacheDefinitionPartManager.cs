/*
 * Describes a pivot cache definition part: its content type, its base name in the pivotCache
 * folder for Excel, and the relationship type for each conformance class. The class is abstract,
 * and all four overrides are sealed, so concrete subclasses built on XmlPartManagerBase inherit
 * these answers unchanged.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class PivotCacheDefinitionPartManager : XmlPartManagerBase
    {
        public const string BasePartNameInExcel = @"/xl/pivotCache/pivotCacheDefinition.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheDefinition";

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Only OfficeApplication.Excel has a part name; any other application receives null.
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
        /// Example: strict returns RelationshipTypeValueStrict, and an integer cast to the enum
        /// that matches neither case returns RelationshipTypeValueTransitional.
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
        /// Fixed at true.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
