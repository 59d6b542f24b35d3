namespace Synetors.Controls.Grids
{
    public enum PivotColumnResizingType
    {
        /// <summary>
        /// Column resizing is disabled.
        /// </summary>
        Disabled,
        /// <summary>
        /// Column width will be changed on MouseUp event
        /// </summary>
        Indicator,
        /// <summary>
        /// Column width changes while dragging.
        /// </summary>
        Immediate,
    }
}
