/*
 * Supplies the fixed identity of a drawing part in a spreadsheet package: its content type, its
 * base part name for Excel and its relationship type for the strict and transitional conformance
 * classes. The class is abstract over XmlPartManagerBase, and every override is sealed, so
 * concrete drawing managers reuse these values unchanged.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class DrawingPartManager : XmlPartManagerBase
    {
        #region Constants

        public const string BasePartName = "/xl/drawings/drawing.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawing+xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/drawing";

        #endregion // Constants

        #region ContentType

        /// <summary>
        /// Returns the same constant for every instance, whatever state a subclass holds.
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
        /// Only OfficeApplication.Excel maps to a name; every other application maps to null.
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
        /// Example: strict returns RelationshipTypeValueStrict. Transitional and any unlisted value
        /// return RelationshipTypeValueTransitional, so the result is never null.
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
        /// Fixed at true; the sealed modifier stops subclasses from changing it.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return true; }
        }

        #endregion // IsNumbered
    }
}
