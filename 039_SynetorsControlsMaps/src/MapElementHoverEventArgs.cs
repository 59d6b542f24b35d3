using System;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a map element hover event.
    /// </summary>
    public class MapElementHoverEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapElementHoverEventArgs"/> class.
        /// </summary>
        /// <param name="element">The element that was hovered on.</param>
        public MapElementHoverEventArgs(MapElement element)
        {
            // The element is stored as given and may be null.
            this.Element = element;
        }

        /// <summary>
        /// The element that was hovered on.
        /// </summary>
        public MapElement Element { get; private set; }
    }
}
