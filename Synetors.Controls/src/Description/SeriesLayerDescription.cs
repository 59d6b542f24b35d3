using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for serieslayer description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class SeriesLayerDescription: Description
    {
        #region Members

        /// <summary>
        /// Held as a double even though stacking order is usually an integer.
        /// </summary>
        double _zIndex;
        /// <summary>
        /// Gets or sets the ZIndex of the SeriesLayerDescription being  described.
        /// </summary>
        [ClientName("zIndex" )]
        public double ZIndex
        {
            get { return this._zIndex; }
            set { _zIndex = value; this.MarkDirty("ZIndex"); }
        }

        /// <summary>
        /// Held here as an array, but the metadata declares it as a collection of overlays.
        /// </summary>
        SeriesLayerPropertyOverlayDescription[] _propertyOverlays;
        /// <summary>
        /// Gets or sets the PropertyOverlays of the SeriesLayerDescription being  described.
        /// </summary>
        [ClientName("propertyOverlays" )]
        public SeriesLayerPropertyOverlayDescription[] PropertyOverlays
        {
            get { return this._propertyOverlays; }
            set { _propertyOverlays = value; this.MarkDirty("PropertyOverlays"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SeriesLayer"; } }
        #endregion
    }
}
