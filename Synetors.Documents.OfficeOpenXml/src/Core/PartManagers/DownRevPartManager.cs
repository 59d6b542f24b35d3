/*
 * Supplies package metadata for the downrev XML part, which has a single fixed path and one
 * relationship type for every application and conformance.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers {
    internal abstract class DownRevPartManager : XmlPartManagerBase {
        

        public const string ContentTypeValue = "application/vnd.ms-office.DrsDownRev+xml";
        public sealed override string ContentType { 
            get { return ContentTypeValue; }
        }

        public const string DefaultPartName = "/drs/downrev.xml";

        public sealed override string GetPartName(OfficeApplication application) {
            return DefaultPartName;
        }

        #region Relationship

        private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/downRev";

        /// <summary>
        /// Every branch returns the same URI, so conformance has no effect here.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            switch (conformance) {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueTransitional;
                default:
                    return RelationshipTypeValueTransitional;
            }
        }
        #endregion

        /// <summary>
        /// Unlike the other members, this one is not sealed, so a subclass may override it.
        /// </summary>
        public override bool IsNumbered {
            get { return false; }
        }
    }
}
