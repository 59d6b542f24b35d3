/*
 * Abstract description of the theme manager XML part. Excel and Word share one fixed part name,
 * other applications get none, the relationship type depends on conformance, and the part is not
 * numbered.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class ThemeManagerPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.themeManager+xml";
		public const string DefaultPartName = "/theme/theme/themeManager.xml";

		/// <summary>
		/// These are the officeDocument relationship types, not theme-specific ones.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

		public sealed override string ContentType =>
			ContentTypeValue;

		/// <summary>
		/// Excel and Word both map to "/theme/theme/themeManager.xml". PowerPoint and any other
		/// value return null.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel:
				case OfficeApplication.Word:
					return DefaultPartName;

				default:
					return null;
			}
		}

		/// <summary>
		/// Strict gets the purl.oclc.org type. Transitional and any other value fall through to the
		/// transitional type.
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

		public override bool IsNumbered => false;
	}
}
