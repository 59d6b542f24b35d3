namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies PivotCell's vertical alignment.
    /// </summary>
    public enum PivotCellAlignment
    {
        /// <summary>
        /// The cell is vertically aligned to the top of the available slot.
        /// </summary>
        Top,
        /// <summary>
        /// The cell is vertically aligned to the bottom of the available slot.
        /// </summary>
        Bottom,
        /// <summary>
        /// Not set. The cell takes parent's VerticalAlignment if set, otherwise it takes the default
        /// value (Stretch).
        /// </summary>
        NotSet
    }
}
