using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Interface for PivotRowHeaders and PivotColumnHeaders.
    /// </summary>
    public interface IPivotScrollInfo
    {
        /// <summary>
        /// Scroll bars used by the row and column headers.
        /// </summary>
        ScrollBar VerticalScrollBar { get; }
        ScrollBar HorizontalScrollBar { get; }
    }
}
