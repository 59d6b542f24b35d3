/*
 * Draws a map element as a set of open, unfilled lines. GetGeometry takes each polyline in
 * Polylines and may cull or clip it against the layer's clip rect. It drops polylines too short
 * for the layer's minimum length, flattens the rest at a tolerance tied to the viewport scale, and
 * turns each one into a figure of a single PathGeometry. RenderOverride calls GetGeometry and
 * wraps any result in a new MapElementVisual holding a Path. The layer's ViewportScale, ClipRect
 * and MinimumPolylineLength are read on each call, so the geometry follows the view at render
 * time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Shared;
using System.Windows.Media.Animation;
using Synetors.Collections;
using Synetors.Controls;
using Shapes = System.Windows.Shapes;
using Synetors;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a shape composed of multiple segments
	/// </summary>
	public class PathElement : MapElement
	{
        /// <summary>
        /// Gets or sets the polyline points that are used to draw this element.
        /// </summary>
        public MapPolylineCollection Polylines
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bounding rect of the element. The rect is in world coordinates.
        /// </summary>
        public override Rect WorldRect
        {
            // Stored as given; nothing in this class derives it from Polylines, so it stays as set
            // when the points change.
            get;
            set;
        }

        /// <summary>
        /// Gets the Z index of the element taking any base values into account.
        /// </summary>
        public override int ActualZIndex
        {
            // A path with ZIndex 3 sorts at PathZIndexBase + 3.
            get
            {
                return this.ZIndex + MapElement.PathZIndexBase;
            }
        }

        private void label(PointCollection pointCollection)
        {
            for (int i = 1; i < pointCollection.Count; ++i)
            {
                double dx = pointCollection[i].X - pointCollection[i - 1].X;
                double dy = pointCollection[i].Y - pointCollection[i - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                if (dist > 10)
                {
                    double orientation = pointCollection[i].X - pointCollection[i - 1].X;
                    double pointOffset = pointCollection[i].Y - pointCollection[i - 1].Y;
                    double angle = Math.Atan2(pointOffset, orientation);
                }
            }
        }

        internal override System.Windows.Media.Geometry GetGeometry()
        {
            // get a flattened version of the polylines that are inside the clip rect
            List<PointCollection> flattenedPolylines = new List<PointCollection>();

            // The tolerance shrinks as the view zooms in: doubling ViewportScale halves it, so
            // more points are kept when the map is magnified.
            double flatteningResolution = FLATTENING_RESOLUTION / this.Layer.ViewportScale;
            // A stroke thickness of 4 at viewport scale 2 gives 2.
            double zoom = this.ActualStrokeThickness / GetCurrentViewportScale();

            Rect clipRect = Layer.ClipRect;
            // Growing the clip rect by that amount on each side keeps lines whose stroke reaches
            // into the view even when their points lie just outside it.
            clipRect.Inflate(zoom, zoom);

            for (int i = 0; i < this.Polylines.Count; ++i)
            {
                MapPolyline polyline = this.Polylines[i];
                Rect polylineRect = PointCollectionUtil.GetBounds(polyline);

                // Only elements marked Clipped are culled; any other flag keeps every polyline
                // whole.
                if (this.CullFlag == MapCullFlag.Clipped)
                {
                    if (!clipRect.IntersectsWith(polylineRect))
                    {
                        continue;
                    }
                    // A polyline wholly inside is used unchanged; one partly inside is replaced by
                    // its clipped copy, and an empty clip result drops it.
                    if (!clipRect.Contains(polylineRect))
                    {
                        MapPolyline clippedPolyline = new MapPolyline();

                        PolylineUtil.ClipPolylineTo(polyline, clippedPolyline, polylineRect, clipRect);

                        if (clippedPolyline.Count == 0)
                        {
                            continue;
                        }

                        polyline = clippedPolyline;
                    }
                }

                // quick optimization to reduce items we're adding to path geometry;

                if (PolylineUtil.PolylineLengthExceeds(polyline, Layer.MinimumPolylineLength))
                {
                    // Polylines no longer than the layer's minimum length never reach here and are
                    // left out of the geometry.
                    PointCollection pointCollection = new PointCollection();
                    FlattenUtil.FlattenTo(polyline, pointCollection, flatteningResolution);
                    flattenedPolylines.Add(pointCollection);
                }
            }

            // add the polylines to the path geometry
            if (flattenedPolylines.Count > 0)
            {
                PathGeometry pg = new PathGeometry();
                PolyLineSegment segment;
                PathFigure figure;

                foreach (PointCollection pc in flattenedPolylines)
                {
                    segment = new PolyLineSegment();
                    segment.Points = pc;
                    figure = new PathFigure();
                    // Each polyline becomes its own open, unfilled figure that starts at its first
                    // flattened point, so separate polylines are never joined.
                    figure.IsFilled = false;
                    figure.IsClosed = false;
                    figure.StartPoint = pc[0];
                    figure.Segments.Add(segment);
                    pg.Figures.Add(figure);
                }

                return pg;
            }

            // With no polyline left, RenderOverride gets null and leaves Visual as it was.
            return null;
        }

        internal override void RenderOverride()
        {
            Geometry eg = GetGeometry();
            
            if (eg != null)
            {
                this.Visual = new Synetors.Controls.Maps.MapElementVisual();
                this.Visual.Shape = new Path { Data = eg };
            }
        }
	}
}
