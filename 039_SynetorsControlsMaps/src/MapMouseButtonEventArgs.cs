namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows;

    /// <summary>
    /// Represents a mouse button event.
    /// </summary>
    /// <seealso cref="XamMap.MouseLeftButtonDown"/>
    /// <seealso cref="XamMap.MouseLeftButtonUp"/>
    public class MapMouseButtonEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the <see cref="MapMouseButtonEventArgs"/>.
        /// </summary>
        /// <param name="position">The mouse position.</param>
        public MapMouseButtonEventArgs(Point position)
            : this(position, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MapMouseButtonEventArgs"/> class.
        /// </summary>
        /// <param name="position">The mouse position.</param>
        /// <param name="element">The element under the mouse.</param>
        public MapMouseButtonEventArgs(Point position, MapElement element)
        {
            // Element is null when no element is under the mouse.
            this.Position = position;
            this.Element = element;
        }

        /// <summary>
        /// The element under the mouse.
        /// </summary>
        public MapElement Element { get; private set; }

        /// <summary>
        /// The mouse position.
        /// </summary>
        public Point Position { get; private set; }
    }
}
