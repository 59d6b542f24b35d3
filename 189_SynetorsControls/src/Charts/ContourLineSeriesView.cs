namespace Synetors.Controls.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Synetors.Controls.Charts.Util;
    using Synetors.Collections;

    /// <summary>
    /// A view which displays the ContourLineSeries data.
    /// </summary>
    internal class ContourLineSeriesView : SeriesView
    {
        /// <summary>
        /// Gets or sets a pool containing all the Path objects used by this View.
        /// </summary>
        private Synetors.Pool<Path> Paths { get; set; }

        private ContourLineSeries ContourLineModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the ContourLineSeriesView class.
        /// </summary>
        /// <param name="model">The data series associated with this View.</param>
        public ContourLineSeriesView(ContourLineSeries model) : base(model)
        {
            ContourLineModel = model;

            // The pool recycles Path elements across renders. Setting Count activates or
            // deactivates paths so that exactly that many are on the canvas.
            Paths = new Synetors.Pool<Path>() 
            {
                Create = PathCreate,
                Destroy = PathDestroy,
                Activate = PathActivate,
                Disactivate = PathDeactivate,
            };
        }

        /// <summary>
        /// Creates a new polyline instance.
        /// </summary>
        /// <returns>A new instantiated or recycled object.</returns>
        Path PathCreate()
        {
            // Every stroke setting is bound to the series, so style changes reach existing paths
            // without a rebuild. Only Stroke and Data are set per contour in ApplyVisuals.
            Path interiorLine = new Path() 
            {
                DataContext = new DataContext() { Series = Model }
            };
            interiorLine.SetBinding(Path.StrokeProperty, new Binding("ActualOutline") { Source = Model, });
            interiorLine.SetBinding(Path.StrokeThicknessProperty, new Binding("Thickness") { Source = Model, });
            // The dash array goes through DoubleCollectionDuplicator so that each path gets its
            // own collection rather than sharing the series' instance.
            interiorLine.SetBinding(Path.StrokeDashArrayProperty, new Binding("DashArray") { Source = Model, Converter = new DoubleCollectionDuplicator() });
            interiorLine.SetBinding(Path.StrokeDashCapProperty, new Binding("DashCap") { Source = Model, });
            interiorLine.SetBinding(Path.StrokeStartLineCapProperty, new Binding("StartCap") { Source = Model, });
            interiorLine.SetBinding(Path.StrokeEndLineCapProperty, new Binding("EndCap") { Source = Model, });
            interiorLine.SetBinding(Path.StrokeMiterLimitProperty, new Binding("MiterLimit") { Source = Model, });
            interiorLine.SetBinding(Path.StrokeLineJoinProperty, new Binding("LineJoin") { Source = Model, });

            return interiorLine;
        }

        /// <summary>
        /// Attaches the line to the visual tree.
        /// </summary>
        /// <param name="pth">An activated object.</param>
        void PathActivate(Path pth)
        {
            // Detaching first keeps a recycled path from being added to a second parent, which WPF
            // rejects with an exception.
            pth.Detach();
            RootCanvas.Children.Add(pth);
        }

        /// <summary>
        /// Detaches the line from the visual tree.
        /// </summary>
        /// <param name="pth">A disactivated object.</param>
        void PathDeactivate(Path pth)
        {
            if (pth.Parent is Panel)
                RootCanvas.Children.Remove(pth);
        }

        /// <summary>
        /// Performs independent cleanup of the path.
        /// </summary>
        /// <param name="pth">A destroyed object.</param>
        void PathDestroy(Path pth)
        {
            // Clearing the bindings releases each destroyed path's hold on the series.
            pth.ClearValue(Shape.StrokeProperty);
            pth.ClearValue(Shape.StrokeThicknessProperty);
            pth.ClearValue(Shape.StrokeDashArrayProperty);
            pth.ClearValue(Shape.StrokeDashCapProperty);
            pth.ClearValue(Shape.StrokeStartLineCapProperty);
            pth.ClearValue(Shape.StrokeEndLineCapProperty);
            pth.ClearValue(Shape.StrokeMiterLimitProperty);
            pth.ClearValue(Shape.StrokeLineJoinProperty);
        }

        /// <summary>
        /// Applies the visual settings provided by the contouring algorithm to the new paths.
        /// </summary>
        /// <param name="contours">A list of contours where each value cotains a complete list of contour lines which consist in a list of X and Y coordinates.</param>
        /// <param name="contourValues">An array of contour values for the corresponding contours in the contours collection.</param>
        internal void ApplyVisuals(List<List<List<Point>>> contours, double[] contourValues)
        {
            // The index advances once per contour value, so contours and contourValues must be
            // parallel and contours must hold at least as many entries as there are values.
            int index = 0;

            //loop through the contour values
            for(int i = 0; i < contourValues.Length; i++)
            {
                var contourValue = contourValues[i];

                //get the contour lines
                var contour = contours[index];

                //convert the lines to pathgeometry
                PathGeometry geometry = new PathGeometry();
                foreach(var lineSegments in contour)
                {
                    // An empty line has no start point, so it is skipped rather than making a
                    // figure.
                    if(lineSegments.Count != 0)
                    {
                        PointCollection lineSegmentsCollection = PointCollectionUtil.ToPointCollection(lineSegments);

                        PathFigure figure = new PathFigure()
                        {
                            IsClosed = false,
                            IsFilled = false,
                            StartPoint = lineSegmentsCollection[0]
                        };
                        figure.Segments.Add(new PolyLineSegment()
                        {
                            Points = lineSegmentsCollection
                        });

                        geometry.Figures.Add(figure);
                    }
                }

                //apply the pathgeometry to the next path
                Paths[index].Data = geometry;

                // The contour value is exposed as the path's DataContext item, for example for
                // tooltips.
                if(Paths[index].DataContext != null)
                {
                    ((DataContext)Paths[index].DataContext).Item = contourValue;
                }

                //if we have a scale apply its brush to the contour line Path
                if (ContourLineModel.FillScale != null)
                {
                    Brush stroke = ContourLineModel.FillScale.GetBrushByValue(contourValue, ContourLineModel.ValueColumn);
                    // When the scale returns no brush for this value, the series brush is used so
                    // the line is still visible.
                    if(stroke == null)
                    {
                        stroke = Model.ActualBrush;
                    }
                    Paths[index].Stroke = stroke;
                }
                else
                {
                    //otherwise apply the brush from the model
                    Paths[index].Stroke = Model.ActualBrush;
                }

                index++;
            }

            // Trimming the pool to the number of contours removes paths left over from an earlier
            // render that had more contour values.
            Paths.Count = index;
        }

        /// <summary>
        /// Removes the contour lines from the rendering canvas
        /// </summary>
        internal void ClearContours(bool wipeClean)
        {
            // The wipeClean argument does not change anything; all paths are always released.
            Paths.Count = 0;
        }
    }
}
