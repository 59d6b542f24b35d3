/*
 * Four abstract descriptions of binary parts for a VBA project and its signature variants. Each
 * fixes a content type, gives a part name under /xl/ for Excel and /word/ for Word with null for
 * any other application, and uses one relationship type whatever the conformance class. None is
 * numbered. All derive directly from PartManagerBase and define no Load or Save, so a concrete
 * subclass must implement both itself.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	/// <summary>
	/// Project part: "/xl/vbaProject.bin" for Excel and "/word/vbaProject.bin" for Word. PowerPoint
	/// gets no name here.
	/// </summary>
	internal abstract class VbaProjectPartManager : PartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.vbaProject";

		public const string DefaultPartNameInExcel = "/xl/vbaProject.bin";
		public const string DefaultPartNameInWord = "/word/vbaProject.bin";

		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/vbaProject";

		public sealed override string ContentType =>
			ContentTypeValue;

		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return DefaultPartNameInExcel;
				case OfficeApplication.Word: return DefaultPartNameInWord;
				default: return null;
			}
		}

		/// <summary>
		/// The conformance argument is ignored, so strict packages get the same relationship type
		/// as transitional ones.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance) => RelationshipTypeValueTransitional;

		public sealed override bool IsNumbered => false;
	}

	/// <summary>
	/// Signature part, built the same way as the project part, with "vbaProjectSignature" names and
	/// content type.
	/// </summary>
	internal abstract class VbaProjectSignaturePartManager : PartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.vbaProjectSignature";

		public const string DefaultPartNameInExcel = "/xl/vbaProjectSignature.bin";
		public const string DefaultPartNameInWord = "/word/vbaProjectSignature.bin";

		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature";

		public sealed override string ContentType =>
			ContentTypeValue;

		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return DefaultPartNameInExcel;
				case OfficeApplication.Word: return DefaultPartNameInWord;
				default: return null;
			}
		}

		/// <summary>
		/// The conformance argument is ignored, and one relationship type serves every case.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance) => RelationshipTypeValueTransitional;

		public sealed override bool IsNumbered => false;
	}

	/// <summary>
	/// Agile signature part, with its own content type, names and a separate relationship type in
	/// the 2014 namespace.
	/// </summary>
	internal abstract class VbaProjectSignatureAgilePartManager : PartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.vbaProjectSignatureAgile";

		public const string DefaultPartNameInExcel = "/xl/vbaProjectSignatureAgile.bin";
		public const string DefaultPartNameInWord = "/word/vbaProjectSignatureAgile.bin";

		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile";

		public sealed override string ContentType =>
			ContentTypeValue;

		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return DefaultPartNameInExcel;
				case OfficeApplication.Word: return DefaultPartNameInWord;
				default: return null;
			}
		}

		/// <summary>
		/// The conformance argument is ignored, and one relationship type serves every case.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance) => RelationshipTypeValueTransitional;

		public sealed override bool IsNumbered => false;
	}

	/// <summary>
	/// V3 signature part, with its own content type, names and a relationship type in the 2020/07
	/// namespace.
	/// </summary>
	internal abstract class VbaProjectSignatureV3PartManager : PartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.vbaProjectSignatureV3";

		public const string DefaultPartNameInExcel = "/xl/vbaProjectSignatureV3.bin";
		public const string DefaultPartNameInWord = "/word/vbaProjectSignatureV3.bin";

		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2020/07/relationships/vbaProjectSignatureV3";

		public sealed override string ContentType =>
			ContentTypeValue;

		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return DefaultPartNameInExcel;
				case OfficeApplication.Word: return DefaultPartNameInWord;
				default: return null;
			}
		}

		/// <summary>
		/// The conformance argument is ignored, and one relationship type serves every case.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance) => RelationshipTypeValueTransitional;

		public sealed override bool IsNumbered => false;
	}
}
