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
    public class GeographicProportionalSymbolSeriesDescriptionModule {
        /// <summary>
        /// Registration for the GeographicProportionalSymbolSeriesDescriptionModule. 
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // Registers only the metadata; that also brings in all the types it depends on.
            GeographicProportionalSymbolSeriesDescriptionMetadata.Register(context);
        }
    }
}
