/*
 * Builds and registers metadata for GeographicSymbolSeries on top of the GeographicMarkerSeries
 * table. It adds latitude and longitude member paths, scatter-style flags, item search settings
 * and two style event references. Register runs the base registration first. EnsureMetadata then
 * fills the static table once and, for each context lacking it, registers metadata for the two
 * event-args types. The constructor lambda and the table are registered last under the type name.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicSymbolSeriesDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // If the context already reports this table, the event-args registrations below are
            // skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            
            AssigningScatterStyleEventArgsDescriptionMetadata.Register(context);
            AssigningScatterMarkerStyleEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicMarkerSeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["LatitudeMemberPath"] = "String";
            metadata["LongitudeMemberPath"] = "String";
            // Because these lines run after the base filler, they replace any
            // MarkerCollisionAvoidance or ItemSearchMode entries the base may have written.
            metadata["MarkerCollisionAvoidance"] = "ExportedType:string:CollisionAvoidanceType";
            metadata["MarkerCollisionAvoidance@names"] = "None;Omit;Fade;OmitAndShift;FadeAndShift";
            metadata["IsCustomScatterStyleAllowed"] = "Boolean";
            metadata["IsCustomScatterMarkerStyleAllowed"] = "Boolean";
            metadata["ItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
            // This value list differs from the shape-series one, and the type string names
            // ScatterItemSearchMode rather than ShapeItemSearchMode.
            metadata["ItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";
            metadata["ItemSearchThreshold"] = "Number:int";
            metadata["AssigningScatterStyleRef"] = "EventRef:AssigningScatterStyleEventHandler:assigningScatterStyle";
            metadata["AssigningScatterStyleRef@args"] = "AssigningScatterStyleEventArgs";
            metadata["AssigningScatterMarkerStyleRef"] = "EventRef:AssigningScatterMarkerStyleEventHandler:assigningScatterMarkerStyle";
            metadata["AssigningScatterMarkerStyleRef@args"] = "AssigningScatterMarkerStyleEventArgs";

        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicMarkerSeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("GeographicSymbolSeries", () => { return new GeographicSymbolSeriesDescription(); });

            context.Register("GeographicSymbolSeries", _metadata);
        }
    }
}
