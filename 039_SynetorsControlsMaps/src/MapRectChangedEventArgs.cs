namespace Synetors.Controls.Maps
{
    #region Using directives

    using System;
    using System.Windows;

    #endregion

    /// <summary>
    /// Represents a map rect changed event.
    /// </summary>
    public class MapRectChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapRectChangedEventArgs"/> class.
        /// </summary>
        /// <param name="rect">The new rect.</param>
        public MapRectChangedEventArgs(Rect rect)
        {
            // In world coordinates, the same space used by Contains.
            this.Rect = rect;
        }

        /// <summary>
        /// Returns the new rect.
        /// </summary>
        public Rect Rect { get; private set; }
    }
}
