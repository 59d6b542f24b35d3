/*
 * Hides a row whose column text does not contain the filter text, ignoring case.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    internal class TextFilterVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var columnText = values[0] as string;
            var filterText = values[1] as string;

            // Example: column "Income" with filter "ag" collapses, while "Age" stays visible. A
            // blank column text, a blank filter text or a non-string value always gives Visible.
            if (!string.IsNullOrWhiteSpace(columnText) && !string.IsNullOrWhiteSpace(filterText) && !columnText.Contains(filterText, StringComparison.InvariantCultureIgnoreCase))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
