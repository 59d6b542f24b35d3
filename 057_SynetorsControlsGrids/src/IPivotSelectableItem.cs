namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Selectable items inside the XamPivotGrid must implement this interface.
    /// </summary>
    public interface IPivotSelectableItem
    {
        /// <summary>
        /// Gets or sets a single selected member.
        /// </summary>
        bool IsSelected { get; set; }
        /// <summary>
        /// Call this method to update the IsSelected value of the current IPivotSelectableItem.
        /// This method must check for the PivotSelectionType of the owner and change the 
        /// IsSelected value if needed.
        /// </summary>
        void SetSelected(bool isSelected);
    }
}
