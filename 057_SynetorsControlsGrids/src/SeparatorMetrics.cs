using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Size of the item the separator is drawn next to, filled in when the separator is arranged.
    /// Both values default to 0.0, because the metadata is null.
    /// </summary>
    public class SeparatorMetrics : DependencyObject
    {
        #region Dependency properties

        /// <summary>
        /// Identifies the Width dependency property.
        /// </summary>
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(SeparatorMetrics), null);

        /// <summary>
        /// Identifies the Height dependency property.
        /// </summary>
        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.Register("Height", typeof(double), typeof(SeparatorMetrics), null);

        #endregion //Dependency properties
        
        #region Properties
        #region Width

        /// <summary>
        /// Returns or sets the width associated with the separator.
        /// </summary>
        public double Width
        {
            get
            {
                return (double)this.GetValue(WidthProperty);
            }
            set
            {
                this.SetValue(WidthProperty, value);
            }
        }

        #endregion //Width
        #region Height

        /// <summary>
        /// Returns or sets the height associated with the separator.
        /// </summary>
        public double Height
        {
            get
            {
                return (double)this.GetValue(HeightProperty);
            }
            set
            {
                this.SetValue(HeightProperty, value);
            }
        }

        #endregion //Height
        #endregion //Properties	

    }
}
