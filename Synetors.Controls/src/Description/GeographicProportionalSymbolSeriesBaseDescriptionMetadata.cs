/*
 * Describes GeographicProportionalSymbolSeriesBase, which inherits the marker series base entries
 * unchanged and adds none. Register first registers GeographicMarkerSeriesBase and its ancestors,
 * then caches and registers a dictionary of its own.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicProportionalSymbolSeriesBase
    /// </summary>
    public class GeographicProportionalSymbolSeriesBaseDescriptionMetadata {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Adds no keys, so the resulting dictionary has the same content as the
            // GeographicMarkerSeriesBase one.
            GeographicMarkerSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context) {
            GeographicMarkerSeriesBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // No description constructor here, because
            // GeographicProportionalSymbolSeriesBaseDescription is abstract.
            context.Register("GeographicProportionalSymbolSeriesBase", _metadata);
        }
    }
}
