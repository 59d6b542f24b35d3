using System;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core;

namespace Synetors.Documents.OfficeOpenXml.Word.PartManagers
{
    /// <summary>
    /// Base class for <see cref="XmlPartManagerBase"/> that manages the thememanager.xml part.
    /// </summary>
    internal abstract class ThemeManagerPartManager : XmlPartManagerBase
    {
        #region Constructor

        /// <summary>
        /// Protected because only the derived managers of this part are created.
        /// </summary>
        protected ThemeManagerPartManager()
        {
        }
        #endregion  //Constructor

        #region Constants

        /// <summary>
        ///     ContentType string.
        /// </summary>
        public const string ContentTypeValue =
            "application/vnd.openxmlformats-officedocument.themeManager+xml";

        /// <summary>
        ///     Part name for the themeManager.xml part.
        /// </summary>
        public const string DefaultPartName = "/theme/theme/themeManager.xml";

        /// <summary>
        ///     Relationship Type value that references the transitional namespace.
        /// </summary>
        public const string RelationshipTypeValueTransitional =
            "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";

        /// <summary>
        ///     Relationship Type value that references the strict namespace.
        /// </summary>
        public const string RelationshipTypeValueStrict =
            "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

        #endregion //Constants

        #region Base class overrides

        #region ContentType

        /// <summary>
        ///     The ContentType string for this part (see <see cref="ContentTypeValue" />).
        /// </summary>
        /// <value>
        ///     The ContentType string for this part (see <see cref="ContentTypeValue" />).
        /// </value>
        public sealed override string ContentType
        {
            // Sealed so that every derived manager writes this same content type for the part.
            get { return ContentTypeValue; }
        }
        #endregion //ContentType

        #region GetPartName

        /// <summary>
        ///     Retrieves the PartName for this part (see <see cref="DefaultPartName" />).
        /// </summary>
        /// <returns>
        ///     Returns the the PartName for this part (see <see cref="DefaultPartName" />).
        /// </returns>
        /// <param name="application">
        ///     Application referenced.
        /// </param>
        public sealed override string GetPartName(OfficeApplication application)
        {
            // The part name is fixed for Word; the switch is the place where another application
            // would need its own name.
            switch ( application )
            {
                case OfficeApplication.Word:
                {
                    return DefaultPartName;
                }
            }

            // Any application other than Word gets null here, so this part has no name outside
            // Word documents and callers must be ready for a null part name.
            return null;
        }
        #endregion // GetPartName

        #region GetRelationshipType

        /// <summary>
        ///     Retrieves the RelationshipType for this part (see <see cref="RelationshipTypeValueStrict" /> or
        ///     <see
        ///         cref="RelationshipTypeValueTransitional" />
        ///     ).
        /// </summary>
        /// <returns>
        ///     Returns the the RelationshipType for this part (see <see cref="RelationshipTypeValueStrict" /> or
        ///     <see
        ///         cref="RelationshipTypeValueTransitional" />
        ///     ).
        /// </returns>
        /// <param name="conformance">
        ///     <see cref="ST_ConformanceClass" /> value specifying whether Transitional or Strict conformance
        ///     is to be used.
        /// </param>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            // Transitional and strict documents reference the same relationship under different
            // namespaces, so the type string has to follow the package's conformance level.
            switch ( conformance )
            {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;
            }

            // A conformance value matched by neither case falls back to the transitional
            // relationship type, so an unrecognized level is written as transitional rather than
            // failing.
            return RelationshipTypeValueTransitional;
        }
        #endregion    // GetRelationshipType

        #region IsNumbered

        /// <summary>
        ///     Returns false
        /// </summary>
        public override bool IsNumbered
        {
            // The part name is a single fixed path, so the part is never numbered like parts that
            // can occur more than once.
            get { return false; }
        }
        #endregion   // IsNumbered

        #endregion    // Base class overrides
    }
}
