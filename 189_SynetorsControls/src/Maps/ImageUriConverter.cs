using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Converter that converts a URI for an image to a BitmapImage.
    ///  </summary>
    public class ImageUriConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ImageUriConverter"/>.
        /// </summary>
        public ImageUriConverter()
        {
        }

        #endregion //Constructor

        #region Methods

        #region Public Methods

        #region IValueConverter Implementation
        /// <summary>
        /// Converts a URI string to a source for a BitmapImage.
        /// </summary>
        /// <param name="value">A <see cref="String"/> that is a reference to a jpg image.</param>
        /// <param name="targetType">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>A frozen <see cref="BitmapImage"/>, or <see cref="DependencyProperty.UnsetValue"/> if the image could not be created.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any failure while building the image, including a null value, is swallowed here and
            // reported as UnsetValue so the binding falls back instead of throwing.
            try
            {
                string relativePath = "";

                relativePath = "pack://application:,,,";

                BitmapImage img = new BitmapImage(new Uri(string.Format("{0}/{1};Component/{2}", relativePath, "TeldeNix.Controls.Maps.XamGeographicMap", value.ToString()), UriKind.RelativeOrAbsolute));
                // Freezing makes the bitmap read-only, so it can be shared across threads and
                // bindings without change notification.
                if (img.CanFreeze)
                    img.Freeze();

                return img;
            }
            catch (Exception)
            {
                
            }

            // Reached only when an exception was caught above; UnsetValue tells WPF to use the
            // fallback or default value.
            return DependencyProperty.UnsetValue;
        }
        /// <summary>
        /// Unused.
        /// </summary>
        /// <param name="value">Unused.</param>
        /// <param name="targetType">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>Throws <see cref="NotImplementedException"/>.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // These converters are one-way only, and a two-way binding that pushes back through
            // this converter will throw.
            throw new NotImplementedException();
        }

        #endregion //IValueConverter Implementation

        #endregion //Public Methods

        #endregion //Methods
    }
}
