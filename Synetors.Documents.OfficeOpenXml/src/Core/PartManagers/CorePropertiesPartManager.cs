/*
 * Supplies package metadata for the core document properties part, which has one fixed path
 * whatever the application. Its relationship type is the same package-level URI in strict and
 * transitional documents, and IsNumbered is false.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    internal abstract class CorePropertiesPartManager : XmlPartManagerBase {
        public const string ContentTypeValue = "application/vnd.openxmlformats-package.core-properties+xml";
        public sealed override string ContentType { 
            get { return ContentTypeValue; }
        }

        public const string DefaultPartName = "/docProps/core.xml";

        /// <summary>
        /// The application argument is ignored; every application gets /docProps/core.xml.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application) {
            return DefaultPartName;
        }

        #region Relationship

        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
        private const string RelationshipTypeValueStrict = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";

        /// <summary>
        /// Both constants hold the same URI, so every branch, including the default, returns it.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            switch (conformance) {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;
                default:
                    return RelationshipTypeValueTransitional;
            }
        }
        #endregion

        public sealed override bool IsNumbered {
            get { return false; }
        }
    }
}
