/*
 * Abstract description of VML drawing parts. These are read with an SGML reader instead of the
 * base XML reader. A flag set at construction chooses document paths or theme-manager paths. There
 * is one relationship type for every conformance class, and the part is numbered.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System.IO;
	using System.Xml;
	using Synetors.Documents.Core.Sgml;

	internal abstract class VmlDrawingPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.vmlDrawing";

		public const string BasePartNameInExcelDocument = "/xl/drawings/vmlDrawing.vml";
		public const string BasePartNameInWordDocument = "/word/drawings/vmlDrawing.vml";
		public const string BasePartNameInWordThemeManager = "/theme/drawings/vmlDrawing.vml";

		public const string RelationshipTypeValue = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";

		/// <summary>
		/// Set once in the constructor. Shallow clones keep it, and it affects only GetPartName.
		/// </summary>
		private readonly bool _isForThemeManager;

		protected VmlDrawingPartManager(bool isForThemeManager) : base()
		{
			_isForThemeManager = isForThemeManager;
		}

		public sealed override string ContentType =>
			ContentTypeValue;

		/// <summary>
		/// The part stream is wrapped in a StreamReader and fed to SgmlReader, so VML markup that
		/// need not be well-formed XML can still be read through the XmlReader API.
		/// </summary>
		protected sealed override XmlReader CreateXmlReader() => new SgmlReader() { InputStream = new StreamReader(this.PartStream) };

		public sealed override string GetPartName(OfficeApplication application)
		{
			// With the flag set, only Word has a path, "/theme/drawings/vmlDrawing.vml". Excel
			// then returns null, unlike in ThemePartManager.
			if (_isForThemeManager)
			{
				switch (application)
				{
					case OfficeApplication.Word: return BasePartNameInWordThemeManager;
					
					default: 
						return null;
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
		/// The switch has only a default branch, so strict and transitional both return the single
		/// schemas.openxmlformats.org type.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				default: return RelationshipTypeValue;
			}
		}

		public sealed override bool IsNumbered => true;
	}
}
