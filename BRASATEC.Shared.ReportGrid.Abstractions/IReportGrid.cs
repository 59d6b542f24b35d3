/*
 * Declares a report grid written cell by cell at a current row and column, plus the enums that
 * describe a cell's content, alignment, borders and font.
 */
using System;
using System.Drawing;

namespace BRASATEC.Shared.ReportGrid.Abstractions
{
    /// <summary>
    /// A report written cell by cell into tabs, at a current row and column (the newer grid the
    /// workbook report (016) implements).
    /// </summary>
    public interface IReportGrid
    {
        int Row { get; }

        int Column { get; }

        void Clear();

        void BeginWriting(bool addTab, string title = "");

        void AddTab(string title = "");

        void SetCurrentTab(string tabName);

        void SetPosition(int r, int c);

        /// <summary>
        /// Writes one cell at the current position; by default the cell is left-aligned with no
        /// flags set, and precision, font size and colours are null.
        /// </summary>
        void Write(object data,
                   ReportGridContentType contentType = ReportGridContentType.None,
                   int? numericPrecision = null,
                   ReportGridAlignment horizontalAlignment = ReportGridAlignment.Left,
                   ReportGridCellStyles cellStyle = ReportGridCellStyles.None,
                   int? fontSize = null,
                   ReportGridFontStyles fontStyle = ReportGridFontStyles.None,
                   Color? fontColor = null,
                   Color? cellColor = null);

        void WriteArrayFormula(string formula, int arrayLength);

        void MergeCells(int startRow, int startColumn, int rowCount, int columnCount);

        void SetFrozenRowColumnCounts(int rowCount = 0, int columnCount = 0);

        void NextColumn(int columnCount = 1);

        void LineFeed(int iNumRows = 1);

        void FinishedWriting();
    }

    /// <summary>
    /// A flags enum whose values are distinct bits, so they combine: Formula | Currency is 5.
    /// </summary>
    [Flags]
    public enum ReportGridContentType
    {
        None = 0,
        Formula = 1,
        Percentage = 2,
        Currency = 4
    }

    /// <summary>
    /// Not a flags enum, so a cell takes exactly one of these values.
    /// </summary>
    public enum ReportGridAlignment
    {
        Left,
        Right,
        Center
    }

    /// <summary>
    /// Borders combine as bits: LeftBorder | TopBorder is 20, and adding Autofit makes 21.
    /// </summary>
    [Flags]
    public enum ReportGridCellStyles
    {
        None = 0,
        Autofit = 1,
        WrapCell = 2,
        LeftBorder = 4,
        RightBorder = 8,
        TopBorder = 16,
        BottomBorder = 32
    }

    /// <summary>
    /// Font styles combine the same way: Bold | Italic is 3.
    /// </summary>
    [Flags]
    public enum ReportGridFontStyles
    {
        None = 0,
        Bold = 1,
        Italic = 2,
        Strikeout = 4
    }
}
