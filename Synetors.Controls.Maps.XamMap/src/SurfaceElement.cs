/*
 * Builds the filled path geometry for a map area made of polygon rings, and keeps its caption
 * labels in step with it. Each ring is dropped if it is too small or lies outside the layer clip
 * rectangle, clipped if it is partly outside, and then simplified by FlattenUtil. Rings whose area
 * is above Layer.k1 get a label at their centroid. A ring's label is skipped when every one of its
 * points lies inside an earlier recorded ring, unless the layer allows duplicate labels.
 * RenderOverride builds the Path. RefreshTextBloksOrigins reuses the figures already in that Path
 * to move labels. RefreshTextBlocks grows, shrinks or repositions the label array to match.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using Synetors.Controls;


namespace Synetors.Controls.Maps
{
    /// <summary>
	/// A map element with geometry defined by a collection of points.
	/// </summary>
    public class SurfaceElement : MapElement
    {
		/// <summary>
		/// Gets the Z-index of scrolling map elements.
		/// </summary>
        public override int ActualZIndex
        {
            get
            {
                // Surface elements are ordered in their own Z band above SurfaceZIndexBase. Their
                // labels go 4 and 5 above this value.
                return ZIndex + MapElement.SurfaceZIndexBase;
            }
        }

		///<summary>
		///Gets or sets the Polylines property of the SurfaceElement.
		///</summary>
		public MapPolylineCollection Polylines
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Gets or sets the rectangular world bounds of the surface element.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this property to inspect and adjust the world bounds of the element, usually for the purpose of positioning. 
		/// A positioning process typically computes bounds relative to the source projection or geographic coordinates, 
		/// then uses this property to position the element in the target projection. The element in the target 
		/// projection is presumably as close to the desired arrangement as possible, so it is reasonable to use the
		/// target bounds as the starting point for positioning.
		/// </p>
		/// </remarks>
        public override Rect WorldRect
        {
            get;
            set;
        }

		///<summary>
		///Returns whether a point is contained within this SurfaceElement.
		///</summary>
		///<param name="pt">The Point to evaluate.</param>
		public override bool Contains(Point pt)
		{
			// The polylines are tested only after the base check passes. A point inside any one
			// ring counts as contained.
			if (base.Contains(pt))
			{				
				foreach (MapPolyline polyline in this.Polylines)
				{
					if (PolygonUtil.PolygonContainsPoint(polyline, pt))
					{
						return true;
					}
				}
			}

			return false;
		}

        /// <summary>
        /// Recomputes label anchors from the geometry already rendered, without rebuilding it. It
        /// assumes the Path and PathGeometry, each with a PolyLineSegment as its first segment,
        /// were built by GetGeometry.
        /// </summary>
        internal void RefreshTextBloksOrigins()
        {
            // With no caption or no rendered shape there is nothing to place labels on, and
            // existing labels are left as they are.
            if (!(string.IsNullOrEmpty(this.ActualCaption) || Visual == null || Visual.Shape == null))
            {
                bool allowDuplicates = Layer != null && Layer.CanHaveDuplicateInnerLabels;
                var geometry = ((Path)Visual.Shape).Data;
                if (geometry != null)
                {
                    PathGeometry pathGeometry = (PathGeometry)geometry;
                    // Sized for the worst case of one label per figure. Only the first
                    // textBlocksNumber entries are filled.
                    Point[] textBlocksPoints = new Point[pathGeometry.Figures.Count];
                    var pointsData = new Tuple<PointCollection, Rect>[pathGeometry.Figures.Count];
                    int textBlocksNumber = 0;
                    int polygonsCount = 0;
                    foreach (PathFigure figure in pathGeometry.Figures)
                    {
                        PolyLineSegment polyLineSegment = (PolyLineSegment)figure.Segments[0];
                        PointCollection polygonCollectionPoints = polyLineSegment.Points;
                        var polygonArea = PolygonUtil.GetPolygonArea(polygonCollectionPoints);
                        // Only rings above the Layer.k1 area are recorded, so later rings are
                        // compared only against rings large enough to carry a label.
                        if (polygonArea > this.Layer.k1)
                        {
                            Rect bounds = PointCollectionUtil.GetBounds(polygonCollectionPoints);
                            if (ShouldAddTextBlock(polygonCollectionPoints, pointsData, polygonsCount, bounds, allowDuplicates))
                            {
                                textBlocksPoints[textBlocksNumber] = PolygonUtil.GetPolygonCentroid(polygonCollectionPoints);
                                ++textBlocksNumber;
                            }

                            // The ring is recorded even when its own label was suppressed, so
                            // rings nested deeper inside it are also tested against it.
                            pointsData[polygonsCount] = new Tuple<PointCollection, Rect>(polygonCollectionPoints, bounds);
                            ++polygonsCount;
                        }
                    }

                    // isFullRender false makes any newly needed labels get their text, style and
                    // canvas entry.
                    RefreshTextBlocks(textBlocksPoints, textBlocksNumber, isFullRender: false);
                }
            }
        }

		internal override Geometry GetGeometry()
		{
            return GetGeometry(false, false);
		}

        internal Geometry GetGeometry(bool isFullRender, bool refreshTextBlocksOrigins)
        {
            // Labels are computed when there is a caption and either a full render runs with no
            // layer animation running, or a refresh of label origins is requested. The plain
            // GetGeometry overload passes false for both, so it never touches labels.
            bool addText = !string.IsNullOrEmpty(this.ActualCaption) && (isFullRender && !this.Layer.IsAnimationRunning || refreshTextBlocksOrigins);
            bool allowDuplicates = Layer != null && Layer.CanHaveDuplicateInnerLabels;
            PathGeometry geometry = null;
            Point[] textBlocksPoints = null;
            Tuple<PointCollection, Rect>[] pointCollectionBounds = null;
            if (addText)
            {
                textBlocksPoints = new Point[Polylines.Count];
                pointCollectionBounds = new Tuple<PointCollection, Rect>[Polylines.Count];
            }
            int textBlocksNumber = 0;
            int polygonsCount = 0;
            // GetPointCollection is lazy, so clipping and flattening of each ring happen as this
            // loop asks for it.
            foreach (var points in GetPointCollection())
            {
                // The geometry is created only when the first ring survives, so an element with no
                // visible rings returns null.
                if (geometry == null)
                {
                    geometry = new PathGeometry();
                }

                // The segment holds every point, including points[0], which is also the figure's
                // StartPoint. IsClosed draws the edge back to the start.
                PolyLineSegment segment = new PolyLineSegment { Points = points };
                PathFigure figure = new PathFigure 
                { 
                    IsFilled = true, 
                    IsClosed = true, 
                    StartPoint = points[0]
                };

                figure.Segments.Add(segment);
                geometry.Figures.Add(figure);
                var polygonArea = PolygonUtil.GetPolygonArea(points);
                if (addText && polygonArea > this.Layer.k1)
                {
                    Rect polygonBounds = PointCollectionUtil.GetBounds(points);
                    if (ShouldAddTextBlock(points, pointCollectionBounds, polygonsCount, polygonBounds, allowDuplicates))
                    {
                        textBlocksPoints[textBlocksNumber] = PolygonUtil.GetPolygonCentroid(points);
                        ++textBlocksNumber;
                    }
                    // Bounds are stored alongside the points, so ShouldAddTextBlock can reject
                    // most earlier rings with a cheap rectangle test.
                    pointCollectionBounds[polygonsCount] = new Tuple<PointCollection, Rect>(points, polygonBounds);
                    ++polygonsCount;
                }
            }

            if (addText)
            {
                RefreshTextBlocks(textBlocksPoints, textBlocksNumber, isFullRender);
            }

            return geometry;
        }

        /// <summary>
        /// Decides whether a ring gets its own label by checking it against the first index
        /// recorded rings. It returns false as soon as one earlier ring holds all of its points.
        /// For example, an island ring inside a lake ring recorded before it gets no second label.
        /// </summary>
        private bool ShouldAddTextBlock(PointCollection pointCollection, Tuple<PointCollection, Rect>[] pointsData, int index, Rect polygonBounds, bool allowDuplicates)
        {
            if (allowDuplicates)
            {
                return true;
            }

            bool addText = true;
            for (int i = 0; i < index; ++i)
            {
                Rect innerPolygonBounds = pointsData[i].Item2;
                // Rings whose bounds do not intersect cannot contain one another, so the
                // point-by-point test runs only when the rectangles overlap.
                if (PolygonUtil.RectIntersectsRect(polygonBounds, innerPolygonBounds))
                {
                    bool holds = true;
                    // A single point outside the earlier ring is enough to rule out containment,
                    // so the loop stops at the first one.
                    foreach (var point in pointCollection)
                    {
                        if (!PolygonUtil.PolygonHoldsPoint(pointsData[i].Item1, point, innerPolygonBounds))
                        {
                            holds = false;
                            break;
                        }
                    }

                    if (holds)
                    {
                        // do not add if all surface polygon points are inside of a previously visited polygon
                        addText = false;
                        break;
                    }
                }
            }

            return addText;
        }

        private IEnumerable<PointCollection> GetPointCollection()
        {
            // Converts the stroke thickness from screen units to world units. For example, a
            // 2-pixel stroke at viewport scale 4 inflates the clip by 0.5 world units on each
            // side, so strokes along the clip edge are not cut off.
            double strokeThickness = this.ActualStrokeThickness / this.GetCurrentViewportScale();
			Rect clipRect = this.Layer.ClipRect;
			clipRect.Inflate(strokeThickness, strokeThickness);

            // points closer than a quarter pixel have little perceptible effect
            var flatteningError = 0.25 / this.Layer.ViewportScale;
			// Each ring is yielded only after it passes the bounds-area test, the clip step, the
			// clipped-area test and flattening with at least three points left.
			for (int i = 0; i < this.Polylines.Count; i++)
			{
                MapPolyline polyline = this.Polylines[i];

                Rect polylineBounds = PointCollectionUtil.GetBounds(polyline);

                // A cheap early reject: a ring whose bounding box is already smaller than
                // Layer.Resolution cannot have a larger area.
                if (RectUtil.GetArea(polylineBounds) < this.Layer.Resolution)
                {
                    continue;
                }
				// if polygon is clipped
				if (this.CullFlag == MapCullFlag.Clipped)
				{
					// A ring entirely outside the clip is dropped. A ring entirely inside is kept
					// as it is, and only a ring that crosses the edge is clipped into a new
					// polyline.
					if (!clipRect.IntersectsWith(polylineBounds))
					{
						continue;
					}
					else if (!clipRect.Contains(polylineBounds))
					{
						MapPolyline clipPolyline = new MapPolyline();
						PolygonUtil.ClipPolygonTo(polyline, clipPolyline, polylineBounds, clipRect);
						polyline = clipPolyline;
					}
				}

				// Checked again after clipping, because clipping can shrink a ring below the
				// resolution threshold.
				if (PolygonUtil.GetPolygonArea(polyline) < this.Layer.Resolution)
                {
                    continue;
                }

				var pointCollection = new PointCollection();
				FlattenUtil.FlattenTo(polyline, pointCollection, flatteningError);
				// Fewer than three points cannot enclose an area, so such rings are left out of
				// both the geometry and the labels.
				if (pointCollection.Count < 3)
				{
					continue;
				}

                yield return pointCollection;
            }
        }

        /// <summary>
        /// Makes Visual.TextBlocks hold exactly textBlocksNumber labels. Existing labels are kept
        /// and moved, extra ones are removed, and missing ones are created. For example, with 3
        /// labels present and 5 needed, labels 0 to 2 are moved and labels 3 and 4 are added.
        /// </summary>
        private void RefreshTextBlocks(Point[] textBlocksOrigins, int textBlocksNumber, bool isFullRender)
        {
            if (textBlocksNumber > 0)
            {
                if (Visual == null)
                {
                    Visual = new MapElementVisual();
                }

                if (Visual.TextBlocks == null)
                {
                    // First use: every label is new, so AddTextBlocks creates all of them starting
                    // at index 0.
                    Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    AddTextBlocks(isFullRender, textBlocksOrigins, 0, textBlocksNumber);
                }
                else if (Visual.TextBlocks.Length > textBlocksNumber)
                {
                    // Labels beyond the new count are taken off the display before the array is
                    // cut down, because they are no longer reachable afterwards.
                    for (int i = textBlocksNumber; i < Visual.TextBlocks.Length; ++i)
                    {
                        DerenderTextBlock(Visual.TextBlocks[i]);
                    }

                    var oldTextBlocks = Visual.TextBlocks;
                    Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    Array.Copy(oldTextBlocks, Visual.TextBlocks, textBlocksNumber);
                    SetTextBlockOrigins(textBlocksOrigins, textBlocksNumber);
                }
                else if (Visual.TextBlocks.Length < textBlocksNumber)
                {
                    var oldTextBlocks = Visual.TextBlocks;
                    Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    Array.Copy(oldTextBlocks, Visual.TextBlocks, oldTextBlocks.Length);
                    // AddTextBlocks first moves the kept labels below oldTextBlocks.Length and
                    // then creates the rest.
                    AddTextBlocks(isFullRender, textBlocksOrigins, oldTextBlocks.Length, textBlocksNumber);
                }
                else
                {
                    SetTextBlockOrigins(textBlocksOrigins, textBlocksNumber);
                }
            }
            else
            {
                // No ring qualifies for a label, so all existing labels are removed.
                DerenderTextBlocks();
            }
        }

        private void SetTextBlockOrigins(Point[] textBlocksOrigins, int textBlocksNumber)
        {
            for (int i = 0; i < textBlocksNumber; ++i)
            {
                // Origin must be set before SmartPosition, because the SmartPosition setter reads
                // Origin to place the label.
                Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                Visual.TextBlocks[i].SmartPosition = SmartPosition.Center;
            }
        }

        private void AddTextBlocks(bool isFullRender, Point[] textBlocksOrigins, int startIndex, int endIndex)
        {
            string text = null;
            double scale = 0;
            Point shadowOffset = new Point();
            Brush shadowFill = null;
            bool addShadow = false;

            // During a full render, new labels get only an Origin here. Text, style and canvas
            // placement are done when origins are next refreshed.
            if (!isFullRender)
            {
                shadowOffset = this.ActualShadowOffset;
                shadowFill = this.ActualShadowFill;
                text = StringFormatUtil.Format(this.ActualCaption, this, ElementPropertyValue);
                // The inverse of the viewport scale, for example 0.5 at viewport scale 2, so
                // labels scale the opposite way to the map.
                scale = 1 / this.GetCurrentViewportScale();
                // A shadow is added only when both offsets are numbers, at least one is non-zero,
                // and a fill with non-zero opacity is set.
                addShadow = !double.IsNaN(shadowOffset.X) && !double.IsNaN(shadowOffset.Y) && (shadowOffset.X != 0 || shadowOffset.Y != 0) && shadowFill != null && shadowFill.Opacity != 0;
            }

            // Labels that already exist below startIndex are moved to their new anchors, not
            // recreated.
            for (int i = 0; i < startIndex; ++i)
            {
                Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                Visual.TextBlocks[i].SmartPosition = SmartPosition.Center;
            }

            for (int i = startIndex; i < endIndex; ++i)
            {
                var textBlock = new SmartTextBlock();
                Visual.TextBlocks[i] = textBlock;
                Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                if (isFullRender)
                {
                    continue;
                }
                textBlock.Element.Text = text;
                textBlock.Element.IsHitTestVisible = false;
                textBlock.Element.FontFamily = this.ActualFontFamily;
                textBlock.Element.FontWeight = this.ActualFontWeight;
                textBlock.Element.Foreground = this.ActualForeground;
                textBlock.Element.FontSize = this.ActualFontSize;
                Layer.TextCanvas.Children.Add(textBlock.Element);

                // The scale is centred on the measured text size. SmartPosition relies on this to
                // line the drawn text up with GetSmartBounds, so it must be set before
                // SmartPosition is assigned.
                textBlock.Element.RenderTransform = new ScaleTransform { ScaleX = scale, ScaleY = scale, CenterX = textBlock.GetSmartElementSize().Width / 2, CenterY = textBlock.GetSmartElementSize().Height / 2 };
                textBlock.Element.Visibility = this.ActualVisibility;
                // Text sits above the element's shape, and the shadow at +4 sits just under the
                // text.
                Panel.SetZIndex(textBlock.Element, ActualZIndex + 5);
                if (addShadow)
                {
                    textBlock.ShadowElement = new TextBlock();
                    textBlock.ShadowElement.IsHitTestVisible = false;
                    textBlock.ShadowElement.FontFamily = textBlock.Element.FontFamily;
                    textBlock.ShadowElement.FontWeight = textBlock.Element.FontWeight;
                    textBlock.ShadowElement.Text = textBlock.Element.Text;
                    textBlock.ShadowElement.FontSize = textBlock.Element.FontSize;
                    // The shadow shares the same transform instance, so it scales exactly like the
                    // text.
                    textBlock.ShadowElement.RenderTransform = textBlock.Element.RenderTransform;
                    Layer.TextCanvas.Children.Add(textBlock.ShadowElement);

                    // The offset is scaled like the text. For example, a (2, 2) offset at scale
                    // 0.5 becomes (1, 1).
                    textBlock.ShadowOffset = new Point { X = shadowOffset.X * scale, Y = shadowOffset.Y * scale };
                    textBlock.ShadowElement.Foreground = shadowFill;
                    textBlock.ShadowElement.Visibility = this.ActualVisibility;
                    Panel.SetZIndex(textBlock.ShadowElement, ActualZIndex + 4);
                }

                // Assigned last, after Origin, RenderTransform and ShadowOffset, because the
                // setter places both elements from those values.
                Visual.TextBlocks[i].SmartPosition = SmartPosition.Center;
            }
        }

		internal override void RenderOverride()
        {
            // A full render may create placeholder labels, but it does not show them.
            Geometry geometry = GetGeometry(isFullRender: true, refreshTextBlocksOrigins: false);
            if (geometry != null)
            {
				if (Visual == null)
				{
					Visual = new MapElementVisual();
				}

                // When no ring survives, the geometry is null and the previous Visual.Shape is
                // left in place.
                Visual.Shape = new Path
                {
                    Data = geometry
                };
            }
        }
    }
	#region FlattenUtil class

	/// <summary>
	/// Reduces a polyline to the points needed to stay within a distance tolerance. It recursively
	/// keeps the point farthest from each span's chord while that distance reaches the tolerance,
	/// in the manner of Ramer–Douglas–Peucker.
	/// </summary>
	internal class FlattenUtil
	{
		#region Members

		static FlattenUtil()
		{
			_indecies = new List<int>();
		}

		#endregion Members

		// summary
		// Flattens polygon
		// parameters
		// source - original polygon points
		// destination - flattened polygon points
		// flatteningError - Flattening error (smaller by provided value)
		public static void FlattenTo(IList<Point> source, IList<Point> destination, double flatteningError)
		{
			// A null destination returns at once and leaves the shared index list untouched.
			if (destination == null)
			{
				return;
			}

			destination.Clear();
			// With fewer than two points there is no span to simplify, and the destination is left
			// empty.
			if (source.Count < 2)
			{
				return;
			}

			// Flatten records the start index of every span it keeps. The final index is not added
			// by any span, so it is appended here.
			FlattenUtil.Flatten(source, _indecies, 0, source.Count - 1, MathUtil.Sqr(flatteningError));
			_indecies.Add(source.Count - 1);

			foreach (var index  in _indecies)
			{
				destination.Add(source[index]);
			}
			// The index list is static and shared, so it is cleared for the next call. Calls must
			// not overlap.
			_indecies.Clear();
		}

		private static IList<int> _indecies;

		/// <summary>
		/// Adds to result the kept start indices for the span from b to e, in order. E2 is compared
		/// directly with the squared distances from HypotSquared, so no square roots are needed.
		/// </summary>
		private static IList<int> Flatten(IList<Point> points, IList<int> result, int b, int e, double E2)
		{
			// An empty or single-point span adds at most its start. An empty span adds nothing.
			if (b >= e)
			{
				if (b == e)
				{
					result.Add(b);
				}

				return result;
			}

			double ax = points[b].X;
			double ay = points[b].Y;
			double bx = points[e].X;
			double by = points[e].Y;
			int indexMax = -1;

			// Starting max at E2 means a point splits the span only if its distance is at least
			// the tolerance. With ties, the later index wins because of the >= test.
			double max = E2;
			// The chord has zero length, as in a closed ring whose ends coincide, so distance is
			// measured to the end point.
			if (HypotSquared(bx - ax, by - ay) == 0)
			{
				for (int i = b + 1; i < e; i++)
				{
					double pix = points[i].X;
					double piy = points[i].Y;
					// Points with NaN coordinates are never chosen as a split point.
					if (double.IsNaN(pix) || double.IsNaN(piy))
					{
						continue;
					}
					double distance = HypotSquared(bx - points[i].X, by - points[i].Y);
					if (distance >= max)
					{
						max = distance;
						indexMax = i;
					}
				}
			}
			else
			{
				double ux = bx - ax;
				double uy = by - ay;

				for (int i = b + 1; i < e; i++)
				{
					double px = points[i].X;
					double py = points[i].Y;
					if (double.IsNaN(px) || double.IsNaN(py))
					{
						continue;
					}
					double distance = double.NaN;
					double dx = px - ax;
					double dy = py - ay;
					// The dot product of the chord with the vector to the point tells which part
					// of the segment is nearest: the start if dp is 0 or less, the end if dp is at
					// least the chord's squared length, and otherwise the foot of the
					// perpendicular.
					double dp = ux * dx + uy * dy;
					if (dp <= 0)
					{
						distance = HypotSquared(ax - px, ay - py);
					}
					else
					{
						double e2 = ux * ux + uy * uy;
						if (e2 <= dp)
						{
							distance = HypotSquared(bx - px, by - py);
						}
						else
						{
							// Example: a=(0,0), b=(10,0), p=(5,3) gives dp=50 and e2=100, so
							// t=0.5, the foot is (5,0) and the squared distance is 9. With E2=1,
							// the span splits at p.
							double t = dp / e2;
							distance = HypotSquared(ax + t * ux - px, ay + t * uy - py);
						}
					}

					if (distance >= max)
					{
						max = distance;
						indexMax = i;
					}
				}
			}

			// No point reaches the tolerance, so the whole span collapses to its start index.
			if (indexMax == -1)
			{
				result.Add(b);
			}
			else
			{
				// The split point ends the left span and starts the right one, so it is recorded
				// exactly once, by the right-hand call.
				Flatten(points, result, b, indexMax, E2);
				Flatten(points, result, indexMax, e, E2);
			}

			return result;
		}

		public static double HypotSquared(double a, double b)
		{
			return a*a+b*b;
		}
	}
	#endregion
}
