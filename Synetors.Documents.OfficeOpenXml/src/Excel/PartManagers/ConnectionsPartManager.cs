/*
 * Describes the connections part of a spreadsheet package: its content type, the default part name
 * for Excel and a relationship type chosen by conformance class. It is one of the managers here
 * whose IsNumbered reports false. The base class is named in full rather than imported with a
 * using directive. All overrides are sealed.
 */
using Synetors.Documents.OfficeOpenXml.Core;

namespace Synetors.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class ConnectionsPartManager : Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase
    {
        #region Constants

        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml";
        /// <summary>
        /// The single part name that GetPartName returns for Excel.
        /// </summary>
        public const string DefaultPartName = "/xl/connections.xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/connections";

        #endregion Constants
        #region ContentType

        public override sealed string ContentType
        {
            get { return ContentTypeValue; }
        }

        #endregion ContentType
        #region GetPartName

        /// <summary>
        /// Excel gets DefaultPartName; every other application gets null, so a caller has no name
        /// to work with for non-Excel packages.
        /// </summary>
        public override sealed string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return DefaultPartName;
                default:
                    return null;
            }
        }

        #endregion GetPartName
        #region GetRelationshipType

        /// <summary>
        /// Strict maps to its own constant; transitional and every value not listed in the switch
        /// return the transitional constant.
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

        #endregion GetRelationshipType
        #region IsNumbered

        /// <summary>
        /// False and sealed, unlike the chart and pivot managers in this folder, which return true.
        /// </summary>
        public override sealed bool IsNumbered
        {
            get { return false; }
        }

        #endregion IsNumbered
    } // ConnectionsPartManager
}
