/*
 * Describes GeographicMarkerSeries by combining the series and map-series-host entries with marker
 * styling entries. Register walks the chain upward first: series, then host, then this type. That
 * way each base is registered before its subtype, and then this type's dictionary is cached and
 * registered.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicMarkerSeries
    /// </summary>
    public class GeographicMarkerSeriesDescriptionMetadata {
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
            // Brings in both ancestors' entries, because the host's FillMetadata itself starts by
            // calling the series FillMetadata.
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
            metadata["MarkerType"] = "ExportedType:string:MarkerType";
            // Enum properties are carried as strings, matching the string MarkerType property on
            // the description class. The @names entry lists the allowed names separated by
            // semicolons.
            metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["MarkerThickness"] = "Number:double";
            metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
            metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
            metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
            metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
            // Template references carry a parenthesised prefix ahead of the value type. The whole
            // string is stored as is and passed unchanged to context.Register.
            metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
            metadata["MarkerBrush"] = "Brush";
            metadata["MarkerOutline"] = "Brush";
            // MaximumMarkers is the only int-typed entry here; the others are doubles, brushes,
            // enums or references.
            metadata["MaximumMarkers"] = "Number:int";
            metadata["ActualMarkerTemplateRef"] = "(w:ActualMarkerTemplate,p:ActualMarkerTemplate)DataRef::object";
            metadata["ActualMarkerBrush"] = "Brush";
            metadata["ActualMarkerOutline"] = "Brush";
        }
        public static void Register(TypeDescriptionContext context) {
            // Registering the host also registers the series type, because the host's Register
            // calls the series Register first.
            GeographicMapSeriesHostDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GeographicMarkerSeries", _metadata);
        }
    }
}
