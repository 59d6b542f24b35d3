#pragma warning disable 1591

using System.Runtime.CompilerServices;
using System.ComponentModel;
using Synetors;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Quartz;
    using Synetors.Shared;

    /// <summary>
    /// Base type for components that export type descriptions.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class GeographicPolylineSeriesDescriptionModule {
        /// <summary>
        /// Registration for the GeographicPolylineSeriesDescriptionModule. 
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The only step is the metadata registration, which takes care of the parent types.
            GeographicPolylineSeriesDescriptionMetadata.Register(context);
        }
    }
}
