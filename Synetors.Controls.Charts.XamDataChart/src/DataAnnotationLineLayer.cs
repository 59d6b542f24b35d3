/*
 * Draws each data item as a line segment from a start point to an end point, with a label at its
 * midpoint. GenerateAnnotationShape reads the start and end coordinates and the start, end and
 * center label texts for one index. It fills a missing coordinate from the opposite end and
 * computes the midpoint. It then stores two shape points, which carry the start and end label
 * styling and display modes, and one center label point in that index's annotation entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A series which draws lines from one point to another point.
    /// </summary>
    public class DataAnnotationLineLayer : DataAnnotationPointLayer
    {
        #region Constructor

        /// <summary>
        /// Instantiates the <see cref="Synetors.Controls.Charts.DataAnnotationLineLayer"/> class.
        /// </summary>
        public DataAnnotationLineLayer()
            : base()
        {
            // Selects this type's own default style rather than the base layer's.
            this.DefaultStyleKey = typeof(DataAnnotationLineLayer);
        }

        #endregion Constructor

        #region Methods

        #region CreateCloneInstance

        /// <summary>
        /// Returns a new instance of <see cref="Synetors.Controls.Charts.DataAnnotationLineLayer"/>.
        /// </summary>
        /// <returns>
        /// The new instance that was created.
        /// </returns>
        protected override Series CreateCloneInstance()
        {
            // Clones get a fresh line layer, so a copied series keeps the unfilled line behavior.
            return new DataAnnotationLineLayer();
        }

        #endregion CreateCloneInstance

        #endregion Methods

        #region Properties
        /// <summary>
        /// Reports that this layer's shape is an open line, not a filled area.
        /// </summary>
        internal override bool ShapeAnnotationIsFilled
        {
            get
            {
                return false;
            }
        }

        #endregion Properties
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
            // Fresh lists on every call keep points from piling up when the shape is generated
            // again for the same index.
            annotation.LabelPoints = new System.Collections.Generic.List<DataAnnotationInfo>();

            // find annotation values
            annotation.CenterLabelX = GetLabelAt(index, CenterLabelXColumn);
            annotation.CenterLabelY = GetLabelAt(index, CenterLabelYColumn);

            // Label texts are read per index from their columns and stored on the entry, where the
            // label points below pick them up.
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
                // A missing coordinate borrows the other end's value. For example, start (NaN, 5)
                // and end (10, NaN) become start (10, 5) and end (10, 5), a single point. If both
                // ends are missing, the value stays NaN.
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
            // Midpoint as start plus half the span. For example, start Y 2 and end Y 10 give 2 + 8
            // / 2 = 6.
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
                
                ShapePointX = annotation.ShapeStart.X,
                ShapePointY = annotation.ShapeStart.Y,

                DataLabelX = annotation.StartLabelX,
                DataLabelY = annotation.StartLabelY,

                DataValueX = annotation.ShapeStart.X,
                DataValueY = annotation.ShapeStart.Y,

                XAxisDisplayMode = ResolveValueMode(this.StartLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.StartLabelYDisplayMode, yIsBreadthAxis)
            });

            // The start and end entries go into ShapePoints, not LabelPoints, so the two line ends
            // carry their own label text, colors and display modes. LabelPoints holds only the
            // center label.
            annotation.ShapePoints.Add(new DataAnnotationInfo()
            {
                IsEndLabel = true,
                TextColor = EndLabelTextColor,
                Background = EndLabelBackground,
                BorderColor = EndLabelBorderColor,
                ShapePointX = annotation.ShapeEnd.X,
                ShapePointY = annotation.ShapeEnd.Y,

                DataLabelX = annotation.EndLabelX,
                DataLabelY = annotation.EndLabelY,

                DataValueX = annotation.ShapeEnd.X,
                DataValueY = annotation.ShapeEnd.Y,

                XAxisDisplayMode = ResolveValueMode(this.EndLabelXDisplayMode, xIsBreadthAxis),
                YAxisDisplayMode = ResolveValueMode(this.EndLabelYDisplayMode, yIsBreadthAxis)
            });

            // generate the labels
            DataAnnotationDisplayMode centerXDisplayMode = ResolveCenterMode(CenterLabelXDisplayMode, xIsBreadthAxis, annotation.CenterLabelX);
            // Center display modes also take the center label text into account, not just the
            // configured mode and the breadth flag.
            DataAnnotationDisplayMode centerYDisplayMode = ResolveCenterMode(CenterLabelYDisplayMode, yIsBreadthAxis, annotation.CenterLabelY);

            // The single label point sits at the computed midpoint and shows the midpoint's
            // values.
            annotation.LabelPoints.Add(new DataAnnotationInfo()
            {
                IsCenterLabel = true,
                TextColor = CenterLabelTextColor,
                Background = CenterLabelBackground,
                BorderColor = CenterLabelBorderColor,
                ShapePointX = annotation.ShapeCenter.X,
                ShapePointY = annotation.ShapeCenter.Y,

                DataLabelX = annotation.CenterLabelX,
                DataLabelY = annotation.CenterLabelY,

                DataValueX = annotation.ShapeCenter.X,
                DataValueY = annotation.ShapeCenter.Y,

                XAxisDisplayMode = centerXDisplayMode,
                YAxisDisplayMode = centerYDisplayMode
            });
        }

        #endregion GenerateAnnotationShape

        #endregion Overrides
    }
}
