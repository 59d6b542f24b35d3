/*
 * Describes GeographicPolylineSeries, a concrete series. Register registers its shape series base,
 * then builds a dictionary of shape styling entries plus a styleShape event. On a context that
 * lacks the dictionary, it also registers the event's argument type. Finally it registers a
 * factory for GeographicPolylineSeriesDescription and the metadata itself.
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
    /// Provides a registration point for the type description metadata for the platform type Synetors.Controls.Maps.GeographicPolylineSeries
    /// </summary>
    public class GeographicPolylineSeriesDescriptionMetadata {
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
            // Needed because the StyleShapeRef@args entry names this argument type.
            StyleShapeEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            GeographicShapeSeriesBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["ShapeStyleSelectorRef"] = "(w:ShapeStyleSelector,p:ShapeStyleSelector)DataRef::object";
            // Each of these four style entries names two mapped names in its prefix, ahead of the
            // value type. The prefix is kept verbatim.
            metadata["ShapeFill"] = "(w:ShapeStyle.Fill,p:ShapeFill)String";
            metadata["ShapeStroke"] = "(w:ShapeStyle.Stroke,p:ShapeStroke)String";
            metadata["ShapeStrokeThickness"] = "(w:ShapeStyle.StrokeThickness,p:ShapeStrokeThickness)Number:double";
            metadata["ShapeOpacity"] = "(w:ShapeStyle.Opacity,p:ShapeOpacity)Number:double";
            metadata["StyleShapeRef"] = "EventRef:EventHandler:styleShape";
            metadata["StyleShapeRef@args"] = "StyleShapeEventArgs";
        }
        public static void Register(TypeDescriptionContext context) {
            GeographicShapeSeriesBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The constructor is registered before the metadata. The base metadata classes shown
            // register none, since their description classes are abstract.
            context.RegisterDescriptionConstructor("GeographicPolylineSeries", () => new GeographicPolylineSeriesDescription());
            context.Register("GeographicPolylineSeries", _metadata);
        }
    }
}
