using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents an object that can be resized.
    /// </summary>
    public interface IResizable
    {
        /// <returns>Returns false if resizer is not overed.</returns>
        bool DeterminateCursor(Point mousePosition);

        /// <summary>
        /// Determines if resizing operation should start.
        /// </summary>
        bool ResizingStarting();

        /// <summary>
        /// Called once resizing has started.
        /// </summary>
        void ResizeStarted();

        /// <summary>
        /// Called when ResizeThumb receives LostMouseCapture event..
        /// </summary>
        void ResizeStoped(double resizeValue, bool userCanceled);

        /// <summary>
        /// Called on size deltaChanged on ResizeThumb.
        /// </summary>
        void Resizing(double resizeValue);

        /// <summary>
        /// Receives the resize value when the thumb is double-clicked.
        /// </summary>
        void DoubleClick(double resizeValue);

        /// <summary>
        /// The size at the start of a resize, to which a canceled resize can return.
        /// </summary>
        double ResizingStartValue { get; }
    }
}
