// Part of the stand-in for the Synetors Excel workbook: writes the in-memory workbook as an .xlsx
// file through ClosedXML.
using System;
using System.Globalization;
using System.Text;
using ClosedXML.Excel;

namespace Synetors.Documents.Excel
{
    internal static class XlsxWriter
    {
        public static void Save(Workbook workbook, string fileName)
        {
            using (var book = new XLWorkbook())
            {
                foreach (var sheet in workbook.Worksheets)
                {
                    var ws = book.Worksheets.Add(sheet.Name);
                    WriteSheet(ws, sheet, workbook.Culture);
                    if (sheet == workbook.WindowOptions.SelectedWorksheet)
                        ws.SetTabActive();
                }
                book.SaveAs(fileName);
            }
        }

        private static void WriteSheet(IXLWorksheet ws, Worksheet sheet, CultureInfo culture)
        {
            foreach (var row in sheet.Rows)
            {
                if (row.Height >= 0)
                    ws.Row(row.Index + 1).Height = row.Height / 20.0;
                if (row.CellFormat.ShrinkToFit == ExcelDefaultableBoolean.True)
                    ws.Row(row.Index + 1).Style.Alignment.ShrinkToFit = true;

                foreach (var cell in row.Cells)
                {
                    var xc = ws.Cell(cell.RowIndex + 1, cell.ColumnIndex + 1);
                    if (cell.Formula != null)
                        xc.FormulaA1 = cell.Formula;
                    else
                        xc.Value = ToCellValue(cell.Value);
                    if (cell.HasCellFormat)
                        WriteFormat(xc.Style, cell.CellFormat, culture);
                }
            }

            foreach (var region in sheet.ArrayFormulaRegions)
                ws.Range(region.FirstRow + 1, region.FirstColumn + 1, region.LastRow + 1, region.LastColumn + 1).FormulaArrayA1 = region.ArrayFormula;

            foreach (var region in sheet.MergedCellsRegions)
                ws.Range(region.FirstRow + 1, region.FirstColumn + 1, region.LastRow + 1, region.LastColumn + 1).Merge();

            foreach (var column in sheet.Columns)
            {
                if (column.AutoFit)
                    ws.Column(column.Index + 1).AdjustToContents();
                else if (column.Width >= 0)
                    ws.Column(column.Index + 1).Width = column.Width / 256.0;
            }

            ws.ShowRowColHeaders = sheet.DisplayOptions.ShowRowAndColumnHeaders;
            ws.ShowGridLines = sheet.DisplayOptions.ShowGridlines;
            var frozen = sheet.DisplayOptions.FrozenPaneSettings;
            if (frozen.FrozenRows > 0 || frozen.FrozenColumns > 0)
                ws.SheetView.Freeze(frozen.FrozenRows, frozen.FrozenColumns);
        }

        internal static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case null: return Blank.Value;
                case string s: return s;
                case bool b: return b;
                case DateTime d: return d;
                case TimeSpan t: return t;
                case IConvertible c when value is double || value is float || value is decimal || value is int
                                      || value is long || value is short || value is byte || value is uint
                                      || value is ulong || value is ushort || value is sbyte:
                    return c.ToDouble(CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private static void WriteFormat(IXLStyle style, WorksheetCellFormat format, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(format.FormatString))
                style.NumberFormat.Format = ToFileNotation(format.FormatString, culture);

            switch (format.Alignment)
            {
                case HorizontalCellAlignment.Left: style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; break;
                case HorizontalCellAlignment.Center: style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; break;
                case HorizontalCellAlignment.Right: style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right; break;
            }
            if (format.ShrinkToFit == ExcelDefaultableBoolean.True)
                style.Alignment.ShrinkToFit = true;
            if (format.WrapText == ExcelDefaultableBoolean.True)
                style.Alignment.WrapText = true;

            var font = format.Font;
            if (font.Bold == ExcelDefaultableBoolean.True) style.Font.Bold = true;
            if (font.Italic == ExcelDefaultableBoolean.True) style.Font.Italic = true;
            if (font.Strikeout == ExcelDefaultableBoolean.True) style.Font.Strikethrough = true;
            if (font.Height > 0) style.Font.FontSize = font.Height / 20.0;
            if (font.ColorInfo != null) style.Font.FontColor = XLColor.FromColor(font.ColorInfo.Color);

            if (format.Fill != null)
                style.Fill.BackgroundColor = XLColor.FromColor(format.Fill.Color);

            WriteBorder(format.LeftBorderStyle, format.LeftBorderColorInfo, s => style.Border.LeftBorder = s, c => style.Border.LeftBorderColor = c);
            WriteBorder(format.RightBorderStyle, format.RightBorderColorInfo, s => style.Border.RightBorder = s, c => style.Border.RightBorderColor = c);
            WriteBorder(format.TopBorderStyle, format.TopBorderColorInfo, s => style.Border.TopBorder = s, c => style.Border.TopBorderColor = c);
            WriteBorder(format.BottomBorderStyle, format.BottomBorderColorInfo, s => style.Border.BottomBorder = s, c => style.Border.BottomBorderColor = c);
        }

        private static void WriteBorder(CellBorderLineStyle lineStyle, WorkbookColorInfo color, Action<XLBorderStyleValues> setStyle, Action<XLColor> setColor)
        {
            switch (lineStyle)
            {
                case CellBorderLineStyle.None: return;
                case CellBorderLineStyle.Medium: setStyle(XLBorderStyleValues.Medium); break;
                case CellBorderLineStyle.Thick: setStyle(XLBorderStyleValues.Thick); break;
                default: setStyle(XLBorderStyleValues.Thin); break;
            }
            if (color != null)
                setColor(XLColor.FromColor(color.Color));
        }

        /// <summary>
        /// A file keeps number formats with "," for groups and "." for decimals; the workbook's
        /// formats are written in its culture, so those two separators are swapped over, except in
        /// quoted text and [...] sections such as a currency symbol.
        /// </summary>
        internal static string ToFileNotation(string format, CultureInfo culture)
        {
            var numbers = culture.NumberFormat;
            var result = new StringBuilder(format.Length);
            bool quoted = false, bracketed = false;
            for (int i = 0; i < format.Length; i++)
            {
                var ch = format[i];
                string rest = format.Substring(i);
                if (quoted || bracketed)
                {
                    if (quoted && ch == '"') quoted = false;
                    if (bracketed && ch == ']') bracketed = false;
                    result.Append(ch);
                }
                else if (ch == '"') { quoted = true; result.Append(ch); }
                else if (ch == '[') { bracketed = true; result.Append(ch); }
                else if (rest.StartsWith(numbers.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    result.Append('.');
                    i += numbers.NumberDecimalSeparator.Length - 1;
                }
                else if (rest.StartsWith(numbers.NumberGroupSeparator, StringComparison.Ordinal) && numbers.NumberGroupSeparator.Length > 0)
                {
                    result.Append(',');
                    i += numbers.NumberGroupSeparator.Length - 1;
                }
                else result.Append(ch);
            }
            return result.ToString();
        }
    }
}
