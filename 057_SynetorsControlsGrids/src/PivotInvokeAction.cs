namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Lists the different actions that inoke the selection cascade.
    /// </summary>
    public enum PivotInvokeAction
    {
        /// <summary>
        /// Keyboard action.
        /// </summary>
        Keyboard,
        /// <summary>
        /// Mouse moves over the selectable item.
        /// </summary>
        MouseMove,
        /// <summary>
        /// Selectable item is clicked.
        /// </summary>
        Click,
        /// <summary>
        /// Selection cascade is invoked by code.
        /// </summary>
        Code,
    }
}
