/*
 * Builds and registers metadata for the concrete GeographicShapeSeries type, layering its shape,
 * marker and style-shape entries over the GeographicShapeSeriesBase table. Register calls the base
 * Register first, so base dependencies are in place. EnsureMetadata then fills the shared static
 * table once and registers StyleShapeEventArgs metadata for contexts that don't yet report the
 * table. A constructor lambda lets the context create a GeographicShapeSeriesDescription by name,
 * and then the table itself is registered.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicShapeSeriesDescriptionMetadata
    {
        /// <summary>
        /// Null until the first EnsureMetadata call; afterwards the same dictionary instance is
        /// passed to every context.
        /// </summary>
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            
            StyleShapeEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base filler copies all GeographicShapeSeriesBase entries into the same
            // dictionary first; the assignments below overwrite any matching key.
            GeographicShapeSeriesBaseDescriptionMetadata.FillMetadata(metadata);
            // Some values start with a parenthesized prefix ahead of the type part; they are
            // stored verbatim like the rest.
            metadata["ShapeStyleSelectorRef"] = "(w:ShapeStyleSelector,p:ShapeStyleSelector)DataRef::object";
            metadata["ShapeFill"] = "(w:ShapeStyle.Fill,p:ShapeFill)String";
            metadata["ShapeStroke"] = "(w:ShapeStyle.Stroke,p:ShapeStroke)String";
            metadata["ShapeStrokeThickness"] = "(w:ShapeStyle.StrokeThickness,p:ShapeStrokeThickness)Number:double";
            metadata["ShapeOpacity"] = "(w:ShapeStyle.Opacity,p:ShapeOpacity)Number:double";
            metadata["MarkerType"] = "ExportedType:string:MarkerType";
            metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
            metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
            metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
            metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
            metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
            metadata["MarkerBrush"] = "Brush";
            metadata["MarkerOutline"] = "Brush";
            metadata["MarkerThickness"] = "Number:double";
            metadata["MarkerCollisionAvoidance"] = "ExportedType:string:CollisionAvoidanceType";
            metadata["MarkerCollisionAvoidance@names"] = "None;Omit;Fade;OmitAndShift;FadeAndShift";
            metadata["ActualMarkerTemplateRef"] = "(w:ActualMarkerTemplate,p:ActualMarkerTemplate)DataRef::object";
            metadata["ActualMarkerBrush"] = "Brush";
            metadata["ActualMarkerOutline"] = "Brush";
            metadata["StyleShapeRef"] = "EventRef:EventHandler:styleShape";
            metadata["StyleShapeRef@args"] = "StyleShapeEventArgs";

        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicShapeSeriesBaseDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            // Each call of the lambda returns a new description instance.
            context.RegisterDescriptionConstructor("GeographicShapeSeries", () => { return new GeographicShapeSeriesDescription(); });

            context.Register("GeographicShapeSeries", _metadata);
        }
    }
}
