namespace Synetors.Controls.Maps
{
    #region Using directives

    using System;

    #endregion

    /// <summary>
    /// Represents a map value scale change event.
    /// </summary>
    public class MapValueScaleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapValueScaleChangedEventArgs"/> class.
        /// </summary>
        public MapValueScaleChangedEventArgs()
        {
        }
    }
}
