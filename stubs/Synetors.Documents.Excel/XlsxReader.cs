// Part of the stand-in for the Synetors Excel workbook: reads an .xlsx file into the in-memory
// workbook through ClosedXML, as 169 loads a worksheet for flat data.
using System.IO;
using ClosedXML.Excel;

namespace Synetors.Documents.Excel
{
    internal static class XlsxReader
    {
        public static Workbook Load(Stream stream)
        {
            var workbook = new Workbook();
            using (var book = new XLWorkbook(stream))
            {
                workbook.Use1904DateSystem = book.Use1904DateSystem;
                foreach (var ws in book.Worksheets)
                {
                    var sheet = workbook.Worksheets.Add(ws.Name);
                    var used = ws.RangeUsed();
                    if (used == null)
                        continue;
                    int lastRow = used.RangeAddress.LastAddress.RowNumber;
                    int lastColumn = used.RangeAddress.LastAddress.ColumnNumber;
                    // Every row and cell up to the last used one is made, so rows and cells can be
                    // walked by index up to their Count.
                    for (int r = 1; r <= lastRow; r++)
                        for (int c = 1; c <= lastColumn; c++)
                            ReadCell(ws.Cell(r, c), sheet.Rows[r - 1].Cells[c - 1]);
                }
            }
            return workbook;
        }

        /// <summary>
        /// Numbers, dates and times are read as doubles (dates as serial numbers), text as strings,
        /// booleans as bools, an error as its text and an empty cell as null.
        /// </summary>
        private static void ReadCell(IXLCell source, WorksheetCell cell)
        {
            XLCellValue value = source.Value;
            switch (value.Type)
            {
                case XLDataType.Blank:
                    cell.Value = null;
                    break;
                case XLDataType.Boolean:
                    cell.Value = value.GetBoolean();
                    break;
                case XLDataType.Text:
                    cell.Value = value.GetText();
                    break;
                case XLDataType.Error:
                    cell.Value = value.ToString();
                    break;
                default:
                    cell.Value = value.GetUnifiedNumber();
                    break;
            }

            var format = source.Style.NumberFormat;
            cell.CellFormat.FormatString = !string.IsNullOrEmpty(format.Format) ? format.Format : BuiltInFormat(format.NumberFormatId);
        }

        /// <summary>
        /// The codes of the built-in number formats a date column is recognised by; any other
        /// built-in format reads as General.
        /// </summary>
        private static string BuiltInFormat(int numberFormatId)
        {
            switch (numberFormatId)
            {
                case 14:
                    return "m/d/yy";
                case 22:
                    return "m/d/yy h:mm";
                default:
                    return "General";
            }
        }
    }
}
