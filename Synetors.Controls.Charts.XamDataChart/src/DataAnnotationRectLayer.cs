/*
 * Draws each data item as an axis-aligned rectangle whose opposite corners are the item's start
 * and end coordinates, with a label at its center. GenerateAnnotationShape reads the coordinates
 * and label texts for one index and fills a missing coordinate from the opposite corner. It then
 * computes the center and stores four corner points in perimeter order, plus one center label
 * point, in that index's annotation entry. Start and end label styling rides on the first and
 * third corners, while the other two corners carry only a position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A series which draws rectangles from a centered data item with a start and end offset value.
    /// </summary>
    public class DataAnnotationRectLayer : DataAnnotationPointLayer
    {
        #region Constructor

        /// <summary>
        /// Instantiates the <see cref="Synetors.Controls.Charts.DataAnnotationRectLayer"/> class.
        /// </summary>
        public DataAnnotationRectLayer()
            : base()
        {
            // Selects this type's own default style rather than the base layer's.
            this.DefaultStyleKey = typeof(DataAnnotationRectLayer);
        }

        #endregion Constructor

        #region Methods

        #region CreateCloneInstance

        /// <summary>
        /// Returns a new instance of <see cref="Synetors.Controls.Charts.DataAnnotationRectLayer"/>.
        /// </summary>
        /// <returns>
        /// The new instance that was created.
        /// </returns>
        protected override Series CreateCloneInstance()
        {
            // Clones get a fresh rectangle layer of the same type.
            return new DataAnnotationRectLayer();
        }

        #endregion CreateCloneInstance

        #endregion Methods

        #region Overrides

        #region GenerateAnnotationShape

        /// <summary>
        /// Generates the internal points and text for the data annotation box side the the series.
        /// </summary>
        /// <param name="index">
        /// The index of the data point to use.
        /// </param>
        protected override void GenerateAnnotationShape(int index)
        {
            // Returns before touching the entry, so an invalid index keeps whatever lists it
            // already held.
            if(IsValidAnnotationAt(index) == false)
            {
                return;
            }

            var annotation = _dataAnnotations[index];

            // determine collections for point data
            annotation.ShapePoints = new System.Collections.Generic.List<DataAnnotationInfo>();
            // Fresh lists on every call keep corners from piling up when the shape is generated
            // again for the same index.
            annotation.LabelPoints = new System.Collections.Generic.List<DataAnnotationInfo>();

            // find annotation values
            annotation.CenterLabelX = GetLabelAt(index, CenterLabelXColumn);
            annotation.CenterLabelY = GetLabelAt(index, CenterLabelYColumn);

            // Label texts are read per index from their columns and stored on the entry, where the
            // labeled corners and the center label pick them up.
            annotation.StartLabelX = GetLabelAt(index, StartLabelXColumn);
            annotation.StartLabelY = GetLabelAt(index, StartLabelYColumn);
            annotation.EndLabelX = GetLabelAt(index, EndLabelXColumn);
            annotation.EndLabelY = GetLabelAt(index, EndLabelYColumn);

            // Each coordinate is read through its own column along with the axis for that
            // dimension.
            annotation.ShapeStartX = GetValueAt(index, StartValueXColumn, XAxis);
            annotation.ShapeStartY = GetValueAt(index, StartValueYColumn, YAxis);

            annotation.ShapeEndX = GetValueAt(index, EndValueXColumn, XAxis);
            annotation.ShapeEndY = GetValueAt(index, EndValueYColumn, YAxis);

            // re-route missing values back to start/end
            if (double.IsNaN(annotation.ShapeStartX))
            {
                // A missing coordinate borrows the opposite corner's value. For example, start
                // (NaN, 2) and end (4, 6) become start (4, 2), which collapses the rectangle to a
                // vertical segment at X 4. If both values are missing, the value stays NaN.
                annotation.ShapeStartX = annotation.ShapeEndX;
            }
            if (double.IsNaN(annotation.ShapeStartY))
            {
                annotation.ShapeStartY = annotation.ShapeEndY;
            }

            if (double.IsNaN(annotation.ShapeEndX))
            {
                // This runs after the start fallback, so end can only borrow a value that was
                // already present or is itself still NaN.
                annotation.ShapeEndX = annotation.ShapeStartX;
            }
            if (double.IsNaN(annotation.ShapeEndY))
            {
                annotation.ShapeEndY = annotation.ShapeStartY;
            }

            // calculte center
            annotation.ShapeCenterX = annotation.ShapeStartX + (annotation.ShapeEndX - annotation.ShapeStartX) / 2;
            // Center as start plus half the span. For example, start (1, 2) and end (4, 6) give
            // (2.5, 4).
            annotation.ShapeCenterY = annotation.ShapeStartY + (annotation.ShapeEndY - annotation.ShapeStartY) / 2;

            // resolve axis
            bool xIsBreadthAxis = TargetAxis != null && TargetAxis != this.XAxis;
            // With no TargetAxis both flags are false. A TargetAxis equal to XAxis marks only Y,
            // one equal to YAxis marks only X, and any other axis marks both.
            bool yIsBreadthAxis = TargetAxis != null && TargetAxis != this.YAxis;

            // generate the shape
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                IsStartLabel = true,
                TextColor = StartLabelTextColor,
                Background = StartLabelBackground,
                BorderColor = StartLabelBorderColor,

                ShapePointX = annotation.ShapeStartX,
                ShapePointY = annotation.ShapeStartY,

                DataLabelX = annotation.StartLabelX,
                DataLabelY = annotation.StartLabelY,

                DataValueX = annotation.ShapeStartX,
                DataValueY = annotation.ShapeStartY,

                XAxisDisplayMode = ResolveValueMode(this.StartLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.StartLabelYDisplayMode, yIsBreadthAxis)
            });

            // The second corner mixes start X with end Y. With start (1, 2) and end (4, 6), the
            // four corners run (1, 2), (1, 6), (4, 6), (4, 2), tracing the outline in order.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeStartX,
                ShapePointY = annotation.ShapeEndY
            });

            // The third corner is the end point itself, so it carries the end label's text, colors
            // and display modes.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                IsEndLabel = true,
                TextColor = EndLabelTextColor,
                Background = EndLabelBackground,
                BorderColor = EndLabelBorderColor,
                ShapePointX = annotation.ShapeEndX,
                ShapePointY = annotation.ShapeEndY,

                DataLabelX = annotation.EndLabelX,
                DataLabelY = annotation.EndLabelY,

                DataValueX = annotation.ShapeEndX,
                DataValueY = annotation.ShapeEndY,

                XAxisDisplayMode = ResolveValueMode(this.EndLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.EndLabelYDisplayMode, yIsBreadthAxis)
            });

            // The fourth corner closes the outline back toward the start, so changing the
            // insertion order would produce a crossed shape instead of a rectangle.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                ShapePointX = annotation.ShapeEndX,
                ShapePointY = annotation.ShapeStartY
            });

            // generate the labels
            DataAnnotationDisplayMode centerXDisplayMode = ResolveCenterMode(CenterLabelXDisplayMode, xIsBreadthAxis, annotation.CenterLabelX);
            // Center display modes also take the center label text into account, not just the
            // configured mode and the breadth flag.
            DataAnnotationDisplayMode centerYDisplayMode = ResolveCenterMode(CenterLabelYDisplayMode, yIsBreadthAxis, annotation.CenterLabelY);

            // LabelPoints holds only this center entry, while the start and end labels ride on the
            // corner points above.
            annotation.LabelPoints.Add(new DataAnnotationInfo()
            {
                IsCenterLabel = true,
                TextColor = CenterLabelTextColor,
                Background = CenterLabelBackground,
                BorderColor = CenterLabelBorderColor,
                ShapePointX = annotation.ShapeCenterX,
                ShapePointY = annotation.ShapeCenterY,

                DataLabelX = annotation.CenterLabelX,
                DataLabelY = annotation.CenterLabelY,

                DataValueX = annotation.ShapeCenterX,
                DataValueY = annotation.ShapeCenterY,

                XAxisDisplayMode = centerXDisplayMode,
                YAxisDisplayMode = centerYDisplayMode
            });
        }

        #endregion GenerateAnnotationShape

        #endregion Overrides
    }
}
