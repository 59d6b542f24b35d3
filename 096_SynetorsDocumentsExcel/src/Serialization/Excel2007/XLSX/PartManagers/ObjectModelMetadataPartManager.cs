/*
 * Reads the workbook metadata part into two forms: a raw copy kept for writing back unchanged, and
 * the metadata types and cell/value metadata items built by element handlers during the base XML
 * load. The constructor keys one static handler to each qualified element name. Handlers pass
 * state through the ContextStack: the cellMetadata and valueMetadata handlers push the load
 * manager's shared lists, bk handlers add an item to whichever list is on top and push that item,
 * and rc handlers attach records to the current item. Save writes back only the round-trip copy.
 */
using System.Collections.Generic;
using System.IO;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Excel.PartManagers;


namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// A part manager that manages the metadata part.
	/// </summary>
	internal sealed class ObjectModelMetadataPartManager : MetadataPartManager
	{
		#region Private Members

		#region Private Constructor

		/// <summary>
		/// The single instance is built here, so every handler is registered once, before any Load
		/// runs.
		/// </summary>
		private ObjectModelMetadataPartManager()
		{
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/bk", LoadBKElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cellMetadata", LoadCellMetadataElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/metadata", LoadMetadataElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/metadataType", LoadMetadataTypeElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/metadataTypes", LoadMetadataTypesElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rc", LoadRCElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/valueMetadata", LoadValueMetadataElement, true);
		}

		#endregion // Private Constructor

		#endregion // Private Members

		#region Public Methods

		/// <summary>
		/// Partially loads a part.
		/// </summary>
		public override WorkItem<object> Load()
		{
			// The whole stream is read before the base load, so the base parse must be able to
			// read it again afterwards.
			bool canSeek = this.PartStream.CanSeek;
			long position = canSeek ? this.PartStream.Position : 0;
			byte[] buffer = Utilities.StreamToArray(this.PartStream);
			if (canSeek)
			{
				// Seekable streams are rewound to where they were before the copy, not to zero.
				this.PartStream.Position = position;
			}
			else
			{
				// A forward-only stream is spent after the copy, so the part reads from a memory
				// copy of the same bytes instead.
				this.PartStream = new MemoryStream(buffer);
			}

			// The round-trip copy is taken from the buffer now, while the base load still has to
			// consume the stream.
			var roundTripDataWI = RoundTripDataPartManager.Load(this.ExcelDocumentManager, buffer, this.ContentType);
			// The base result is discarded; once the handlers have filled the load manager, the
			// chain yields the round-trip data.
			return base.Load().Then(() =>
			{
				return WorkItem.FromResult<object>(roundTripDataWI);
			});
		}

		/// <summary>
		/// Saves a part.
		/// </summary>
		/// <param name="context">Some arbitrary context that is passed from the caller, represneting an already loaded part. This will differ per part manager implmentation.</param>
		public override WorkItem Save(object context)
		{
			RoundTripControlData roundTripData = context as RoundTripControlData;
			// Any context other than round-trip data writes nothing and returns null.
			if (roundTripData == null)
			{
				return null;
			}
			return RoundTripDataPartManager.Save(roundTripData, this.ExcelDocumentManager, this.PartStream, false, new XmlNamespaceDefinitionBase[] { SpreadsheetMLMain.Instance });
		}

		#endregion // Public Methods

		#region Public Properties

		#region ExcelDocumentManager

		/// <summary>
		/// Gets an instance of <see cref="ObjectModelExcelDocumentManager"/>
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get
			{
				return GetExcelDocumentManager(this);
			}
		}
		#endregion //ExcelDocumentManager

		#endregion // Public Properties

		#region Private/Internal Methods

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			// Throws InvalidCastException if the part belongs to a different document manager
			// type.
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}


		private static void LoadBKElement(XmlPartManagerBase partManager)
		{
			// Finds the list pushed by the enclosing cellMetadata or valueMetadata element; a bk
			// outside either list adds and pushes nothing.
			List<WorkbookMetadataItem> records = partManager.ContextStack.Get<List<WorkbookMetadataItem>>();
			if (records != null)
			{
				// Items are numbered from 1 in document order, so a list that already holds two
				// items gives the next one number 3.
				WorkbookMetadataItem record = new WorkbookMetadataItem(records.Count + 1);
				records.Add(record);
				// Pushed so the rc children that follow can find this item.
				partManager.ContextStack.Push(record);
			}
		}

		private static void LoadCellMetadataElement(XmlPartManagerBase partManager)
		{
			uint? count;
			SpreadsheetMLMain.ReadCellMetadataElement(partManager, out count);
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			// The shared list becomes the target for the following bk elements.
			partManager.ContextStack.Push(excelDocumentManager.LoadManager.CellMetadata);
		}

		private static void LoadMetadataElement(XmlPartManagerBase partManager)
		{
		}

		private static void LoadMetadataTypeElement(XmlPartManagerBase partManager)
		{
			bool adjust, assign, cellMeta, clearAll, clearComments, clearContents, clearFormats, coerce, copy, delete, edit, ghostCol, ghostRow, merge;
			uint? minSupportedVersion;
			string name;
			bool pasteAll, pasteBorders, pasteColWidths, pasteComments, pasteDataValidation, pasteFormats, pasteFormulas, pasteNumberFormats, pasteValues, rowColShift, splitAll, splitFirst;
			SpreadsheetMLMain.ReadMetadataTypeElement(partManager, out adjust, out assign, out cellMeta, out clearAll, out clearComments, out clearContents, out clearFormats,
																 out coerce, out copy, out delete, out edit, out ghostCol, out ghostRow, out merge,
																 out minSupportedVersion, out name,
																 out pasteAll, out pasteBorders, out pasteColWidths, out pasteComments, out pasteDataValidation, out pasteFormats,
																 out pasteFormulas, out pasteNumberFormats, out pasteValues, out rowColShift, out splitAll, out splitFirst);
			WorkbookMetadataType record = new WorkbookMetadataType(adjust, assign, cellMeta, clearAll, clearComments, clearContents, clearFormats,
													coerce, copy, delete, edit, ghostCol, ghostRow, merge,
													minSupportedVersion, name,
													pasteAll, pasteBorders, pasteColWidths, pasteComments, pasteDataValidation, pasteFormats,
													pasteFormulas, pasteNumberFormats, pasteValues, rowColShift, splitAll, splitFirst);
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			// Types are appended in document order; that position, counted from 1, is what an rc
			// element's t value selects.
			excelDocumentManager.LoadManager.MetadataTypes.Add(record);
		}

		private static void LoadMetadataTypesElement(XmlPartManagerBase partManager)
		{
			uint? count;
			SpreadsheetMLMain.ReadMetadataTypesElement(partManager, out count);
		}

		private static void LoadRCElement(XmlPartManagerBase partManager)
		{
			uint t, v;
			SpreadsheetMLMain.ReadRCElement(partManager, out t, out v);
			// With no bk item on the stack the rc values are read and then dropped.
			WorkbookMetadataItem record = partManager.ContextStack.Get<WorkbookMetadataItem>();
			if (record != null)
			{
				ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
				List<WorkbookMetadataType> types = excelDocumentManager.LoadManager.MetadataTypes;
				// t counts from 1 and depends on the metadataType elements having been loaded
				// already. With two types loaded, t = 2 selects types[1], while t = 0 or t = 3
				// leaves the record without a type instead of failing.
				WorkbookMetadataType type = t > 0 && t <= types.Count ? types[(int)t - 1] : null;
				WorkbookMetadataRecord mdr = new WorkbookMetadataRecord(type, v);
				// v is stored exactly as read, with no range check.
				record.Records.Add(mdr);
			}
		}

		private static void LoadValueMetadataElement(XmlPartManagerBase partManager)
		{
			uint? count;
			SpreadsheetMLMain.ReadValueMetadataElement(partManager, out count);
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			// Works like the cellMetadata handler, but the bk items that follow go into the value
			// metadata list.
			partManager.ContextStack.Push(excelDocumentManager.LoadManager.ValueMetadata);
		}


		#endregion // Private/Internal Methods

		#region Public Fields

		/// <summary>
		/// An instance of <see cref="ObjectModelMetadataPartManager"/>
		/// </summary>
		public static readonly ObjectModelMetadataPartManager Instance = new ObjectModelMetadataPartManager();

		#endregion
	}
}
