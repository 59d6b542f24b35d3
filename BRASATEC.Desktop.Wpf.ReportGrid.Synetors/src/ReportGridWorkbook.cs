/*
 * Builds a spreadsheet report through a cursor: callers start with BeginWriting or AddTab, place
 * cells left to right with Write, WriteArrayFormula and NextColumn, move down with LineFeed, and
 * end with FinishedWriting. Each Write puts a value, a culture-based number format, alignment,
 * borders and font settings into the cell at Row and Column, then moves one column right. Columns
 * marked for autofit are gathered for the current sheet and sized when the next tab is added or
 * writing finishes. Static helpers rewrite the number formats of an existing workbook for a new
 * precision or culture.
 */
using Synetors.Documents.Excel;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.ReportGrid.Abstractions;
using System;
using System.Globalization;
using System.Linq;
using BRASATEC.Shared.UniqueLabelManager;
using System.Collections.Generic;
using System.Drawing;

namespace BRASATEC.Desktop.Wpf.ReportGrid.Synetors
	{
	public class ReportGridWorkbook : IReportGrid
		{
		const int DefaultPrecision = 2;

		public Workbook Workbook { get; private set; }
		public Worksheet CurrentSheet { get; private set; }
		readonly CultureInfo _locale;
		readonly WorksheetCollection _sheets;
		/// <summary>
		/// Column indexes written with the Autofit style on the current sheet; AddTab sizes and
		/// then clears them, FinishedWriting only sizes them.
		/// </summary>
		readonly HashSet<int> _autoWidthColumns = new HashSet<int> ();

		public ReportGridWorkbook (CultureInfo locale, WorkbookFormat format = WorkbookFormat.Excel2007)
			{
			// The locale is kept apart from the workbook because every number format string below
			// is built from its separators and currency symbol.
			_locale = locale;
			Workbook = new Workbook () { Culture = locale };
			Workbook.SetCurrentFormat (format);
			_sheets = Workbook.Worksheets;
			}

		public ReportGridWorkbook (Workbook book)
			{
			// The locale comes from the wrapped workbook's culture, so new formats match the ones
			// it already uses.
			_locale = book.Culture;
			Workbook = book;
			_sheets = Workbook.Worksheets;
			}

		public void Clear () { _sheets.Clear (); }

		public void BeginWriting (bool addTab, string title = "")
			{
			// All existing sheets are removed first; with addTab false the caller must call AddTab
			// before writing.
			Clear ();

			if (addTab) AddTab (title);
			}

		public void AddTab (string title = "")
			{
			// Sizes the autofit columns of the sheet being left, since the set describes only that
			// sheet and is cleared below.
			if (CurrentSheet != null)
				foreach (int index in _autoWidthColumns)
					CurrentSheet.Columns[index].AutoFitWidth ();

			// An empty title becomes "Tab" plus one more than the sheet count, e.g. "Tab3" when
			// two sheets exist; the listed characters are stripped and the result cut to 25
			// characters.
			if (String.IsNullOrEmpty (title)) title = $"Tab{_sheets.Count + 1}";
			title = title.StripAll (':', '\\', '/', '?', '*', '[', ']');
			if (title.Length > 25) title = title.Substring (0, 25);

			// The title is passed to Uniqueify against a UniqueLabelManager loaded with every
			// existing sheet name before the sheet is added under it.
			var uom = new UniqueLabelManager ();
			uom.AddRange (_sheets.Select (s => s.Name), true);
			title = uom.Uniqueify (title);
			CurrentSheet = _sheets.Add (title);
			Row = 0;
			Column = 0;
			CurrentSheet.DisplayOptions.ShowRowAndColumnHeaders = true;
			CurrentSheet.DisplayOptions.ShowGridlines = true;
			_autoWidthColumns.Clear ();
			}

		public void SetCurrentTab (string tabName)
			{
			// Looks up an existing sheet by name and resets the cursor; the autofit set is left as
			// is, so it is applied to whichever sheet is current when AddTab or FinishedWriting
			// next runs.
			CurrentSheet = _sheets[tabName];
			Row = 0;
			Column = 0;
			CurrentSheet.DisplayOptions.ShowRowAndColumnHeaders = true;
			CurrentSheet.DisplayOptions.ShowGridlines = true;
			}

		/// <summary>
		/// Moves the cursor without writing; the values are used directly as zero-based row and
		/// cell indexes by the next Write.
		/// </summary>
		public void SetPosition (int r, int c) { Row = r; Column = c; }

		public int Row { get; private set; }
		public int Column { get; private set; }

		public void Write (object data,
										ReportGridContentType contentType = ReportGridContentType.None,
										int? numericPrecision = null,
										ReportGridAlignment horizontalAlignment = ReportGridAlignment.Left,
										ReportGridCellStyles cellStyle = ReportGridCellStyles.None,
										int? fontSize = null,
										ReportGridFontStyles fontStyle = ReportGridFontStyles.None,
										Color? fontColor = null,
										Color? cellColor = null)
			{
			var c = CurrentSheet.Rows[Row].Cells[Column];
			// With the Formula flag the data is cast to string, so a non-string value throws
			// InvalidCastException; otherwise a double equal to double.Epsilon is stored as the
			// text "N/A".
			if (contentType.HasFlag (ReportGridContentType.Formula))
				c.ApplyFormula ((string)data);
			else
				{
				if (data is double num && num == double.Epsilon) c.Value = "N/A";
				else c.Value = data;
				}

			int precision = numericPrecision ?? DefaultPrecision;
			// Only double, float or formula cells get a number format, so integer data keeps the
			// default; percentage replaces the numeric format, and currency replaces both when
			// both flags are set.
			if (data is double || data is float || contentType.HasFlag (ReportGridContentType.Formula))
				{
				c.CellFormat.FormatOptions = WorksheetCellFormatOptions.ApplyNumberFormatting;
				c.CellFormat.FormatString = GetNumericFormatString (precision, _locale);
				if (contentType.HasFlag (ReportGridContentType.Percentage))
					c.CellFormat.FormatString = GetPercentageFormatString (precision, _locale);
				if (contentType.HasFlag (ReportGridContentType.Currency))
					c.CellFormat.FormatString = GetCurrencyFormatString (precision, _locale);
				}

			switch (horizontalAlignment)
				{
				case ReportGridAlignment.Left : c.CellFormat.Alignment = HorizontalCellAlignment.Left; break;
				case ReportGridAlignment.Right: c.CellFormat.Alignment = HorizontalCellAlignment.Right; break;
				case ReportGridAlignment.Center: c.CellFormat.Alignment = HorizontalCellAlignment.Center; break;
				}

			// The column is only recorded here; its width is fitted later by AddTab or
			// FinishedWriting.
			if (cellStyle.HasFlag (ReportGridCellStyles.Autofit)) _autoWidthColumns.Add (Column);
			if (cellStyle.HasFlag (ReportGridCellStyles.WrapCell))
				c.CellFormat.WrapText = ExcelDefaultableBoolean.True;
			if (cellStyle.HasFlag (ReportGridCellStyles.LeftBorder))
				{
				c.CellFormat.LeftBorderStyle = CellBorderLineStyle.Default;
				c.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo (Color.Black);
				}
			if (cellStyle.HasFlag (ReportGridCellStyles.RightBorder))
				{
				c.CellFormat.RightBorderStyle = CellBorderLineStyle.Default;
				c.CellFormat.RightBorderColorInfo = new WorkbookColorInfo (Color.Black);
				}
			if (cellStyle.HasFlag (ReportGridCellStyles.TopBorder))
				{
				c.CellFormat.TopBorderStyle = CellBorderLineStyle.Default;
				c.CellFormat.TopBorderColorInfo = new WorkbookColorInfo (Color.Black);
				}
			if (cellStyle.HasFlag (ReportGridCellStyles.BottomBorder))
				{
				// The bottom border uses the Thin line style, the other three the Default style.
				c.CellFormat.BottomBorderStyle = CellBorderLineStyle.Thin;
				c.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo (Color.Black);
				}

			if (fontStyle.HasFlag (ReportGridFontStyles.Bold))
				c.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			if (fontStyle.HasFlag (ReportGridFontStyles.Italic))
				c.CellFormat.Font.Italic = ExcelDefaultableBoolean.True;
			if (cellColor != null)
				c.CellFormat.Fill = CellFill.CreateSolidFill (cellColor.Value);
			if (fontSize != null) // Font height is 1/20th pt
				c.CellFormat.Font.Height = fontSize.Value * 20;
			if (fontStyle.HasFlag (ReportGridFontStyles.Strikeout))
				c.CellFormat.Font.Strikeout = ExcelDefaultableBoolean.True;
			if (fontColor != null)
				c.CellFormat.Font.ColorInfo = new WorkbookColorInfo (fontColor.Value);

			NextColumn ();
			}

		public void WriteArrayFormula (string formula, int arrayLength)
			{
			// The region spans arrayLength cells of the current row inclusive: Column 2 with
			// arrayLength 3 covers columns 2 to 4, and the cursor then moves to column 5.
			var region = new WorksheetRegion (CurrentSheet, Row, Column, Row, Column + arrayLength - 1);
			region.ApplyArrayFormula (formula);
			NextColumn (arrayLength);
			}

		public void MergeCells (int startRow, int startColumn, int rowCount, int columnCount)
			{
			// Counts become inclusive end indexes: start (1, 0) with 2 rows and 3 columns merges
			// rows 1 to 2 and columns 0 to 2; the cursor is neither read nor moved.
			CurrentSheet.MergedCellsRegions.Add (startRow, startColumn, startRow + rowCount - 1, startColumn + columnCount - 1);
			}

		public void SetFrozenRowColumnCounts (int rowCount = 0, int columnCount = 0)
			{
			// Zero or negative counts leave the existing frozen setting unchanged.
			if (rowCount > 0) CurrentSheet.DisplayOptions.FrozenPaneSettings.FrozenRows = rowCount;
			if (columnCount > 0) CurrentSheet.DisplayOptions.FrozenPaneSettings.FrozenColumns = columnCount;
			}

		public void NextColumn (int columnCount = 1) { Column += columnCount; }

		public void LineFeed (int iNumRows = 1)
			{
			Row += iNumRows;
			Column = 0;
			}

		public void FinishedWriting ()
			{
			// The autofit set is not cleared here, so a later AddTab sizes the same columns again
			// on this sheet.
			if (CurrentSheet != null)
				foreach (int index in _autoWidthColumns)
					CurrentSheet.Columns[index].AutoFitWidth ();
			}

		public static void UpdateWorkbookPrecision (Workbook workbook, int precision, CultureInfo locale)
			{
			// Passing the same culture as old and new changes only the precision; currency cells
			// are found by the current symbol.
			UpdateWorkbookCurrency (workbook, precision, locale, locale);
			}

		public static void UpdateWorkbookCurrency (Workbook workbook, int precision, CultureInfo oldlocale, CultureInfo newlocale)
			{
			// Each format is rebuilt from its existing string: a trailing "%" means percentage,
			// checked first, a string containing the old currency symbol means currency, and
			// anything else is treated as plain numeric.
			workbook.Culture = newlocale;
			foreach (var sheet in workbook.Worksheets)
				foreach (var row in sheet.Rows)
					foreach (var cell in row.Cells)
						if (cell.HasCellFormat && cell.CellFormat.FormatOptions.HasFlag (WorksheetCellFormatOptions.ApplyNumberFormatting))
							{
							var fs = cell.CellFormat.FormatString;
							if (!string.IsNullOrEmpty (fs))
								if (fs.EndsWith ("%"))
									cell.CellFormat.FormatString = GetPercentageFormatString (precision, newlocale);
								else if (fs.Contains (oldlocale.NumberFormat.CurrencySymbol))
									cell.CellFormat.FormatString = GetCurrencyFormatString (precision, newlocale);
								else
									cell.CellFormat.FormatString = GetNumericFormatString (precision, newlocale);
							}
			}

		#region Formatting
		/// <summary>
		/// With group separator "," and decimal separator ".", precision 2 gives "#,##0.00" and
		/// precision 0 gives "#,##0".
		/// </summary>
		static string GetNumericFormatString (int precision, CultureInfo locale)
			{
			if (precision == 0)
				return "#" + locale.NumberFormat.NumberGroupSeparator + "##0";

			return "#" + locale.NumberFormat.NumberGroupSeparator + "##0"
								+ locale.NumberFormat.NumberDecimalSeparator + new string ('0', precision);
			}

		static string GetPercentageFormatString (int precision, CultureInfo locale)
			{
			if (precision == 0)
				return "#0%";

			// With decimal separator ".", precision 2 gives "#0.00%".
			return "#0" + locale.NumberFormat.NumberDecimalSeparator + new string ('0', precision) + "%";
			}

		static string GetCurrencyFormatString (int precision, CultureInfo locale)
			{
			string retVal = locale.NumberFormat.CurrencySymbol;
			// Any symbol other than "$" is wrapped as "[$symbol]" so the format treats it as
			// literal currency text.
			if (retVal != "$") retVal = "[$" + locale.NumberFormat.CurrencySymbol + "]";

			retVal += "#";
			// One separator and run of "#" is added per group size, then the final "#" becomes
			// "0": with "$", sizes {3} and ",", "$#,###" becomes "$#,##0", and precision 2 adds
			// ".00" to give "$#,##0.00".
			for (var i = 0; i < locale.NumberFormat.CurrencyGroupSizes.Length; ++i)
				retVal += locale.NumberFormat.CurrencyGroupSeparator + new string ('#', locale.NumberFormat.CurrencyGroupSizes[i]);

			retVal = retVal.Remove (retVal.Length - 1, 1) + "0";
			if (precision > 0)
				{
				retVal += locale.NumberFormat.CurrencyDecimalSeparator;
				retVal += new string ('0', precision);
				}
			return retVal;
			}
		#endregion
		}
	}
