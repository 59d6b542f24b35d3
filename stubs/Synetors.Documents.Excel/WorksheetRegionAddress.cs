// Part of the stand-in for the Synetors Excel workbook, written from its callers in 049 (the
// spreadsheet's paste-region maps): the address of a rectangular block of cells.
namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Zero-based first and last row and column of a block of cells, both ends included.
    /// </summary>
    public struct WorksheetRegionAddress
    {
        public static readonly WorksheetRegionAddress InvalidReference = new WorksheetRegionAddress(-1, -1, -1, -1);

        public WorksheetRegionAddress(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex)
        {
            FirstRowIndex = firstRowIndex;
            LastRowIndex = lastRowIndex;
            FirstColumnIndex = firstColumnIndex;
            LastColumnIndex = lastColumnIndex;
        }

        public int FirstRowIndex { get; }
        public int LastRowIndex { get; }
        public short FirstColumnIndex { get; }
        public short LastColumnIndex { get; }

        public int Width => LastColumnIndex - FirstColumnIndex + 1;
        public int Height => LastRowIndex - FirstRowIndex + 1;

        public bool Contains(int rowIndex, short columnIndex) =>
            FirstRowIndex <= rowIndex && rowIndex <= LastRowIndex && FirstColumnIndex <= columnIndex && columnIndex <= LastColumnIndex;

        public bool Contains(WorksheetRegionAddress address) =>
            FirstRowIndex <= address.FirstRowIndex && address.LastRowIndex <= LastRowIndex &&
            FirstColumnIndex <= address.FirstColumnIndex && address.LastColumnIndex <= LastColumnIndex;
    }
}
