namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies what PivotCells will be selected.
    /// </summary>
    public enum PivotCellSelectionAction
    {
        /// <summary>
        /// Sets PivotCell.IsSelected = true on every PivotCell in the current row.
        /// </summary>
        SelectRow,
        /// <summary>
        /// Sets PivotCell.IsSelected = true.
        /// </summary>
        SelectCell,        
    }
}
