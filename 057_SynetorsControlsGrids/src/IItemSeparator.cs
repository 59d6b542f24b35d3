using System.ComponentModel;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A drop position marker shown between items while dragging.
    /// </summary>
    public interface IItemSeparator : INotifyPropertyChanged
    {
        /// <summary>
        /// Shows the ItemSeparator.
        /// </summary>
        /// <param name="parentControl">The position owner.</param>
        /// <param name="mousePosition">The mouse position.</param>
        void Show(FrameworkElement parentControl, Point mousePosition);
        
        /// <summary>
        /// Hides the item separator.
        /// </summary>
        void Hide();

        DataTemplate SeparatorTemplate { get; set; }

        /// <summary>
        /// The index at which a dropped item will be inserted.
        /// </summary>
        int DropIndex { get; }
    }
}
