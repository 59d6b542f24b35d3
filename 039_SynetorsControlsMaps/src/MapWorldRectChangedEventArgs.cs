namespace Synetors.Controls.Maps
{
    #region Using directives

    using System;
    using System.Windows;

    #endregion

    /// <summary>
    /// Represents a map world rect changed event. 
    /// </summary>
    public class MapWorldRectChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapWorldRectChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldWorldRect">The old world rect.</param>
        /// <param name="newWorldRect">The new world rect.</param>
        public MapWorldRectChangedEventArgs(Rect oldWorldRect, Rect newWorldRect)
        {
            // Both rects are kept so handlers can compare before and after.
            this.OldWorldRect = oldWorldRect;
            this.NewWorldRect = newWorldRect;
        }

        /// <summary>
        /// Returns the old world rect.
        /// </summary>
        public Rect OldWorldRect { get; private set; }

        /// <summary>
        /// Returns the new world rect.
        /// </summary>
        public Rect NewWorldRect { get; private set; }
    }
}
