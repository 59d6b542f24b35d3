/*
 * Writes small reports through ReportGridWorkbook, saves the workbook as an xlsx in the temp
 * folder and reopens it with ClosedXML. It checks the sheet name, bold text, number formats, the
 * formula, merging and text wrapping. Cells are written between BeginWriting and FinishedWriting,
 * with LineFeed starting a new row, and UpdateWorkbookPrecision then reworks the formats of the
 * whole workbook.
 */
using System.Globalization;
using System.IO;
using BRASATEC.Desktop.Wpf.ReportGrid.Synetors;
using BRASATEC.Shared.ReportGrid.Abstractions;
using ClosedXML.Excel;
using Xunit;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class ReportGridTests
    {
        [Fact]
        public void P35_ReportIsWrittenToAnXlsxInTheWorkbookCulture()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var german = new CultureInfo("de-DE");
            var report = new ReportGridWorkbook(german);
            // The title "Shares: 1/2" becomes the sheet name "Shares 12": the colon and slash are
            // removed.
            report.BeginWriting(true, "Shares: 1/2");
            report.Write("Share", fontStyle: ReportGridFontStyles.Bold);
            // Precision 1 gives the format #0.0%, and the stored value stays 0.256.
            report.Write(0.256, ReportGridContentType.Percentage, 1);
            // No precision is given here; the one-decimal euro format checked below is present
            // after UpdateWorkbookPrecision runs at precision 1 in de-DE.
            report.Write(1234.5, ReportGridContentType.Currency);
            report.LineFeed();
            // Formula text is given with a leading "=", which FormulaA1 shows without.
            report.Write("=B1*2", ReportGridContentType.Formula);
            // The check below finds cell row 2, column 2 merged.
            report.MergeCells(1, 1, 1, 2);
            report.FinishedWriting();
            ReportGridWorkbook.UpdateWorkbookPrecision(report.Workbook, 1, german);

            try
            {
                report.Workbook.Save(path);
                using (var book = new XLWorkbook(path))
                {
                    var sheet = book.Worksheet(1);
                    Assert.Equal("Shares 12", sheet.Name);
                    Assert.True(sheet.Cell(1, 1).Style.Font.Bold);
                    Assert.Equal(0.256, sheet.Cell(1, 2).GetDouble());
                    Assert.Equal("#0.0%", sheet.Cell(1, 2).Style.NumberFormat.Format);
                    Assert.Equal("[$€]#,##0.0", sheet.Cell(1, 3).Style.NumberFormat.Format);
                    Assert.Equal("B1*2", sheet.Cell(2, 1).FormulaA1);
                    Assert.True(sheet.Cell(2, 2).IsMerged());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void P35_WrapCellWrapsTheTextOfThatCell()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var report = new ReportGridWorkbook(CultureInfo.InvariantCulture);
            report.BeginWriting(true, "Notes");
            // WrapCell applies to this cell only; the next cell is not set to shrink to fit.
            report.Write("A long note on the scenario", cellStyle: ReportGridCellStyles.WrapCell);
            report.Write("Share");
            report.FinishedWriting();

            try
            {
                report.Workbook.Save(path);
                using (var book = new XLWorkbook(path))
                {
                    var sheet = book.Worksheet(1);
                    Assert.True(sheet.Cell(1, 1).Style.Alignment.WrapText);
                    Assert.False(sheet.Cell(1, 2).Style.Alignment.ShrinkToFit);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
