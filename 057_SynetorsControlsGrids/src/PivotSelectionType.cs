using System;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies the selection type for the XamPivotGrid.
    /// </summary>
    public enum PivotSelectionType
    {
        /// <summary>
        /// No selection is available. IsSelected cannot be changed.
        /// </summary>
        None,
        /// <summary>
        /// Only a single Member can be selected at a time.
        /// </summary>
        Single,
        /// <summary>
        /// Multiple Members can be selected.
        /// </summary>
        Multiple,
    }
}
