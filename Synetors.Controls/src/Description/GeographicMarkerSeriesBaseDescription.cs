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
    /// Generated html value converter type for the GeographicMarkerSeriesBase class
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class GeographicMarkerSeriesBaseDescription : GeographicMarkerSeriesDescription {
        /// <summary>
        /// Type specifier for JavaScript projections
        /// </summary>
        public override string Type { get { return "GeographicMarkerSeriesBase"; } }
    }
}
