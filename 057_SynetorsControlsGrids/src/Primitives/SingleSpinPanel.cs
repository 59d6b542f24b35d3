using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// A panel class that is used as a child of a <see cref="PivotGridColumnHeadersPresenter"/> to rotate the header 
    /// items on 90 degrees or any other angle specified in the <see cref="Angle"/> property.
    /// </summary>
    public class SingleSpinPanel : Panel
    {
        #region Angle

        /// <summary>
        /// Gets or sets the angle in degrees that child UIElements are rotated.
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// Identifies the Angle dependency property. 
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(SingleSpinPanel), new PropertyMetadata(OnAngleChanged));

        private static void OnAngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SingleSpinPanel panel = (SingleSpinPanel)d;
            // Angle changes the desired size, so measure must run again, not only render.
            panel.InvalidateMeasure();
        }
        #endregion // Angle

        #region OnApplyRotateTransform

        /// <summary>
        /// Invoked when need to apply RotateTransform of the child element.
        /// </summary>
        /// <param name="element">The child element that needs the rotate transform applied to.</param>
        protected virtual void OnApplyRotateTransform(UIElement element)
        {
            // An existing RotateTransform is reused; any other RenderTransform on the child is
            // replaced.
            RotateTransform rotateTransform = element.RenderTransform as RotateTransform;
            if ( rotateTransform == null )
            {
                rotateTransform = new RotateTransform();
                element.RenderTransform = rotateTransform;
            }

            rotateTransform.Angle = this.Angle;            
        }

		#endregion OnApplyRotateTransform	

        #region MeasureOverride

        /// <summary>
        /// Measure the child .
        /// </summary>
        /// <param name="availableSize">Specifies the available to use layout size that 
        /// parent panel can give to the child.</param>
        /// <returns>Returns the desired size of the current layout element based on its internal 
        /// content.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Children.Count == 0)
                return base.MeasureOverride(availableSize);

            // Only the first child is laid out; any further children are never measured or
            // arranged.
            UIElement child = this.Children[0];

            // Measure child
            child.Measure(availableSize);
            
            // The rotation is a RenderTransform, which layout ignores, so the rotated bounding box
            // is computed below.
            OnApplyRotateTransform(child);

            // Return the appropriate value
            Size desired = child.DesiredSize;
            if (this.Angle != 0)
            {
                double angle = this.Angle;
                double theta = ToRadians(ref angle);
                // A w×h box rotated by θ has width = w|cos θ| + h|sin θ| and height = w|sin θ| +
                // h|cos θ|. E.g. 100×20 at 90° gives 20×100, and at 45° about 84.9×84.9.
                double calculatedWidth = child.DesiredSize.Width * Math.Abs(Math.Cos(theta)) + child.DesiredSize.Height * Math.Abs(Math.Cos(Math.PI/2 - theta));
                double calculatedHeight = child.DesiredSize.Width * Math.Abs(Math.Sin(theta)) + child.DesiredSize.Height * Math.Abs(Math.Sin(Math.PI/2 - theta));
                desired = new Size(Math.Abs(calculatedWidth), Math.Abs(calculatedHeight));
            }
            return desired;
        }

        #endregion // MeasureOverride

        #region ArrangeOverride

        /// <summary>
        /// Arrange the child.
        /// </summary>
        /// <param name="finalSize">Specifies the size that parent panel wants to use for arranging the child.</param>
        /// <returns>The size that the panel determines it needs during layout, based on its calculations of child element sizes.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Children.Count == 0)
                return base.ArrangeOverride(finalSize);

            UIElement child = this.Children[0];
            if (child == null)
                return base.ArrangeOverride(finalSize);

            // Arrange the child
            double measureWidth = Math.Min(child.DesiredSize.Width, finalSize.Width);
            // At angle 0 the reported size is capped to finalSize. When rotated, the full bounding
            // box is returned instead.
            double measureHeight = Math.Min(child.DesiredSize.Height, finalSize.Height);

            Size measured = new Size(measureWidth, measureHeight);

            double offsetX = 0;
            double offsetY = 0;

            if (this.Angle != 0)
            {
                double angle = this.Angle;
                double theta = ToRadians(ref angle);
                double calculatedWidth = child.DesiredSize.Width * Math.Abs(Math.Cos(theta)) + child.DesiredSize.Height * Math.Abs(Math.Cos(Math.PI/2 - theta));
                double calculatedHeight = child.DesiredSize.Width * Math.Abs(Math.Sin(theta)) + child.DesiredSize.Height * Math.Abs(Math.Sin(Math.PI/2 - theta));

                // ToRadians has normalized angle to [0, 360). The transform pivots on the child's
                // top-left corner, so each quadrant shifts the child back into the box. E.g.
                // 100×20 at 90°: offsetX 20, offsetY 0.
                if (angle <= 90)
                {
                    offsetX = (child.DesiredSize.Height * Math.Cos(Math.PI/2 - theta));
                }
                else if (angle <= 180)
                {
                    offsetX = calculatedWidth;
                    offsetY = child.DesiredSize.Height * Math.Abs(Math.Sin(Math.PI/2 - theta));
                }
                else if (angle <= 270)
                {
                    offsetX = child.DesiredSize.Width * Math.Abs(Math.Cos(theta));
                    offsetY = calculatedHeight;
                }
                else
                {
                    offsetY = child.DesiredSize.Width * Math.Abs(Math.Sin(theta));
                }

                measured = new Size(Math.Abs(calculatedWidth), Math.Abs(calculatedHeight));
            }

            // The child is arranged at its unrotated desired size; only the offset places it.
            child.Arrange(new Rect(offsetX, offsetY, child.DesiredSize.Width, child.DesiredSize.Height));
            return new Size(measured.Width, measured.Height);
        }
        #endregion // ArrangeOverride

        #region Private Members

        private double ToRadians(ref double angle)
        {
            // Normalizes into [0, 360) and writes the result back through ref for the quadrant
            // tests. E.g. −90 becomes 270; a multiple of 360 leaves angle unchanged and gives 0
            // radians.
            double remainder = angle % 360;
            if (remainder != 0)
            {
                if (remainder < 0)
                    remainder += 360;
                angle = remainder;
            }

            return remainder * Math.PI / 180;
        }
        #endregion // Private Members		
    }
}
