/*
 * Identifies the part for shapes drawn over a chart: its content type, its base part name for
 * Excel and its relationship type for each conformance class. It derives from PartManagerBase
 * rather than XmlPartManagerBase. All four overrides are sealed, so concrete subclasses keep these
 * values and add only their own content handling.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ChartUserShapePartManager : PartManagerBase
    {
        #region Constants

        public const string BasePartName = "/xl/drawings/drawing.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/chartUserShapes";

        #endregion // Constants

        #region ContentType

        /// <summary>
        /// Returns the constant unchanged, so the content type is the same for every instance.
        /// </summary>
        public override sealed string ContentType
        {
            get
            {
                return ContentTypeValue;
            }
        }

        #endregion // ContentType

        #region GetPartName

        /// <summary>
        /// Maps OfficeApplication.Excel to BasePartName. Every other application returns null, and
        /// callers must expect that.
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

        #endregion // GetPartName

        #region GetRelationshipType

        /// <summary>
        /// Strict returns RelationshipTypeValueStrict. Transitional and any unlisted value both end
        /// with RelationshipTypeValueTransitional, so the method never returns null.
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

        #endregion

        #region IsNumbered

        /// <summary>
        /// Fixed at true for every subclass, because the override is sealed.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        } 

        #endregion // IsNumbered
    }
}
