/*
 * Registers the map-related type descriptions with a TypeDescriptionContext by calling fifteen
 * module Register methods, one after another, on the same context. Each shown module forwards to
 * its metadata class, and that class registers its base types first. So shared base types such as
 * the marker series or the map series host are requested more than once per context. Their
 * metadata classes skip dependent registrations once the context already holds their dictionary,
 * but each still calls context.Register.
 */
#pragma warning disable 1591

using System.Runtime.CompilerServices;
using System.ComponentModel;
using Synetors;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Maps;
    using Synetors.Controls.Maps.Display;
    using Synetors.Shared;
    using Synetors.Quartz;

    /// <summary>
    /// Base type for components that export type descriptions.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class GeographicMapDescriptionModule {
        /// <summary>
        /// Registration for the GeographicMapDescriptionModule. 
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // A new map module needs a call added here. The shown metadata classes register their
            // own bases, so these calls do not rely on each other's order for that.
            GeographicShapeSeriesDescriptionModule.Register(context);
            GeographicPolylineSeriesDescriptionModule.Register(context);
            TileGeneratorMapImageryDescriptionModule.Register(context);
            HeatTileGeneratorDescriptionModule.Register(context);
            GeographicTileSeriesDescriptionModule.Register(context);
            SizeScaleDescriptionModule.Register(context);
            ValueBrushScaleDescriptionModule.Register(context);
            CustomPaletteColorScaleDescriptionModule.Register(context);
            GeographicProportionalSymbolSeriesDescriptionModule.Register(context);
            GeographicSymbolSeriesDescriptionModule.Register(context);
            GeographicScatterAreaSeriesDescriptionModule.Register(context);
            GeographicHighDensityScatterSeriesDescriptionModule.Register(context);
            GeographicContourLineSeriesDescriptionModule.Register(context);
            GeographicMapCoreDescriptionModule.Register(context);
            ShapeDataSourceDescriptionModule.Register(context);
        }
    }
}
