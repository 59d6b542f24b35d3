namespace BRASATEC.Analysis
{
    /// <summary>
    /// A report written cell by cell: Write fills the next cell of the current row, LineFeed
    /// starts a new row, AddTab a new sheet. The styles are hints a grid may ignore.
    /// </summary>
    public interface IReportGrid
    {
        /// <summary>
        /// Decimal places for numbers written to the grid.
        /// </summary>
        int Precision { get; set; }

        void Clear();

        void BeginWriting(bool bAddTab, string strTitle = "");

        void AddTab(string strTitle = "");

        void Write(object obj, ReportGridAlignment alignment = ReportGridAlignment.Automatic, ReportGridFontStyle fstyle = ReportGridFontStyle.Automatic, ReportGridCellStyles cstyle = ReportGridCellStyles.Automatic);

        /// <summary>
        /// Writes an empty cell.
        /// </summary>
        void Write();

        void LineFeed(int iNumRows = 1);

        void FinishedWriting();
    }
}
