namespace Synetors.Controls.Charts
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
using System.ComponentModel;

    /// <summary>
    /// This is a frame of data that defines the complete visual presentation for a DataAnnotationShapeLayer.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
#pragma warning disable 618
    public class DataAnnotationShapeLayerFrame : AxisAnnotationFrame
#pragma warning restore 618
    {
        /// <summary>
        /// Has the OverlayText Background values.
        /// </summary>
        public System.Collections.Generic.List<Brush> OverlayTextBackground
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText BorderColor values.
        /// </summary>
        public System.Collections.Generic.List<Brush> OverlayTextBorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText BorderThickness values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextBorderThickness
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText BorderRadius values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextBorderRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText Body values.
        /// </summary>
        public System.Collections.Generic.List<Brush> OverlayTextColor
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText location X values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextPositionX
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText location Y values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextPositionY
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText visibility values.
        /// </summary>
        public System.Collections.Generic.List<bool> OverlayTextVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText HorizontalMargin values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextHorizontalMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText VerticalMargin values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextVerticalMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText HorizontalPadding values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextHorizontalPadding
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText VerticalPadding values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextVerticalPadding
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText Angle values.
        /// </summary>
        public System.Collections.Generic.List<double> OverlayTextAngle
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText Size values.
        /// </summary>
        public System.Collections.Generic.List<Size> OverlayTextSize
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText Font values.
        /// </summary>
        public System.Collections.Generic.List<FontInfo> OverlayTextFont
        {
            get;
            set;
        }

        /// <summary>
        /// Has the OverlayText Content values.
        /// </summary>
        public System.Collections.Generic.List<string> OverlayTextContent
        {
            get;
            set;
        }

        /// <summary>
        /// Has the X Axis Labels for the shapes in the view.
        /// </summary>
        public System.Collections.Generic.List<string> XAxisLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Has the Y Axis Labels for the shapes in the view.
        /// </summary>
        public System.Collections.Generic.List<string> YAxisLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Has the positions for all the shape points.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Point>> ShapePositions
        {
            // Each shape has its own list of points, and the lengths of those lists may differ.
            get;
            set;
        }

        /// <summary>
        /// Has the shape closed values.
        /// </summary>
        public System.Collections.Generic.List<bool> ShapeClosed
        {
            get;
            set;
        }

        /// <summary>
        /// Has the shape visibility values.
        /// </summary>
        public System.Collections.Generic.List<bool> ShapeVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Has the shape stroke thickness values.
        /// </summary>
        public System.Collections.Generic.List<double> ShapeThickness
        {
            get;
            set;
        }

        /// <summary>
        /// Has the shape stroke color values.
        /// </summary>
        public System.Collections.Generic.List<Brush> ShapeOutlines
        {
            get;
            set;
        }

        /// <summary>
        /// Has the shape brush values.
        /// </summary>
        public System.Collections.Generic.List<Brush> ShapeBrushes
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DataAnnotationShapeLayerFrame()
        {
            this.ShapePositions = new System.Collections.Generic.List<System.Collections.Generic.List<Point>>();
            this.ShapeClosed = new System.Collections.Generic.List<bool>();
            this.ShapeVisible = new System.Collections.Generic.List<bool>();
            this.ShapeThickness = new System.Collections.Generic.List<double>();
            this.ShapeOutlines = new System.Collections.Generic.List<Brush>();
            this.ShapeBrushes = new System.Collections.Generic.List<Brush>();
            this.XAxisLabel = new System.Collections.Generic.List<string>();
            this.YAxisLabel = new System.Collections.Generic.List<string>();

            this.OverlayTextFont = new System.Collections.Generic.List<FontInfo>();
            this.OverlayTextColor = new System.Collections.Generic.List<Brush>();
            this.OverlayTextBackground = new System.Collections.Generic.List<Brush>();
            this.OverlayTextBorderColor = new System.Collections.Generic.List<Brush>();
            this.OverlayTextBorderRadius = new System.Collections.Generic.List<double>();
            this.OverlayTextBorderThickness = new System.Collections.Generic.List<double>();
            this.OverlayTextHorizontalMargin = new System.Collections.Generic.List<double>();
            this.OverlayTextHorizontalPadding = new System.Collections.Generic.List<double>();
            this.OverlayTextVerticalPadding = new System.Collections.Generic.List<double>();
            this.OverlayTextVerticalMargin = new System.Collections.Generic.List<double>();
            this.OverlayTextAngle = new System.Collections.Generic.List<double>();
            this.OverlayTextVisible = new System.Collections.Generic.List<bool>();
            this.OverlayTextPositionX = new System.Collections.Generic.List<double>();
            this.OverlayTextPositionY = new System.Collections.Generic.List<double>();
            this.OverlayTextContent = new System.Collections.Generic.List<string>();
            this.OverlayTextSize = new System.Collections.Generic.List<Size>();
        }

        /// <summary>
        /// Clears the frame.
        /// </summary>
        public void Clear()
        {
            this.ShapePositions.Clear();
            this.ShapeClosed.Clear();
            this.ShapeVisible.Clear();
            this.ShapeBrushes.Clear();
            this.ShapeOutlines.Clear();
            this.ShapeThickness.Clear();
            this.XAxisLabel.Clear();
            this.YAxisLabel.Clear();
            this.OverlayTextPositionX.Clear();
            this.OverlayTextPositionY.Clear();
            this.OverlayTextColor.Clear();
            this.OverlayTextBackground.Clear();
            this.OverlayTextBorderRadius.Clear();
            this.OverlayTextBorderColor.Clear();
            this.OverlayTextBorderThickness.Clear();
            this.OverlayTextHorizontalMargin.Clear();
            this.OverlayTextHorizontalPadding.Clear();
            this.OverlayTextVerticalPadding.Clear();
            this.OverlayTextVerticalMargin.Clear();
            this.OverlayTextAngle.Clear();
            this.OverlayTextVisible.Clear();
            this.OverlayTextContent.Clear();
            this.OverlayTextSize.Clear();
            this.OverlayTextFont.Clear();

            this.XAxes.Clear();
            this.YAxes.Clear();
            this.XAxisValues.Clear();
            this.YAxisValues.Clear();
            this.XAxisValuePositions.Clear();
            this.YAxisValuePositions.Clear();

            this.XAxisAnnotationBackgrounds.Clear();
            this.XAxisAnnotationBackgroundCornerRadius.Clear();
            this.XAxisAnnotationOutlines.Clear();
            this.XAxisAnnotationPaddingsLeft.Clear();
            this.XAxisAnnotationPaddingsTop.Clear();
            this.XAxisAnnotationPaddingsRight.Clear();
            this.XAxisAnnotationPaddingsBottom.Clear();
            this.XAxisAnnotationStrokeThicknesses.Clear();
            this.XAxisAnnotationTextColors.Clear();
            this.YAxisAnnotationBackgrounds.Clear();
            this.YAxisAnnotationBackgroundCornerRadius.Clear();
            this.YAxisAnnotationOutlines.Clear();
            this.YAxisAnnotationPaddingsLeft.Clear();
            this.YAxisAnnotationPaddingsTop.Clear();
            this.YAxisAnnotationPaddingsRight.Clear();
            this.YAxisAnnotationPaddingsBottom.Clear();
            this.YAxisAnnotationStrokeThicknesses.Clear();
            this.YAxisAnnotationTextColors.Clear();
        }

        /// <summary>
        /// This is called by the animation controller to interpolate this frame with 2 other similar frames.
        /// </summary>
        /// <param name="p">An interpolation factor between 0 and 1.  0 represents the 'min' frame, and 1 represents the 'max' frame.</param>
        /// <param name="min">One frame to interpolate.</param>
        /// <param name="max">Another frame to interpolate.</param>
        public override void Interpolate(float p, Frame min, Frame max)
        {
            // The inherited axis annotation lists are interpolated first. The shape and overlay
            // lists below are handled separately.
            base.Interpolate(p, min, max);
            DataAnnotationShapeLayerFrame minF = (DataAnnotationShapeLayerFrame)min;
            DataAnnotationShapeLayerFrame maxF = (DataAnnotationShapeLayerFrame)max;
            Interpolate(this.ShapeThickness, p, minF.ShapeThickness, maxF.ShapeThickness);
            FrameExtended.Interpolate(this.ShapeBrushes, p, minF.ShapeBrushes, maxF.ShapeBrushes);
            FrameExtended.Interpolate(this.ShapeOutlines, p, minF.ShapeOutlines, maxF.ShapeOutlines);

            Interpolate(this.OverlayTextHorizontalMargin, p, minF.OverlayTextHorizontalMargin, maxF.OverlayTextHorizontalMargin);
            Interpolate(this.OverlayTextHorizontalPadding, p, minF.OverlayTextHorizontalPadding, maxF.OverlayTextHorizontalPadding);
            Interpolate(this.OverlayTextVerticalPadding, p, minF.OverlayTextVerticalPadding, maxF.OverlayTextVerticalPadding);
            Interpolate(this.OverlayTextVerticalMargin, p, minF.OverlayTextVerticalMargin, maxF.OverlayTextVerticalMargin);
            Interpolate(this.OverlayTextAngle, p, minF.OverlayTextAngle, maxF.OverlayTextAngle);
            Interpolate(this.OverlayTextPositionX, p, minF.OverlayTextPositionX, maxF.OverlayTextPositionX);
            Interpolate(this.OverlayTextPositionY, p, minF.OverlayTextPositionY, maxF.OverlayTextPositionY);
            Interpolate(this.OverlayTextBorderThickness, p, minF.OverlayTextBorderThickness, maxF.OverlayTextBorderThickness);
            Interpolate(this.OverlayTextBorderRadius, p, minF.OverlayTextBorderRadius, maxF.OverlayTextBorderRadius);
            FrameExtended.Interpolate(this.OverlayTextColor, p, minF.OverlayTextColor, maxF.OverlayTextColor);
            FrameExtended.Interpolate(this.OverlayTextBackground, p, minF.OverlayTextBackground, maxF.OverlayTextBackground);
            FrameExtended.Interpolate(this.OverlayTextBorderColor, p, minF.OverlayTextBorderColor, maxF.OverlayTextBorderColor);
            // Fonts are blended item by item into a list owned by this frame.
            System.Collections.Generic.List<FontInfo> fonts = new System.Collections.Generic.List<FontInfo>();
            for (int i = 0; i < maxF.OverlayTextFont.Count; i++)
            {
                FontInfo previous = i < minF.OverlayTextFont.Count ? minF.OverlayTextFont[i] : maxF.OverlayTextFont[i];
                fonts.Add(this.InterpolateFont(p, previous, maxF.OverlayTextFont[i]));
            }
            this.OverlayTextFont = fonts;
        }

        private FontInfo InterpolateFont(double p, FontInfo previous, FontInfo next)
        {
            FontInfo f = new FontInfo();
            Synetors.FontUtil.InterpolateFont(f, p, previous, next);
            return f;
        }
    }
}
