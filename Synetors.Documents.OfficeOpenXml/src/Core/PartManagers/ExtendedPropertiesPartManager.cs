/*
 * Abstract description of the extended-properties XML part. It has one fixed content type, one
 * part name used by every application, and a relationship type chosen by conformance class. The
 * part is not numbered.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class ExtendedPropertiesPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.extended-properties+xml";

		public const string DefaultPartName = "/docProps/app.xml";

		private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";
		private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/extendedProperties";

		public sealed override string ContentType =>
			ContentTypeValue;

		/// <summary>
		/// Returns the same package-root path for Excel, Word, PowerPoint or any other value,
		/// unlike media parts, which sit under an application folder.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application) => DefaultPartName;

		/// <summary>
		/// Strict gets the purl.oclc.org type. Transitional, and any unlisted enum value through
		/// the goto, get the schemas.openxmlformats.org type.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional: return RelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict: return RelationshipTypeValueStrict;
				default: goto case ST_ConformanceClass.transitional;
			}
		}

		public sealed override bool IsNumbered => false;
	}
}
