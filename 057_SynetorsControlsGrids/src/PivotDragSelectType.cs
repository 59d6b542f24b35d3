namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies the Row/Column/Cell mouse drag selection type.
    /// </summary>
    public enum PivotDragSelectType
    {
        /// <summary>
        /// No mouse drag selection. Default value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Drag to select cells.
        /// </summary>
        Cell = 1,
        /// <summary>
        /// Drag to select rows.
        /// </summary>
        Row = 2,
        /// <summary>
        /// Drag to select columns.
        /// </summary>
        Column = 3,
    }
}
