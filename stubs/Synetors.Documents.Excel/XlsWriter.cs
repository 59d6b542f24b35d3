// Part of the stand-in for the Synetors Excel workbook: writes the in-memory workbook as an Excel
// 97-2003 (.xls) file through NPOI's HSSF, from the same cells, values, formulas and formats the
// .xlsx writer takes. The 97-2003 format keeps colours in a 56-colour palette, so each colour is
// written as the palette's nearest one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Synetors.Documents.Excel
{
    internal class XlsWriter
    {
        private readonly HSSFWorkbook _book = new HSSFWorkbook();
        private readonly CultureInfo _culture;
        // The format has a limit of about 4000 cell styles, so equal formats share one style.
        private readonly Dictionary<string, ICellStyle> _styles = new Dictionary<string, ICellStyle>();
        private readonly Dictionary<string, IFont> _fonts = new Dictionary<string, IFont>();

        private XlsWriter(CultureInfo culture)
        {
            _culture = culture;
        }

        public static void Save(Workbook workbook, string fileName)
        {
            var writer = new XlsWriter(workbook.Culture);
            // Every sheet is made first, so a formula can refer to a sheet further on.
            foreach (var sheet in workbook.Worksheets)
                writer._book.CreateSheet(sheet.Name);
            int index = 0;
            foreach (var sheet in workbook.Worksheets)
            {
                writer.WriteSheet(writer._book.GetSheetAt(index), sheet);
                if (sheet == workbook.WindowOptions.SelectedWorksheet)
                {
                    writer._book.SetActiveSheet(index);
                    writer._book.SetSelectedTab(index);
                }
                index++;
            }
            using (var file = File.Create(fileName))
                writer._book.Write(file);
        }

        private void WriteSheet(ISheet ws, Worksheet sheet)
        {
            foreach (var row in sheet.Rows)
            {
                var xr = ws.CreateRow(row.Index);
                if (row.Height >= 0)
                    xr.Height = (short)row.Height;
                bool shrink = row.CellFormat.ShrinkToFit == ExcelDefaultableBoolean.True;
                if (shrink)
                    xr.RowStyle = Style(row.CellFormat, true);

                foreach (var cell in row.Cells)
                {
                    var xc = xr.CreateCell(cell.ColumnIndex);
                    if (cell.Formula != null)
                        xc.SetCellFormula(cell.Formula.StartsWith("=") ? cell.Formula.Substring(1) : cell.Formula);
                    else
                    {
                        var value = XlsxWriter.ToCellValue(cell.Value);
                        if (value.IsText) xc.SetCellValue(value.GetText());
                        else if (value.IsBoolean) xc.SetCellValue(value.GetBoolean());
                        else if (!value.IsBlank) xc.SetCellValue(value.GetUnifiedNumber());
                    }
                    if (cell.HasCellFormat || shrink)
                        xc.CellStyle = Style(cell.HasCellFormat ? cell.CellFormat : row.CellFormat, shrink);
                }
            }

            foreach (var region in sheet.ArrayFormulaRegions)
                ws.SetArrayFormula(region.ArrayFormula, new CellRangeAddress(region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn));

            // As in the .xlsx writer, a merge replaces any earlier one that it overlaps.
            foreach (var region in sheet.MergedCellsRegions)
            {
                var range = new CellRangeAddress(region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn);
                for (int i = ws.NumMergedRegions - 1; i >= 0; i--)
                    if (ws.GetMergedRegion(i).Intersects(range))
                        ws.RemoveMergedRegion(i);
                ws.AddMergedRegion(range);
            }

            foreach (var column in sheet.Columns)
            {
                if (column.AutoFit)
                    ws.AutoSizeColumn(column.Index);
                else if (column.Width >= 0)
                    ws.SetColumnWidth(column.Index, Math.Min(column.Width, 255 * 256));
            }

            ws.DisplayRowColHeadings = sheet.DisplayOptions.ShowRowAndColumnHeaders;
            ws.DisplayGridlines = sheet.DisplayOptions.ShowGridlines;
            var frozen = sheet.DisplayOptions.FrozenPaneSettings;
            if (frozen.FrozenRows > 0 || frozen.FrozenColumns > 0)
                ws.CreateFreezePane(frozen.FrozenColumns, frozen.FrozenRows);
        }

        private ICellStyle Style(WorksheetCellFormat format, bool shrink)
        {
            var font = format.Font;
            bool shrinks = shrink || format.ShrinkToFit == ExcelDefaultableBoolean.True;
            string fontKey = string.Join("|", font.Bold, font.Italic, font.Strikeout, font.Height, Argb(font.ColorInfo));
            bool wraps = format.WrapText == ExcelDefaultableBoolean.True;
            string key = string.Join("|", format.FormatString, format.Alignment, shrinks, wraps, fontKey, format.Fill?.Color.ToArgb(),
                format.LeftBorderStyle, Argb(format.LeftBorderColorInfo), format.RightBorderStyle, Argb(format.RightBorderColorInfo),
                format.TopBorderStyle, Argb(format.TopBorderColorInfo), format.BottomBorderStyle, Argb(format.BottomBorderColorInfo));
            if (_styles.TryGetValue(key, out var style))
                return style;

            style = _book.CreateCellStyle();
            if (!string.IsNullOrEmpty(format.FormatString))
                style.DataFormat = _book.CreateDataFormat().GetFormat(XlsxWriter.ToFileNotation(format.FormatString, _culture));
            switch (format.Alignment)
            {
                case HorizontalCellAlignment.Left: style.Alignment = HorizontalAlignment.Left; break;
                case HorizontalCellAlignment.Center: style.Alignment = HorizontalAlignment.Center; break;
                case HorizontalCellAlignment.Right: style.Alignment = HorizontalAlignment.Right; break;
            }
            style.ShrinkToFit = shrinks;
            style.WrapText = wraps;

            if (!_fonts.TryGetValue(fontKey, out var xf))
            {
                _fonts[fontKey] = xf = _book.CreateFont();
                xf.IsBold = font.Bold == ExcelDefaultableBoolean.True;
                xf.IsItalic = font.Italic == ExcelDefaultableBoolean.True;
                xf.IsStrikeout = font.Strikeout == ExcelDefaultableBoolean.True;
                if (font.Height > 0) xf.FontHeight = font.Height;
                if (font.ColorInfo != null) xf.Color = PaletteIndex(font.ColorInfo.Color);
            }
            style.SetFont(xf);

            if (format.Fill != null)
            {
                style.FillForegroundColor = PaletteIndex(format.Fill.Color);
                style.FillPattern = FillPattern.SolidForeground;
            }

            style.BorderLeft = Border(format.LeftBorderStyle);
            style.BorderRight = Border(format.RightBorderStyle);
            style.BorderTop = Border(format.TopBorderStyle);
            style.BorderBottom = Border(format.BottomBorderStyle);
            if (format.LeftBorderColorInfo != null) style.LeftBorderColor = PaletteIndex(format.LeftBorderColorInfo.Color);
            if (format.RightBorderColorInfo != null) style.RightBorderColor = PaletteIndex(format.RightBorderColorInfo.Color);
            if (format.TopBorderColorInfo != null) style.TopBorderColor = PaletteIndex(format.TopBorderColorInfo.Color);
            if (format.BottomBorderColorInfo != null) style.BottomBorderColor = PaletteIndex(format.BottomBorderColorInfo.Color);
            return _styles[key] = style;
        }

        /// <summary>
        /// Every line style other than none, medium and thick is written as a thin line here, where
        /// the suite's workbook keeps dashed, dotted and double borders in an .xls file.
        /// </summary>
        private static BorderStyle Border(CellBorderLineStyle lineStyle)
        {
            switch (lineStyle)
            {
                case CellBorderLineStyle.None: return BorderStyle.None;
                case CellBorderLineStyle.Medium: return BorderStyle.Medium;
                case CellBorderLineStyle.Thick: return BorderStyle.Thick;
                default: return BorderStyle.Thin;
            }
        }

        private short PaletteIndex(Color color) => _book.GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;

        private static int? Argb(WorkbookColorInfo color) => color?.Color.ToArgb();
    }
}
