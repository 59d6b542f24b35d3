using System;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a map element's click or double click event.
    /// </summary>
    public class MapElementClickEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapElementClickEventArgs"/> class.
        /// </summary>
        /// <param name="element">The element that was clicked or double clicked on.</param>
        public MapElementClickEventArgs(MapElement element)
        {
            // The element is stored as given and may be null.
            this.Element = element;
        }

        /// <summary>
        /// The element that was clicked or double clicked on.
        /// </summary>
        public MapElement Element { get; private set; }
    }
}
