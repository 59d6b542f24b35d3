/*
 * Abstract description of printer-settings parts, treated as opaque binary content. Load copies
 * the whole stream into a BinaryData. Save writes a BinaryData buffer back unchanged. The XML
 * serialization path of the base class is blocked. Relationship types depend on conformance, and
 * the part is numbered.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System;
	using Synetors.Documents.Core;

	internal abstract class PrinterSettingsPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValueInExcel = "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings";
		public const string ContentTypeValueInWord = "application/vnd.openxmlformats-officedocument.wordprocessingml.printerSettings";

		private const string BasePartName = "/printerSettings/printerSettings.bin";

		private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings";
		private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/printerSettings";

		/// <summary>
		/// Only Excel has a path, under /xl/. Word, PowerPoint and every other value return null.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel: return "/xl/printerSettings/printerSettings.bin";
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
		/// The full part stream is read into a byte array, so the content is kept exactly as it was
		/// in the package.
		/// </summary>
		public override WorkItem<object> Load() => WorkItem.FromResult((object)new BinaryData(Utilities.StreamToArray(this.PartStream)));

		/// <summary>
		/// A context that is not BinaryData, including null, writes nothing.
		/// </summary>
		public override WorkItem Save(object context)
		{
			BinaryData binaryData = context as BinaryData;

			if (binaryData == null)
				return null;

			// Writes the whole buffer at the stream's current position. An empty buffer writes
			// zero bytes.
			this.PartStream.Write(binaryData.Buffer, 0, binaryData.Buffer.Length);

			return null;
		}

		/// <summary>
		/// Save does the writing directly, so this base path throws if anything reaches it.
		/// </summary>
		protected override WorkItem SaveCore(object context) => throw new InvalidOperationException();
	}
}
