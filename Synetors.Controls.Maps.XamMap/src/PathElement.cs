using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Maps.Utilities;
using System.Windows.Shapes;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Line segments which represent roads or other linear features on a map.
	/// </summary>
	public class PathElement : MapElement
	{
        #region Internal
		/// <summary>
		/// Constructs the geometry from the Polyline points. Also performs clipping.
		/// </summary>		
		internal override Geometry GetGeometry()
		{
			List<PointCollection> pointCollections = new List<PointCollection>();
            // Divided by the view port scale so that it is 
			// constant on the screen irrespective of the zoom factor.
			double minPixelLength = FLATTENING_RESOLUTION / Layer.ViewportScale;
			// Divides by the viewport scale to turn the screen stroke width into world units. For
			// example, a thickness of 4 at scale 2 gives 2.
			double st = ActualStrokeThickness / this.GetCurrentViewportScale();
			Rect clipRect = Layer.ClipRect;
			// Widens the clip area by the stroke width so strokes crossing the edge are not cut
			// short where they would still be visible.
			clipRect.Inflate(st, st);

			{
                for (int key = 0; key < Polylines.Count; key++)
                {
                    var polyline = Polylines[key];

					Rect bounds = Synetors.Controls.PointCollectionUtil.GetBounds(polyline);

                    PointCollection pc;
                    // Culling applies only in Clipped mode; otherwise every polyline goes on to
                    // the length test.
                    if (CullFlag == MapCullFlag.Clipped)
                    {
                        // Polylines entirely outside the clip area are dropped without further
                        // work.
                        if (!clipRect.IntersectsWith(bounds))
                        {
                            continue;
                        }

                        // Polylines fully inside keep their original points; only those crossing
                        // the edge are clipped.
                        if (!clipRect.Contains(bounds))
                        {
                            // We at least partially exist within the view port and we actually require clipping.
                            MapPolyline clippedPointCollection = new MapPolyline();
                            // The clipped output goes into a new list, so the element's own
                            // Polylines are never changed.
                            PolylineUtil.ClipPolylineTo(this.Polylines[key], clippedPointCollection, bounds, clipRect);

                            polyline = clippedPointCollection;

                            // Clipping can remove every point, and such a polyline produces no
                            // figure.
                            if (0 == polyline.Count)
                            {
                                continue;
                            }
                        }
                    }

                    // Skip polylines with no chance of rendering at current map scale.

					{
						// Polylines whose length does not exceed the layer's k2 threshold are left
						// out of the geometry.
						if (PolylineUtil.PolylineLengthExceeds(polyline, this.Layer.k2))
						{
							pc = new PointCollection();
							// Flattening uses a tolerance set in screen terms, so detail drops as
							// the view zooms out.
							FlattenUtil.FlattenTo(polyline, pc, minPixelLength);
							pointCollections.Add(pc);
						}
					}
				}
			}

            // With no surviving polylines, null is returned and no geometry is built.
            if (pointCollections.Count > 0)
            {
                // Start the geometry object
                PathGeometry result = new PathGeometry();

                foreach(var pc in pointCollections)
                {
                    var plsg = new PolyLineSegment() { Points = pc };
                    PathFigure pf = new PathFigure();
                    // Roads and similar features are open, unfilled lines, so neither fill nor
                    // closing is wanted.
                    pf.IsFilled = false;
                    pf.IsClosed = false;
                    // The figure starts at the first flattened point, which the segment's points
                    // also contain.
                    pf.StartPoint = pc[0];
                    pf.Segments.Add(plsg);

                    result.Figures.Add(pf);
                }

                return result;
            }

			return null;
		}
        #endregion // Internal

        #region Public

        /// <summary>
        /// Gets or sets the Polylines for this element.
        /// </summary>
        public MapPolylineCollection Polylines { get; set; }

        /// <summary>
        /// Gets or sets the rect in world coordinates which bounds the content of this element.
        /// </summary>
        /// <value>This is the same as the union of the <see cref="Polylines"/>. </value>
        public override System.Windows.Rect WorldRect { get; set; }

        /// <summary>
        /// Returns the Z-Index value + PathZIndexBase.
        /// </summary>
        public override int ActualZIndex
        {
            // Adds PathZIndexBase so path elements are ordered relative to that base rather than
            // by their raw ZIndex.
            get { return ZIndex + PathZIndexBase; }
        }
        #endregion // Public

        internal override void RenderOverride()
        {
            Geometry geometry = this.GetGeometry();

            // When no geometry results, the existing Visual is left unchanged rather than
            // replaced.
            if (null != geometry)
            {
                this.Visual = new MapElementVisual();
                this.Visual.Shape = new Path { Data = geometry };
            }
        }
    }
}
