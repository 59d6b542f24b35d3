/*
 * Gives the fixed identity of an extended chart part: its content type, its base name inside the
 * package and a relationship type for each conformance class. Every override is sealed, so
 * subclasses inherit these answers unchanged and differ only in what they add to
 * XmlPartManagerBase.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartExPartManager : XmlPartManagerBase
    { 
        /// <summary>
        /// The folder prefix that BasePartName begins with.
        /// </summary>
        public const string BasePartRoot = "/xl/charts/";
        public const string BasePartName = "/xl/charts/chartEx.xml";
        public const string ContentTypeValue = "application/vnd.ms-office.chartex+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2014/relationships/chartEx";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/office/2014/relationships/chartEx";

        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        public override sealed string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return BasePartName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict gets its own relationship type. Transitional, and any value not listed (such as
        /// an integer cast to the enum), take the default branch and return the transitional type.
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

        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
