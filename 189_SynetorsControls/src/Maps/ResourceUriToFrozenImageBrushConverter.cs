using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Converter that converts a URI for an image to a frozen ImageBrush.
    ///  </summary>
    public class ResourceUriToFrozenImageBrushConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ResourceUriToFrozenImageBrushConverter"/>.
        /// </summary>
        public ResourceUriToFrozenImageBrushConverter()
        {
        }

        #endregion //Constructor

        #region Methods

        #region Public Methods

        #region IValueConverter Implementation
        /// <summary>
        /// Converts a URI string to an ImageBrush that uses the referenced image as its source.
        /// </summary>
        /// <param name="value">A <see cref="String"/> that is a reference to a jpg image.</param>
        /// <param name="targetType">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>A frozen <see cref="ImageBrush"/>, or <see cref="DependencyProperty.UnsetValue"/> if the brush could not be created.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any failure while building the bitmap or the brush, including a null value, is
            // swallowed here and reported as UnsetValue.
            try
            {
                string relativePath = "";

                relativePath = "pack://application:,,,";

                // Same pack URI as ImageUriConverter: the value is a path relative to the root of
                // the named assembly.
                BitmapImage initialImage = new BitmapImage(new Uri(string.Format("{0}/{1};Component/{2}", relativePath, "TeldeNix.Controls.Maps.XamGeographicMap", value.ToString()), UriKind.RelativeOrAbsolute));
                // The bitmap is frozen before the brush takes it, so the brush can be frozen too;
                // a brush whose image source cannot freeze cannot freeze either.
                if (initialImage.CanFreeze)
                    initialImage.Freeze();

                var ibrush = new ImageBrush();
                // Uniform scales the image to fit the painted area and keeps its aspect ratio, so
                // the image is not distorted.
                ibrush.Stretch = Stretch.Uniform;
                ibrush.ImageSource = initialImage;
                // A frozen brush can be shared by every element that binds to it and carries no
                // change-tracking overhead.
                if (ibrush.CanFreeze)
                    ibrush.Freeze();

                return ibrush;
            }
            catch (Exception)
            {

            }

            // Reached only when an exception was caught above.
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
            throw new NotImplementedException();
        }

        #endregion //IValueConverter Implementation

        #endregion //Public Methods

        #endregion //Methods
    }
}
