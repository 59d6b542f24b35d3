/*
 * Turns the element's polylines into one filled WPF path and places caption text blocks on it.
 * GetPointCollection lazily yields each polyline that passes the layer's resolution tests; it
 * clips a polyline to the layer's clip rect when the element is marked Clipped, then flattens it
 * with FlattenUtil. GetGeometry wraps each result as a closed, filled figure and, when captions
 * apply, collects one centroid per large polygon, skipping a polygon held entirely by an earlier
 * one unless the layer allows duplicates. RefreshTextBlocks then resizes Visual.TextBlocks to that
 * count, reusing existing blocks. RefreshTextBloksOrigins repeats the label pass over the figures
 * already in Visual.Shape without rebuilding the geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Ink;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A <see cref="MapElement"/> that consists of one or more <see cref="MapPolyline"/>s, which are filled completely with brush fill. 
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <see cref="SurfaceElement"/>s are useful for rendering country polygons, buildings, islands, etc.
    /// </para>
    /// </remarks>
    public class SurfaceElement : MapElement
    {
        #region SurfaceElement Svg properties

        /// <summary>
        /// Returns the z-order of the <see cref="MapElement"/> relative to all polygons of <see cref="SurfaceElement"/>.
        /// </summary>
        public override int ActualZIndex
        {
            // Example: ZIndex 3 gives SurfaceZIndexBase + 3.
            get { return ZIndex + MapElement.SurfaceZIndexBase; }
        }

        /// <summary>
        /// A collection of points that defines the geometry of the surface element.
        /// </summary>
        /// <remarks>
        /// <see cref="Polylines"/> measure world coordinates.
        /// </remarks>
        public MapPolylineCollection Polylines
        {
            // Contains and GetGeometry enumerate this without a null check, so it must be set
            // before either of them runs.
            get;
            set;
        }

        /// <summary>
        /// The world coordinates of the element.
        /// </summary>
        public override Rect WorldRect
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value that indicates whether the point passed is within the geometry of the element. 
        /// </summary>
        /// <param name="pt">The point that will be tested.</param>
        /// <returns></returns>
        /// <remarks>
        /// The <paramref name="pt"/> is specified in world coordinates (<see cref="MapRectChangedEventArgs.Rect"/>). 
        /// </remarks>
        public override bool Contains(Point pt)
        {
            // The polylines are tested only after base.Contains accepts the point. Each polyline
            // is tested alone, so a point inside any one of them returns true.
            if (base.Contains(pt))
            {                
                foreach (var polyline in Polylines)
                {
                    if (PolygonUtil.PolygonContainsPoint(polyline, pt))
                        return true;
                }
            }
            return false;
        }


        # region TextBlocks

        /// <summary>
        /// Reads the figures back from the current Path. It expects Visual.Shape to be a Path whose
        /// Data is a PathGeometry, with each figure starting with a PolyLineSegment, as GetGeometry
        /// builds them.
        /// </summary>
        internal void RefreshTextBloksOrigins()
        {            
            if (!string.IsNullOrEmpty(ActualCaption) && this.Visual != null && this.Visual.Shape != null)
            {
                bool allowDuplicates = this.Layer != null && this.Layer.CanHaveDuplicateInnerLabels;
                var dataPath = ((System.Windows.Shapes.Path)this.Visual.Shape).Data;
                if (dataPath != null)
                {                 
                    var shape = ((System.Windows.Media.PathGeometry)dataPath);                    
                    var textBlocksOrigins = new Point[shape.Figures.Count];
                    var pointsData = new Tuple<PointCollection, Rect>[shape.Figures.Count];
                    // consideredPointsCount counts the labels kept. index counts the polygons that
                    // passed the area test, and ShouldAddTextBlock compares only against entries
                    // below it.
                    int consideredPointsCount = 0;
                    int index = 0;
                    foreach (var figure in shape.Figures)
                    {
                        var pointCollection = (figure.Segments[0] as PolyLineSegment).Points;
                        // MinimumLabelArea is read from Layer, so this pass needs the element to
                        // belong to a layer.
                        if (PolygonUtil.GetPolygonArea(pointCollection) > this.Layer.MinimumLabelArea)
                        {
                            var polygonBounds = PointCollectionUtil.GetBounds(pointCollection);
                            bool shouldAddTextBlock = this.ShouldAddTextBlock(pointCollection, pointsData, index, polygonBounds, allowDuplicates);
                            if (shouldAddTextBlock)
                            {
                                textBlocksOrigins[consideredPointsCount] = PolygonUtil.GetPolygonCentroid(pointCollection);
                                consideredPointsCount++;
                            }
                            // The polygon is recorded even when its own label was skipped, so
                            // later polygons are still compared against it.
                            pointsData[index] = new Tuple<PointCollection, Rect>(pointCollection, polygonBounds);
                            index++;
                        }
                    }
                    // Passing false means any blocks that have to be added are styled and put on
                    // the layer's TextCanvas at once.
                    RefreshTextBlocks(textBlocksOrigins, consideredPointsCount, false);
                }
            }
        }        

        #endregion TextBlocks

        internal override System.Windows.Media.Geometry GetGeometry()
        {
            return GetGeometry(false, false);
        }

        internal System.Windows.Media.Geometry GetGeometry(bool isFullRender, bool refreshTextBlocksOrigins)
        {
            // && binds tighter than ||. Labels are built when there is a caption and either a full
            // render runs while the layer is not animating, or a refresh is requested. Example: a
            // full render during an animation, with no refresh requested, leaves the labels
            // untouched.
            bool renderTextBlocks = !string.IsNullOrEmpty(this.ActualCaption) && (isFullRender && !this.Layer.IsAnimationRunning || refreshTextBlocksOrigins);
            bool allowDuplicates = this.Layer != null && this.Layer.CanHaveDuplicateInnerLabels;
            var geometry = default(System.Windows.Media.PathGeometry);
            var textBlocksOrigins = default(Point[]);
            var pointsData = default(Tuple<PointCollection, Rect>[]); // it is used in the ShouldAddTextBlock method
            if (renderTextBlocks)
            {
                // Sized to the polyline count, which is the most collections GetPointCollection
                // can yield.
                textBlocksOrigins = new Point[this.Polylines.Count];
                pointsData = new Tuple<PointCollection, Rect>[this.Polylines.Count];
            }
            int consideredPointsCount = 0;
            int index = 0;
            foreach (var pointCollection in this.GetPointCollection())
            {
                // The geometry is created on the first yielded collection, so null is returned
                // when every polyline is culled.
                if (geometry == null)
                    geometry = new System.Windows.Media.PathGeometry();

                var polyLineSegment = new System.Windows.Media.PolyLineSegment() { Points = pointCollection };
                var pathFigure = new System.Windows.Media.PathFigure();
                pathFigure.IsFilled = true;
                pathFigure.IsClosed = true;
                // IsClosed joins the last point back to StartPoint, so the ring does not need to
                // repeat its first point.
                pathFigure.StartPoint = pointCollection[0];
                pathFigure.Segments.Add(polyLineSegment);
                geometry.Figures.Add(pathFigure);
                // text blocks
                if (renderTextBlocks && PolygonUtil.GetPolygonArea(pointCollection) > this.Layer.MinimumLabelArea)
                {
                    var polygonBounds = PointCollectionUtil.GetBounds(pointCollection);
                    bool shouldAddTextBlock = this.ShouldAddTextBlock(pointCollection, pointsData, index, polygonBounds, allowDuplicates);
                    if (shouldAddTextBlock)
                    {
                        textBlocksOrigins[consideredPointsCount] = PolygonUtil.GetPolygonCentroid(pointCollection);
                        consideredPointsCount++;
                    }
                    pointsData[index] = new Tuple<PointCollection, Rect>(pointCollection, polygonBounds);                    
                    index++;
                }              
            }

            // Called even when the count is zero, in which case all existing labels are removed.
            if (renderTextBlocks)
                RefreshTextBlocks(textBlocksOrigins, consideredPointsCount, isFullRender);
            return geometry;
        }              

        /// <summary>
        /// Returns false when an earlier polygon, whose bounds meet this one, holds every one of
        /// its points. Only earlier entries are checked, so an inner polygon listed before its
        /// container still gets a label. Example: polygon 2 lying wholly inside polygon 0 gets no
        /// label unless duplicates are allowed.
        /// </summary>
        private bool ShouldAddTextBlock(PointCollection pointCollection, Tuple<PointCollection, Rect>[] pointsData, int index, Rect polygonBounds, bool allowDuplicates)
        {
            bool shouldAddTextBlock = true;
            if (!allowDuplicates)
            {
                for (int i = 0; i < index; i++)
                {
                    var bounds = pointsData[i].Item2;
                    // The bounds test runs first, so the point-by-point check runs only for
                    // polygons that can overlap.
                    if (PolygonUtil.RectIntersectsRect(polygonBounds, bounds))
                    {
                        bool holdsEntirely = true;
                        // check if the previous polygon holds the current point collection completely
                        foreach (var point in pointCollection)
                        {
                            if (!PolygonUtil.PolygonHoldsPoint(pointsData[i].Item1, point, bounds))
                            {
                                holdsEntirely = false;
                                break;
                            }
                        }
                        if (holdsEntirely)
                        {
                            // skip the text block of the current point collection
                            shouldAddTextBlock = false;
                            break;
                        }
                    }
                }
            }
            return shouldAddTextBlock;
        }

        /// <summary>
        /// Returns a flattened collection of points that define the element.
        /// </summary>
        private IEnumerable<PointCollection> GetPointCollection()
        {
            // Converts the stroke thickness to world units using the current viewport scale.
            // Example: thickness 2 at scale 4 inflates the clip rect by 0.5 on each side, which
            // keeps polylines whose stroke reaches into it.
            double strokeThickness = this.ActualStrokeThickness / this.GetCurrentViewportScale();
            Rect clipRect = this.Layer.ClipRect;
            // Rect is a value type, so inflating it changes only this local copy, not
            // Layer.ClipRect.
            clipRect.Inflate(strokeThickness, strokeThickness);

            // Calculate a low-error flattening
            double flatteningError = 0.25 / this.Layer.ViewportScale;

            for (int index = 0; index < this.Polylines.Count; index++)
            {
                MapPolyline polyline = this.Polylines[index];
                Rect polylineBounds = PointCollectionUtil.GetBounds(polyline);

                // Check resolution first, so non-clipped low res elements do not consume
                // much CPU time.
                if (Synetors.RectUtil.GetArea(polylineBounds) < this.Layer.Resolution)
                    continue;

                // Clipping happens only for elements whose cull flag is Clipped; other elements
                // are flattened whole.
                if (this.CullFlag == MapCullFlag.Clipped)
                {
                    // Skip if clip region and point bounds do not intersect.
                    if (!clipRect.IntersectsWith(polylineBounds))
                        continue;

                    // Clip polyline only if it is not already contained by the clip rect.
                    if (!clipRect.Contains(polylineBounds))
                    {
                        // Clipping writes into a new polyline, so the one stored in Polylines
                        // stays unchanged.
                        var clippedPolyline = new MapPolyline();
                        PolygonUtil.ClipPolygonTo(polyline, clippedPolyline, polylineBounds, clipRect);
                        polyline = clippedPolyline;
                    }
                }

                // Area is measured again after clipping, because clipping can shrink a polygon
                // below the resolution.
                double ps = PolygonUtil.GetPolygonArea(polyline);

                // Skip polylines whose area is below the resolution.
                if (ps < this.Layer.Resolution)
                    continue;

                // A fresh collection is made for each polygon, because GetGeometry hands it
                // unchanged to a PolyLineSegment and to the label pass.
                var result = new PointCollection();
                // The flattening error, 0.25 / Layer.ViewportScale, is in world units; at
                // ViewportScale 2 it is 0.125.
                FlattenUtil.FlattenTo(polyline, result, flatteningError);

                // Skip polylines that flatten to fewer than three points.
                if (result.Count < 3)
                    continue;

                // Results are yielded lazily, so all the clipping and flattening runs again each
                // time the sequence is enumerated.
                yield return result;
            }
        }            

        #region TextBlocks        

        /// <summary>
        /// Matches Visual.TextBlocks to the needed count. A count of zero derenders all blocks, and
        /// a missing array creates every block. A longer array derenders the extras and keeps the
        /// first blocks; a shorter one keeps all of its blocks and adds the rest. Example: with 5
        /// blocks and 3 needed, blocks 3 and 4 are derendered and blocks 0 to 2 get new origins.
        /// </summary>
        private void RefreshTextBlocks(Point[] textBlocksOrigins, int textBlocksNumber, bool isFullRender)
        {
            if (textBlocksNumber > 0)
            {
                if (this.Visual == null)
                {
                    // RenderOverride calls GetGeometry before it creates the visual, so one may
                    // have to be made here.
                    this.Visual = new MapElementVisual();
                }

                if (this.Visual.TextBlocks == null)
                {
                    this.Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    this.AddTextBlocks(isFullRender, textBlocksOrigins, 0, textBlocksNumber);
                }
                else if (this.Visual.TextBlocks.Length > textBlocksNumber)
                {
                    for (int i = textBlocksNumber; i < this.Visual.TextBlocks.Length; i++)
                    {
                        this.DerenderTextBlock(this.Visual.TextBlocks[i]);
                    }
                    var oldTextBlocksCollection = this.Visual.TextBlocks;
                    this.Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    // Copies block references, so the kept blocks are the same objects that are
                    // already rendered.
                    Array.Copy(oldTextBlocksCollection, this.Visual.TextBlocks, textBlocksNumber);
                    this.SetTextBlockOrigins(textBlocksOrigins, textBlocksNumber);
                }
                else if (this.Visual.TextBlocks.Length < textBlocksNumber)
                {
                    var oldTextBlocksCollection = this.Visual.TextBlocks;
                    this.Visual.TextBlocks = new SmartTextBlock[textBlocksNumber];
                    Array.Copy(oldTextBlocksCollection, this.Visual.TextBlocks, oldTextBlocksCollection.Length);
                    // AddTextBlocks also moves the kept blocks below startIndex to their new
                    // origins.
                    this.AddTextBlocks(isFullRender, textBlocksOrigins, oldTextBlocksCollection.Length, textBlocksNumber);
                }
                else
                {
                    this.SetTextBlockOrigins(textBlocksOrigins, textBlocksNumber);
                }
            }
            else
            {
                this.DerenderTextBlocks();
            }
        }

        private void SetTextBlockOrigins(Point[] textBlocksOrigins, int textBlocksNumber)
        {
            for (int i = 0; i < textBlocksNumber; i++)
            {
                this.Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                // Resetting to NearCenter makes placement start again from the new origin.
                this.Visual.TextBlocks[i].SmartPosition = SmartPosition.NearCenter;
            }
        }

        /// <summary>
        /// New blocks get text, styling and a place on the TextCanvas only when isFullRender is
        /// false; on a full render they get an origin alone.
        /// </summary>
        private void AddTextBlocks(bool isFullRender, Point[] textBlocksOrigins, int startIndex, int endIndex)
        {
            string caption = default(string);
            double scale = 0;
            Point distance = default(Point);
            Brush shadowBrush = default(Brush);
            bool addShadow = false;
            if (!isFullRender)
            {
                distance = this.ActualShadowOffset;
                shadowBrush = this.ActualShadowFill;
                caption = Synetors.StringFormatUtil.Format(this.ActualCaption, this, this.ElementPropertyValue);
                // Text is scaled by the inverse of the viewport scale; example: a viewport scale
                // of 4 gives 0.25.
                scale = 1.0 / this.GetCurrentViewportScale();

                // A shadow needs a non-NaN, non-zero offset and a shadow brush whose opacity is
                // not zero.
                addShadow = !double.IsNaN(distance.X) && !double.IsNaN(distance.Y) && (distance.X != 0 || distance.Y != 0) && shadowBrush != null && shadowBrush.Opacity != 0;
            }
            for (int i = 0; i < startIndex; i++)
            {
                this.Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                this.Visual.TextBlocks[i].SmartPosition = SmartPosition.NearCenter;
            }
            for (int i = startIndex; i < endIndex; i++)
            {
                SmartTextBlock stb = new SmartTextBlock();
                this.Visual.TextBlocks[i] = stb;
                this.Visual.TextBlocks[i].Origin = textBlocksOrigins[i];
                if (!isFullRender)
                {
                    stb.Element.Text = caption;
                    stb.Element.IsHitTestVisible = false;
                    stb.Element.FontFamily = this.ActualFontFamily;
                    stb.Element.FontWeight = this.ActualFontWeight;
                    stb.Element.Foreground = this.ActualForeground;
                    stb.Element.FontSize = this.ActualFontSize;
                    this.Layer.TextCanvas.Children.Add(stb.Element);

                    var st = new ScaleTransform();
                    st.ScaleX = st.ScaleY = scale;

                    var size = stb.GetSmartElementSize();
                    // Centering the transform on the text's measured size makes the text shrink or
                    // grow about its middle.
                    st.CenterX = size.Width / 2.0;
                    st.CenterY = size.Height / 2.0;
                    stb.Element.RenderTransform = st;
                    stb.Element.Visibility = this.ActualVisibility;
                    // The text sits 5 above the element's z-index and its shadow 4 above, so the
                    // shadow draws beneath the text.
                    Canvas.SetZIndex(stb.Element, this.ActualZIndex + 5);

                    if (addShadow)
                    {
                        stb.ShadowElement = new TextBlock();
                        stb.ShadowElement.IsHitTestVisible = false;
                        stb.ShadowElement.FontFamily = stb.Element.FontFamily;
                        stb.ShadowElement.FontWeight = stb.Element.FontWeight;
                        stb.ShadowElement.Text = stb.Element.Text;
                        stb.ShadowElement.FontSize = stb.Element.FontSize;
                        // The shadow shares the text's transform object, so both scale together.
                        stb.ShadowElement.RenderTransform = stb.Element.RenderTransform;

                        this.Layer.TextCanvas.Children.Add(stb.ShadowElement);

                        // The shadow offset is scaled like the text; example: offset (8, 4) at
                        // scale 0.25 gives (2, 1).
                        stb.ShadowOffset = new Point { X = distance.X * scale, Y = distance.Y * scale };
                        stb.ShadowElement.Foreground = shadowBrush;
                        stb.ShadowElement.Visibility = this.ActualVisibility;
                        Canvas.SetZIndex(stb.ShadowElement, this.ActualZIndex + 4);
                    }

                    this.Visual.TextBlocks[i].SmartPosition = SmartPosition.NearCenter;
                }
            }
        }

        #endregion TextBlocks 

        /// <summary>
        /// Label origins are computed here only when the layer is not animating. A new Path
        /// replaces Visual.Shape each time, and when nothing survives culling the existing visual
        /// is left as it is.
        /// </summary>
        internal override void RenderOverride()
        {
            Geometry geometry = this.GetGeometry(true, false);
            if (geometry != null)
            {
                if (this.Visual == null)
                {
                    this.Visual = new MapElementVisual();
                }
                this.Visual.Shape = new System.Windows.Shapes.Path() { Data = geometry };
            }
        }
        #endregion SurfaceElement Svg properties
    }
}
