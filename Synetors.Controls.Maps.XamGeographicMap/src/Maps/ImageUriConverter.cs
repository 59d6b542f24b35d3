using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Converts string of image resource path to <see cref="ImageSource"/>
    /// </summary>
    public class ImageUriConverter : IValueConverter
    {
        #region IValueConverter members

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImageUriConverter()
            : base()
        {

        }

        /// <summary>
        /// Creates an <see cref="ImageSource"/> instance of the uri string
        /// </summary>
        /// <param name="value">A uri string</param>
        /// <param name="targetType">Image representation</param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>An <see cref="ImageSource"/> or <see cref="DependencyProperty.UnsetValue"/></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any failure, including a null value, makes the binding receive UnsetValue instead of
            // an exception, so the target falls back to its default.
            try
            {
                string path = "";

                path = @"pack://application:,,,";

                string uriString = string.Format("{0}/{1};Component/{2}",
                    path, Globals.OwningAssemblyName, value.ToString());

                Uri imageUri = new Uri(uriString, UriKind.RelativeOrAbsolute);
                BitmapImage image = new BitmapImage(imageUri);
                return image;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
