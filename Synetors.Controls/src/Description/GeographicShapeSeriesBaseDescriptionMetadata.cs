/*
 * Builds and registers the metadata table for the abstract GeographicShapeSeriesBase type, mapping
 * each description property to a type string. Register runs the GeographicMapSeriesHost
 * registration first. EnsureMetadata then fills the static table once and, for a context not yet
 * holding it, registers the brush scale, shape data source and two event-args types the properties
 * refer to. The table is registered by name, with no constructor.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicShapeSeriesBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When the context already reports this table, the four dependency registrations are
            // skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            
            BrushScaleDescriptionMetadata.Register(context);
            ShapeDataSourceDescriptionMetadata.Register(context);
            AssigningShapeStyleEventArgsDescriptionMetadata.Register(context);
            AssigningShapeMarkerStyleEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
            metadata["ShapeMemberPath"] = "String";
            metadata["IsCustomShapeStyleAllowed"] = "Boolean";
            metadata["IsCustomShapeMarkerStyleAllowed"] = "Boolean";
            metadata["ItemSearchMode"] = "ExportedType:string:ShapeItemSearchMode";
            // The @names entry lists the allowed values as one semicolon-separated string, kept
            // beside the type string for the same property.
            metadata["ItemSearchMode@names"] = "Auto;ClosestBoundingBox;ClosestShape;ClosestPointOnClosestShape;None";
            metadata["ItemSearchThreshold"] = "Number:int";
            metadata["FillMemberPath"] = "String";
            metadata["FillScale"] = "ExportedType:BrushScale";
            // Keys with an @ suffix carry extra data about the property named before it; here a
            // semicolon-separated list of platform names.
            metadata["FillScale@mustSetInCode"] = "WebComponents;Blazor;React;Angular";
            metadata["FillScaleUseGlobalValues"] = "Boolean";
            metadata["ItemSearchPointsThreshold"] = "Number:int";
            metadata["ShapefileDataSource"] = "ExportedType:ShapefileConverter";
            metadata["ShapeFilterResolution"] = "Number:double";
            // Event properties pair an EventRef string with an @args key naming the event-args
            // type whose metadata EnsureMetadata registers.
            metadata["AssigningShapeStyleRef"] = "EventRef:AssigningShapeStyleEventHandler:assigningShapeStyle";
            metadata["AssigningShapeStyleRef@args"] = "AssigningShapeStyleEventArgs";
            metadata["AssigningShapeMarkerStyleRef"] = "EventRef:AssigningShapeMarkerStyleEventHandler:assigningShapeMarkerStyle";
            metadata["AssigningShapeMarkerStyleRef@args"] = "AssigningShapeMarkerStyleEventArgs";

        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicMapSeriesHostDescriptionMetadata.Register(context);

            EnsureMetadata(context);


            context.Register("GeographicShapeSeriesBase", _metadata);
        }
    }
}
