/*
 * Describes GeographicProportionalSymbolSeries, a concrete marker series. Its entries cover
 * latitude, longitude, radius, label and fill member paths, two scales, styling flags, item search
 * settings and two events. Register registers GeographicMarkerSeries and its ancestors first.
 * EnsureMetadata then builds the dictionary once and, on a context that does not yet hold it,
 * registers the scale and event-argument types the entries refer to. Last, a factory for
 * GeographicProportionalSymbolSeriesDescription and the dictionary are registered.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Quartz;

namespace Synetors.Controls.Description {
    using Synetors.Controls.Main;
    using Synetors.Controls.Maps;
    using Synetors.Shared;

    /// <summary>
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicProportionalSymbolSeries
    /// </summary>
    public class GeographicProportionalSymbolSeriesDescriptionMetadata {
        /// <summary>
        /// Shared across all contexts once filled.
        /// </summary>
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
            // SizeScale and BrushScale are registered because RadiusScale and FillScale are typed
            // ExportedType:SizeScale and ExportedType:BrushScale below. The two event-argument
            // types match the @args entries.
            SizeScaleDescriptionMetadata.Register(context);
            BrushScaleDescriptionMetadata.Register(context);
            AssigningScatterStyleEventArgsDescriptionMetadata.Register(context);
            AssigningScatterMarkerStyleEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Builds on GeographicMarkerSeries directly rather than the proportional-symbol base,
            // matching the description class, which derives from
            // GeographicMarkerSeriesDescription.
            GeographicMarkerSeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["LatitudeMemberPath"] = "String";
            metadata["LongitudeMemberPath"] = "String";
            metadata["RadiusMemberPath"] = "String";
            metadata["RadiusScale"] = "ExportedType:SizeScale";
            metadata["LabelMemberPath"] = "String";
            metadata["FillMemberPath"] = "String";
            metadata["FillScale"] = "ExportedType:BrushScale";
            metadata["FillScaleUseGlobalValues"] = "Boolean";
            metadata["MarkerOutlineUsesFillScale"] = "Boolean";
            metadata["MarkerOutlineBrightness"] = "Number:double";
            metadata["MarkerBrushBrightness"] = "Number:double";
            metadata["RadiusScaleUseGlobalValues"] = "Boolean";
            metadata["IsCustomScatterStyleAllowed"] = "Boolean";
            metadata["IsCustomScatterMarkerStyleAllowed"] = "Boolean";
            metadata["ItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
            // ItemSearchMode is exported as the ScatterItemSearchMode enum, and its seven allowed
            // names are listed here, separated by semicolons.
            metadata["ItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";
            metadata["ItemSearchThreshold"] = "Number:int";
            // Each event key has a matching @args key naming its argument type. The description
            // class exposes these events as string Ref properties.
            metadata["AssigningScatterStyleRef"] = "EventRef:AssigningScatterStyleEventHandler:assigningScatterStyle";
            metadata["AssigningScatterStyleRef@args"] = "AssigningScatterStyleEventArgs";
            metadata["AssigningScatterMarkerStyleRef"] = "EventRef:AssigningScatterMarkerStyleEventHandler:assigningScatterMarkerStyle";
            metadata["AssigningScatterMarkerStyleRef@args"] = "AssigningScatterMarkerStyleEventArgs";
        }
        public static void Register(TypeDescriptionContext context) {
            // This path registers GeographicMarkerSeries and its ancestors, not
            // GeographicProportionalSymbolSeriesBase.
            GeographicMarkerSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The factory lets the context create an empty description for this type name.
            context.RegisterDescriptionConstructor("GeographicProportionalSymbolSeries", () => new GeographicProportionalSymbolSeriesDescription());
            context.Register("GeographicProportionalSymbolSeries", _metadata);
        }
    }
}
