using System;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Event Args for the <see cref="SeriesLayerPropertyOverlay.ValueResolving"/> event.
    /// </summary>
    [WFWidget]
    [XamWidget]
    [TSWidget]
    [UwpWidget]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SeriesLayerPropertyOverlayValueResolvingEventArgs : EventArgs
    {
        private object _value;

        /// <summary>
        /// Creates a <see cref="SeriesLayerPropertyOverlayValueResolvingEventArgs"/> instance.
        /// </summary>
        public SeriesLayerPropertyOverlayValueResolvingEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets the value to use for the series layer property in question.
        /// </summary>
        public object Value
        {
            get
            {
                return this._value;
            }
            // Any assignment, even of the same value, marks ValueChanged. The overlay reads the
            // flag to decide whether to adopt the value.
            set
            {
                this.ValueChanged = true;
                this._value = value;
            }
        }

        /// <summary>
        /// Internal, so only the overlay can read or clear it.
        /// </summary>
        internal bool ValueChanged { get; set; }
    }
}
