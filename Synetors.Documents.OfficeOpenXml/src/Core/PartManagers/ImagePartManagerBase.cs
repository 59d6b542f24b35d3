/*
 * Shared base for the image part managers. Subclasses supply only a content type, three base part
 * names and a format. Load wraps the part stream in an ImageData tagged with that format. Save
 * writes an ImageData context back to the stream. Relationship types come from a static helper
 * that other code can also call.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System;
	using Synetors.Documents.Core;
	using Synetors.Imaging;

	internal abstract class ImagePartManagerBase : PartManagerBase
	{
		private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
		private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/image";

		public abstract string BaseExcelPartName { get; }
		public abstract string BasePowerPointPartName { get; }
		public abstract string BaseWordPartName { get; }

		public abstract ImageFormat GetFormat(string partFileName);

		/// <summary>
		/// Maps the application to the subclass's base name. For example, PngPartManager with Word
		/// gives "/word/media/image.png". Any other application value yields null.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return this.BaseExcelPartName;
				case OfficeApplication.Word: return this.BaseWordPartName;
				case OfficeApplication.PowerPoint: return this.BasePowerPointPartName;
				default: return null;
			}
		}

		public sealed override string GetRelationshipType(ST_ConformanceClass conformance) => GetImageRelationshipType(conformance);

		public sealed override bool IsNumbered => true;

		/// <summary>
		/// Passes the active part's URI string as partFileName. The image subclasses here all
		/// ignore it and return a fixed format. The part stream itself goes into ImageData unread.
		/// </summary>
		public sealed override WorkItem<object> Load() => WorkItem.FromResult((object)new ImageData(this.GetFormat(this.DocumentManager.ActivePart.Uri.ToString()), this.PartStream));

		/// <summary>
		/// Overrides the base default of true, so numbered image parts do not count the file
		/// extension when deciding uniqueness.
		/// </summary>
		public sealed override bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness =>
			false;

		/// <summary>
		/// A context that is not ImageData, including null, writes nothing. Both paths return null
		/// rather than a work item.
		/// </summary>
		public sealed override WorkItem Save(object context)
		{
			ImageData imageData = context as ImageData;

			if (imageData != null)
				imageData.Save(this.PartStream);

			return null;
		}

		/// <summary>
		/// Strict conformance maps to the purl.oclc.org image type. Transitional and any other
		/// value fall through to the transitional type.
		/// </summary>
		public static string GetImageRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional: return RelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict: return RelationshipTypeValueStrict;
				default: goto case ST_ConformanceClass.transitional;
			}
		}
	}
}
