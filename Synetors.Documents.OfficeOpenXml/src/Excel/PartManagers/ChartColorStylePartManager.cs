/*
 * Describes the package part that holds a chart color style: its content type, its name in a
 * spreadsheet package and the relationship type that links it. The class is abstract, and all four
 * overrides are sealed, so every concrete subclass reports exactly these values and adds only its
 * own handling on top of XmlPartManagerBase.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartColorStylePartManager : XmlPartManagerBase
    {
        public const string BasePartName = "/xl/charts/colors.xml";
        public const string ContentTypeValue = "application/vnd.ms-office.chartcolorstyle+xml";
        /// <summary>
        /// The transitional and strict constants hold the same string, so GetRelationshipType
        /// returns one value whatever conformance class it is given.
        /// </summary>
        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
        public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";

        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Only OfficeApplication.Excel gets a name; any other application gets null, and the
        /// caller has to handle that.
        /// </summary>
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
