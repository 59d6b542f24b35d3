#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Shared;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Quartz;
    using Synetors.Shared;

    /// <summary>
    /// Generated html value converter type for the GeographicMapSeriesHost class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class GeographicMapSeriesHostDescription : SeriesDescription {
        /// <summary>
        /// Defaults to 0 until set; a property counts as set only after MarkDirty has been called
        /// for it.
        /// </summary>
        private double _visibleFromScale;

        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicMapSeriesHost"; } }


        /// <summary>
        /// Returns the property value for VisibleFromScale 
        /// </summary>
        [ClientName("visibleFromScale")]
        public double VisibleFromScale {
            get { return _visibleFromScale; }
            // Passes the property name to MarkDirty; the name has to match the key
            // "VisibleFromScale" in the metadata dictionary.
            set { _visibleFromScale = value; MarkDirty("VisibleFromScale"); }
        }
    }
}
