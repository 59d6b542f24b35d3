namespace Synetors.Controls.Maps
{
    #region Using directives

    using System;

    #endregion

    /// <summary>
    /// Represents an event that is fired during the map element import.
    /// </summary>
    public class MapLayerImportEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapLayerImportEventArgs"/> class.
        /// </summary>
        /// <param name="action">The <see cref="MapLayerImportAction"/>.</param>
        /// <param name="exception">The <see cref="Exception"/>.</param>
        public MapLayerImportEventArgs(MapLayerImportAction action, Exception exception)
        {
            // Used when an import action fails; the exception explains why.
            this.Action = action;
            this.Exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapLayerImportEventArgs"/> class.
        /// </summary>
        /// <param name="action">The <see cref="MapLayerImportAction"/>.</param>
        public MapLayerImportEventArgs(MapLayerImportAction action)
        {
            this.Action = action;
            // Progress stays 0 with this constructor.
            this.Exception = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapLayerImportEventArgs"/> class.
        /// </summary>
        /// <param name="action">The <see cref="MapLayerImportAction"/>.</param>
        /// <param name="progress">The <see cref="MapLayerImportAction"/> progress.</param>
        public MapLayerImportEventArgs(MapLayerImportAction action, double progress)
        {
            this.Action = action;
            // Exception stays null with this constructor.
            this.Progress = progress;
        }

        /// <summary>
        /// The action of the event.
        /// </summary>
        public MapLayerImportAction Action { get; private set; }

        /// <summary>
        /// The exception that caused a fail in the element import.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// The progress of the import for the element.
        /// </summary>
        public double Progress { get; private set; }
    }
}
