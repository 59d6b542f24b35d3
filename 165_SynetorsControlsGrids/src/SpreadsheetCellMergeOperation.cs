namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Each member corresponds to one WorksheetMergedCellsRegion call named in its seealso, so
    /// adding a member needs a matching call where the operation is carried out.
    /// </summary>
    internal enum SpreadsheetCellMergeOperation
    {
        /// <summary>
        ///
        /// <seealso cref="Synetors.Documents.Excel.WorksheetMergedCellsRegion.UnmergeCells"/>
        /// </summary>
        Unmerge,

        /// <summary>
        ///
        /// <seealso cref="Synetors.Documents.Excel.WorksheetMergedCellsRegion.MergeCells()"/>
        /// </summary>
        Merge,

        /// <summary>
        ///
        /// <seealso cref="Synetors.Documents.Excel.WorksheetMergedCellsRegion.MergeAcross()"/>
        /// </summary>
        MergeAcross,

        /// <summary>
        ///
        /// <seealso cref="Synetors.Documents.Excel.WorksheetMergedCellsRegion.MergeAndCenter()"/>
        /// </summary>
        MergeAndCenter
    }
}
