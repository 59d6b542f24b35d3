/*
 * Describes GeographicMarkerSeriesBase, which adds no entries of its own. Its dictionary holds the
 * same entries as the marker series dictionary but lives in its own static field. Register
 * registers the marker series chain first.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicMarkerSeriesBase
    /// </summary>
    public class GeographicMarkerSeriesBaseDescriptionMetadata {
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
            // Fills a separate dictionary instance with the same entries, so this type and its
            // base hold distinct dictionaries with equal content.
            GeographicMarkerSeriesDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context) {
            GeographicMarkerSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // No description constructor is registered, matching the abstract
            // GeographicMarkerSeriesBaseDescription.
            context.Register("GeographicMarkerSeriesBase", _metadata);
        }
    }
}
