using System.Windows.Controls;
using System.Windows;
namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents a textblock that writes the text vertically (90% rotation) by default. 
    /// </summary>
    public class VerticalTextBlock : ContentControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalTextBlock"/> class.
        /// </summary>
        public VerticalTextBlock()
        {
            // Points the theme lookup at this type's own style instead of the ContentControl
            // style.
            DefaultStyleKey = typeof(VerticalTextBlock);
            // Keeps Tab navigation from stopping on the header text.
            IsTabStop = false;
        } 
        #endregion //Constructors

        #region Angle

        /// <summary>
        /// Gets or sets the rotation angle of the textblock.
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="Angle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(VerticalTextBlock), new PropertyMetadata(0d));
        #endregion // Angle
    }
}
