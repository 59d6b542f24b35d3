/*
 * Describes GeographicMapSeriesHost by extending the series metadata with one VisibleFromScale
 * entry. Register registers the series base type first, then builds this type's dictionary once,
 * caches it, and registers it with the context.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicMapSeriesHost
    /// </summary>
    public class GeographicMapSeriesHostDescriptionMetadata {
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
            // Base entries go in first, so any key set below replaces an inherited key of the same
            // name through the dictionary indexer.
            SeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["VisibleFromScale"] = "Number:double";
        }
        public static void Register(TypeDescriptionContext context) {
            // The base type is registered before this one on every call, ahead of the HasMetadata
            // check.
            SeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GeographicMapSeriesHost", _metadata);
        }
    }
}
