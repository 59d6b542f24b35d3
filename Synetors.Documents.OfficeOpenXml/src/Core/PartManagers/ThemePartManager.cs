/*
 * Abstract description of theme XML parts. One flag set at construction chooses between paths for
 * a theme inside a document and paths for a theme under a theme manager. Relationship types depend
 * on conformance, and the part is numbered. Load records on the document manager that a theme part
 * has been loaded before handing off to the base XML loading.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using Synetors.Documents.Core;

	internal abstract class ThemePartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.theme+xml";

		// I think these are the most common places for the theme to be stored.

		public const string BasePartNameInExcelDocument = "/xl/theme/theme.xml";
		public const string BasePartNameInWordDocument = "/word/theme/theme.xml";
		public const string BasePartNameInWordThemeManager = "/theme/theme/theme.xml";

		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/theme";

		/// <summary>
		/// Set once in the constructor. CloneForSerialization's shallow copy keeps it in every
		/// clone.
		/// </summary>
		private readonly bool _isForThemeManager;

		protected ThemePartManager(bool isForThemeManager) : base()
		{
			_isForThemeManager = isForThemeManager;
		}

		public sealed override string ContentType =>
			ContentTypeValue;

		/// <summary>
		/// With the flag set, both Excel and Word return "/theme/theme/theme.xml". Without it they
		/// return their own folders, such as "/xl/theme/theme.xml" for Excel. PowerPoint and any
		/// other value return null either way.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			if (_isForThemeManager)
			{
				switch (application)
				{
					case OfficeApplication.Excel: return BasePartNameInWordThemeManager;
					case OfficeApplication.Word: return BasePartNameInWordThemeManager;
					default: return null;
				}
			}

			switch (application)
			{
				case OfficeApplication.Excel: return BasePartNameInExcelDocument;
				case OfficeApplication.Word: return BasePartNameInWordDocument;
				default: return null;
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

		public sealed override bool IsNumbered => true;

		/// <summary>
		/// IsThemePartLoaded is set before base.Load is called, so it is already true while the
		/// base parses the part.
		/// </summary>
		public override WorkItem<object> Load()
		{
			this.DocumentManager.IsThemePartLoaded = true;

			return base.Load();
		}
	}
}
