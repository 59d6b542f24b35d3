/*
 * Holds the fixed content type, base part name and relationship type of a chart style part. The
 * class is abstract with sealed overrides, so subclasses built on XmlPartManagerBase keep these
 * values as they are.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartStylePartManager : XmlPartManagerBase
    {
        public const string BasePartName = "/xl/charts/style.xml";
        public const string ContentTypeValue = "application/vnd.ms-office.chartstyle+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
        /// <summary>
        /// Both relationship constants hold the same string, so the strict and transitional
        /// branches of GetRelationshipType give the same result.
        /// </summary>
        public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";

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
        /// Any conformance value other than strict, including ones not named in the switch, returns
        /// the transitional constant.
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
        /// Fixed at true, and sealed so that no subclass can change it.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }
    }
}
