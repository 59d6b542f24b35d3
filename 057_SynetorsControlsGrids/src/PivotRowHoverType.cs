namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies the mouse-over effect on PivotRows.
    /// </summary>
    public enum PivotRowHoverType
    {
        /// <summary>
        /// Hovering over the individual PivotCell.
        /// By default a triggers changes the background color of the hovered cell.
        /// </summary>
        Cell,
        /// <summary>
        /// Hovering over the whole PivotRow row
        /// By default a triggers added in theme changes the background color of the whole row on MouseOver
        /// of a PivotCell
        /// </summary>
        Row,
        /// <summary>
        /// No Hover effect on the rendered PivotCell's.
        /// </summary>
        None,
    }
}
