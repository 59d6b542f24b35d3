/*
 * Pastes delimited plain text into the selected worksheets and copies cells out as delimited text.
 * The public Load takes the context's data, wraps a string or a stream in a reader, and passes it
 * to the protected Load. That method parses rows with PlainTextReader and fits the paste area to
 * the selection and the workbook limits. It then checks merged cells and blocking features on
 * every selected sheet and writes the values into each one. Save walks the context's cell region
 * map over the selected worksheet, writing one line per row through PlainTextWriter. Derived
 * classes supply LoadDelimiters and pick the delimiter passed to Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	#region PlainTextWorkbookSerializationProvider

	/// <summary>
	/// Load/Save CSV data support
	/// </summary>
	internal abstract class PlainTextWorkbookSerializationProvider : WorkbookSerializationProviderBase
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the PlainTextWorkbookSerializationProvider class
		/// </summary>
		/// <param name="supportedFormats">The file formats supported by the serialization provider. (e.g., BIFF8 or XLSX.)</param>
		protected PlainTextWorkbookSerializationProvider(params string[] supportedFormats) 
			: base(supportedFormats)
		{
		}

		#endregion // Constructor

		#region Properties

		#region Public

		#region LoadDelimiters

		/// <summary>
		/// Gets an array of characters which is used when loading plain text.
		/// </summary>
		/// <value>The load delimiters.</value>
		public abstract char[] LoadDelimiters { get; }

		#endregion // LoadDelimiters

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Overrides

            #region Load

		/// <summary>
		/// Reads the data stored under the context's own format. Only a string or a Stream can be
		/// loaded; any other object type returns false. Each reader is disposed by its using block,
		/// and disposing a StreamReader also closes the stream it wraps.
		/// </summary>
		public override bool Load(WorkbookDataObjectLoadContext context)
		{
			string format = context.Format;
			object data = context.GetDataPresent(format)
				? context.GetData(format)
				: null;

			// Absent or null data means nothing is pasted, and the call reports failure without
			// raising an error.
			if (null == data)
			{
				return false;
			}

			string str = data as string;
			if (null != str)
			{
				using (StringReader sr = new StringReader(str))
					return this.Load(context, sr, this.LoadDelimiters);
			}

			Stream stream = data as Stream;
			if (null == stream)
				return false;

			using (StreamReader sr = new StreamReader(stream))
				return this.Load(context, sr, this.LoadDelimiters);
		}

            #endregion // Load

		#endregion // Overrides

		#region Protected

			#region Load(WorkbookDataObjectLoadContext context, StreamReader streamReader)

		/// <summary>
		/// Reads data from a stream to populate an Excel worksheet.
		/// </summary>
		/// <param name="context">The load context of the object providing the format.</param>
		/// <param name="sr">Use a stream reader if the implemented format expects text.</param>
		/// <param name="delimiters">The array of delimiters, or null to use the default delimiters.</param>
		/// <param name="textQualifier">The string textQualifier if given.</param>
		/// <returns>true, if successful.</returns>
		protected bool Load(WorkbookDataObjectLoadContext context, TextReader sr, char[] delimiters, char? textQualifier = '\"')
		{
			Workbook workbook = context.Workbook;

			// The target comes from the active pane of the selected worksheet, but the paste is
			// applied to every selected worksheet, so grouped sheets receive the same cells.
			Worksheet[] selectedWorksheets = SpreadsheetUtilities.GetSelectedWorksheets(workbook);
			Worksheet wsTarget = workbook.WindowOptions.SelectedWorksheet;
			WorksheetPaneSelection wsTargetSelection = wsTarget.DisplayOptions.Selection.GetSelection(wsTarget.DisplayOptions.ActivePane);
			WorksheetRegionAddress[] wsTargetRange = wsTargetSelection.Ranges.ToArray();

			// A paste into several selected ranges is rejected. After this check, wsTargetRange[0]
			// is read as the single target, which assumes the selection holds at least one range.
			if (1 < wsTargetRange.Length)
			{
				context.OnError(WorkbookSerializationLoadError.MultipleTargetRanges);
				return false;
			}

			WorksheetRegionAddress wsTargetArea = wsTargetRange[0];
			int rowMax, colMax;

			List<string[]> results = PlainTextReader.Read(sr, false, textQualifier, delimiters, 32759);
			rowMax = results.Count;
			// The data is clipped only when the selection is taller than one row and shorter than
			// the data. With 5 data rows, a 1-row selection pastes 5 rows and a 3-row selection
			// pastes 3 rows. A 10-row selection keeps rowMax at 5, and setRows then shrinks the
			// area to 5 rows.
			if (1 < wsTargetArea.Height && wsTargetArea.Height < rowMax)
				rowMax = wsTargetArea.Height;
			// The width is measured only over the first rowMax rows, so long rows that were
			// clipped away do not widen the paste.
			colMax = GetWidth(results, rowMax);
			if (1 < wsTargetArea.Width && wsTargetArea.Width < colMax)
				colMax = wsTargetArea.Width;

			bool setColumns = (wsTargetArea.Width != colMax);
			bool setRows = (wsTargetArea.Height != rowMax);
			if (setColumns || setRows)
				wsTargetArea = new WorksheetRegionAddress(wsTargetArea.FirstRowIndex, setRows ? wsTargetArea.FirstRowIndex + rowMax - 1 : wsTargetArea.LastRowIndex, wsTargetArea.FirstColumnIndex, setColumns ? (short)(wsTargetArea.FirstColumnIndex + colMax - 1) : wsTargetArea.LastColumnIndex);

			// The area is clamped to the workbook's size, and rowMax and colMax are recomputed.
			// For example, starting 2 rows before the last allowed row with 5 data rows leaves
			// rowMax at 2.
			if (wsTargetArea.LastRowIndex >= workbook.MaxRowCount || wsTargetArea.LastColumnIndex >= workbook.MaxColumnCount)
			{
				wsTargetArea = new WorksheetRegionAddress(
					wsTargetArea.FirstRowIndex,
					Math.Min(wsTargetArea.LastRowIndex, workbook.MaxRowCount - 1),
					wsTargetArea.FirstColumnIndex,
					(short)Math.Min(wsTargetArea.LastColumnIndex, workbook.MaxColumnCount - 1));
				rowMax = wsTargetArea.LastRowIndex - wsTargetArea.FirstRowIndex + 1;
				colMax = wsTargetArea.LastColumnIndex - wsTargetArea.FirstColumnIndex + 1;
			}

			WorksheetRegionAddress originalTargetArea = wsTargetArea;

			// Set the range
			HashSet<IRegionBlockingValue> blockingFeatures = new HashSet<IRegionBlockingValue>();
			foreach (Worksheet worksheet in selectedWorksheets)
			{
				// ExtendRegionForMergedCells can only grow the area through the ref argument. Any
				// change means the area cuts through a merged region, so the paste is refused
				// before anything is written.
				worksheet.ExtendRegionForMergedCells(ref wsTargetArea);

				if (wsTargetArea != originalTargetArea)
				{
					context.OnError(WorkbookSerializationLoadError.IntersectsMergedCell);
					return false;
				}

				// Blocking features from all sheets are gathered into one set, so a feature shared
				// by several regions is removed once.
				Utilities.VerifyBlockedRegions(new WorksheetRegion[] {
				new WorksheetRegion(worksheet, wsTargetArea.FirstRowIndex, wsTargetArea.FirstColumnIndex, wsTargetArea.LastRowIndex, wsTargetArea.LastColumnIndex)
				}, blockingFeatures);
			}

			// Validation runs before any blocking feature is removed, so a rejected target leaves
			// every sheet untouched.
			if (!context.ValidateTarget(selectedWorksheets, new WorksheetRegionAddress[] { wsTargetArea }))
				return false;

			foreach (IRegionBlockingValue blockingFeature in blockingFeatures)
				blockingFeature.RemoveFromRegion();

			// When the paste area differs from the original selection, the selection is moved to
			// the area actually filled.
			if (wsTargetRange[0] != wsTargetArea)
			{
				wsTargetRange[0] = wsTargetArea;
				WorkbookSerializationProviderBase.UpdateSheetSelection(selectedWorksheets, wsTargetRange);
			}

			#region Perform Paste

			WorkbookSerializationLoadCategories toLoad = context.CategoriesToLoad;
			bool skipBlanks = context.SkipBlanks;
			bool loadFormulas = (WorkbookSerializationLoadCategories.Formulas == (toLoad & WorkbookSerializationLoadCategories.Formulas));
			bool loadNumberFormat = (WorkbookSerializationLoadCategories.NumberFormat == (toLoad & WorkbookSerializationLoadCategories.NumberFormat));
			bool loadMerge = (WorkbookSerializationLoadCategories.MergedCells == (toLoad & WorkbookSerializationLoadCategories.MergedCells));
			bool loadHyperlinks = (WorkbookSerializationLoadCategories.Hyperlinks == (toLoad & WorkbookSerializationLoadCategories.Hyperlinks));

			// A single ParseEditValue is reused for every cell; its Text and TargetCellFormat are
			// overwritten before each parse.
			ParseEditValue pev = new ParseEditValue();
			HashSet<WorksheetMergedCellsRegion> encounteredMergedCells = new HashSet<WorksheetMergedCellsRegion>();

			SpreadsheetCellRange[] queryRange = { SpreadsheetUtilities.ToSheetCellRange(wsTargetArea) };
			foreach (Worksheet worksheet in selectedWorksheets)
			{
				int r1 = wsTargetArea.FirstRowIndex;
				short c1 = wsTargetArea.FirstColumnIndex;

				for (int r = 0; r < rowMax; r++)
				{
					string[] cellValues = results[r];
					// With skipBlanks, only the values a row actually holds are visited. Otherwise
					// the row is padded to colMax, and the missing trailing cells are cleared. For
					// example, a row with 2 values and a colMax of 4 clears columns 3 and 4.
					int colCount = skipBlanks ? Math.Min(cellValues.Length, colMax) : colMax;

					WorksheetRow worksheetRow = worksheet.Rows[r1 + r];

					for (int c = 0; c < colCount; c++)
					{
						string editValue = c >= cellValues.Length ? null : cellValues[c];
						int columnIndex = c1 + c;

						int formulaError = 0;
						object setValue;
						if (string.IsNullOrEmpty(editValue))
							setValue = null;
						else
						{
							pev.Text = editValue;
							// The parse receives the cell's current format along with the text.
							pev.TargetCellFormat = worksheet.GetCellFormatElementReadOnly(worksheetRow, (short)columnIndex);

							setValue = SpreadsheetEditHelper.GetNewValue(
								context,
								pev,
								false,
								true,
								out formulaError);

							// If GetNewValue hands back the editor value itself, or a formula
							// while formulas are not being loaded, the raw text is stored instead.
							if (setValue == pev || (!loadFormulas && setValue is Formula))
								setValue = editValue;
						}

						// When merges are loaded, the merge is removed and the cell is written.
						// Otherwise only the first visited cell of each merged region is written
						// on each sheet, because a failed HashSet.Add skips the rest.
						WorksheetMergedCellsRegion wsMergedAssoc = worksheetRow.GetCellAssociatedMergedCellsRegion(columnIndex);
						if (null != wsMergedAssoc)
						{
							if (loadMerge)
								worksheet.MergedCellsRegions.Remove(wsMergedAssoc);
							else if (!encounteredMergedCells.Add(wsMergedAssoc))
								continue;
						}

						// Empty text clears the cell unless blanks are skipped. In that case the
						// existing value is kept.
						if (null == setValue)
						{
							if (!skipBlanks)
								worksheetRow.SetCellValue(columnIndex, setValue);
						}
						else if (setValue is Formula)
							((Formula)setValue).ApplyTo(worksheetRow, (short)columnIndex);
						else if (loadNumberFormat)
							SpreadsheetEditHelper.UpdateCellValue(worksheetRow, columnIndex, pev.EditCellFormat, setValue, formulaError);
						else
							worksheetRow.SetCellValue(columnIndex, setValue);
					}
				}

				// When hyperlinks are among the loaded categories, hyperlinks inside the paste
				// area are removed on each sheet after its values are written.
				if (loadHyperlinks)
					ExcelSheetPaneManager.RemoveHyperlinks(false, false, out bool hasMore, worksheet, queryRange);
			}

			#endregion // Perform Paste

			return true;
		}

			#endregion // Load

			#region Save

		/// <summary>
		/// Does the save for plain text formats including CSV.
		/// </summary>
		/// <param name="context">The context with the workbook and options about cells to save.</param>
		/// <param name="textWriter">The text writer, typically a StringWriter or StreamWriter</param>
		/// <param name="delimiter">The delimiter to use.</param>
		/// <param name="textQualifier">The string textQualifier if given.</param>
		protected void Save(WorkbookDataObjectSaveContext context, TextWriter textWriter, char delimiter, char? textQualifier = '\"')
		{
			PlainTextWriter plainTextWriter = new PlainTextWriter(textWriter, textQualifier, delimiter);

			Worksheet worksheet = context.Workbook.WindowOptions.SelectedWorksheet;
			WorksheetRowCollection rows = worksheet.Rows;
			// The used range bounds the output, so columns and rows past the data are not written.
			WorksheetRegionAddress dataExtent = worksheet.GetUsedRange(0, context.Workbook.MaxRowCount - 1, 0, (short)(context.Workbook.MaxColumnCount - 1));

			CellRegionMapBase cellRegionMap = context.CellRegionMap;
			// ToUnion merges the copied regions, and SourceRows and SourceColumns are then read
			// from that union.
			cellRegionMap = cellRegionMap.ToUnion();

			// The last row written is the smaller of the last source row and the last used row,
			// but never below the first source row. With source rows 5–20 and data up to row 10 it
			// is 10; with data only up to row 2 it is 5, so at least one line is produced.
			int maxuserow = Math.Max(Math.Min(cellRegionMap.SourceRows.Last().End, dataExtent.LastRowIndex), cellRegionMap.SourceRows[0].Start);
			short maxusecol = Math.Max(Math.Min(cellRegionMap.SourceColumns.Last().End, dataExtent.LastColumnIndex), cellRegionMap.SourceColumns[0].Start);
			// colCount spans from the first source column to maxusecol. It sets the count passed
			// to WriteEmptyValues for every blank line, so blank lines match the width of filled
			// ones.
			int colCount = maxusecol - cellRegionMap.SourceColumns[0].Start + 1;

			foreach (Range<int> rr in cellRegionMap.SourceRows)
			{
				int rowRoll = rr.Start;
				// rowRoll holds the index of the next line owed to the output, starting at the
				// range's first row.
				foreach (WorksheetRow row in rows.GetItemsInRange(rr.Start, Math.Min(rr.End, maxuserow)))
				{
					int rowIndex = row.Index;
					// Gaps between the rows returned by GetItemsInRange are emitted as blank
					// lines, so line positions keep matching row indices.
					while (rowRoll < rowIndex)
					{
						plainTextWriter.WriteEmptyValues(colCount - 1);
						plainTextWriter.EndLine();
						rowRoll++;
					}

					foreach (Range<short> sr in cellRegionMap.SourceColumns)
					{
						for (int cc = sr.Start, ccMax = Math.Min(sr.End, maxusecol); cc <= ccMax; cc++)
						{
							string text = row.GetCellText(cc, TextFormatMode.IgnoreCellWidth);
							plainTextWriter.WriteValue(text);
						}
					}
					plainTextWriter.EndLine();
					// Advancing past the written row keeps the gap loop and the trailing fill loop
					// from writing it again.
					rowRoll = rowIndex + 1;
				}

				// Fills the remaining lines of the range, up to maxuserow inclusive, after the last
				// existing row.
				while (rowRoll <= Math.Min(rr.End, maxuserow))
				{
					plainTextWriter.WriteEmptyValues(colCount - 1);
					plainTextWriter.EndLine();
					rowRoll++;
				}
			}
		}

			#endregion // Save

		#endregion // Protected
		#endregion // Methods

		#region Static Methods

		#region Private

		/// <summary>
		/// Returns the longest row length among the first height rows; with height 0 it returns 0.
		/// </summary>
		private static int GetWidth(List<string[]> results, int height)
		{
			int colMax = 0;
			for (int r = 0; r < height; r++)
				colMax = Math.Max(results[r].Length, colMax);
			return colMax;
		}

		#endregion // Private

		#endregion // Static Methods

		#region ParseEditValue
		/// <summary>
		/// Adapts raw pasted text to the editor-value interface. It offers no formatted document,
		/// and its edit format is simply the target cell's current format.
		/// </summary>
		private class ParseEditValue : ISpreadsheetEditorValue
		{
			internal WorksheetCellFormatData TargetCellFormat { get; set; }
			internal string Text { get; set; }

			/// <summary>
			/// Creates a document to hold the EditText.
			/// </summary>
			/// <returns>A new document to hold the edit text.</returns>
			public IGFormattedTextDocument CreateDocument(out bool hadNonDefaultSettings)
			{
				hadNonDefaultSettings = false;
				return null;
			}


			#region UnformattedText

			/// <summary>
			/// Gets the unformatted EditText.
			/// </summary>
			public string UnformattedText
			{
				get { return this.Text; }
			}

			#endregion //UnformattedText


			#region EditCellFormat

			/// <summary>
			/// Gets a <see cref="WorksheetCellFormat"/> which has updated formatting for the edit text.
			/// </summary>
			public WorksheetCellFormatData EditCellFormat
			{
				get { return this.TargetCellFormat; }
			}

			#endregion // EditCellFormat

		}
		#endregion // ParseEditValue
	}

	#endregion // PlainTextWorkbookSerializationProvider
}
