using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using BRASATEC.Analysis.BoxPlots;

namespace BRASATEC.Desktop.Wpf.BoxPlots
{
    /// <summary>
    /// Formats doubles as fixed-point text for display. Any other value passes through unchanged.
    /// An element given as the parameter (x:Reference) lends the precision and locale of the
    /// BoxPlot in its DataContext.
    /// </summary>
    internal class BoxPlotValueConverter : IValueConverter
    {
        private const int DefaultPrecision = 2;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double doubleValue)
            {
                var precision = DefaultPrecision;
                // Invariant culture is used by default, so the text does not follow the binding's
                // culture argument.
                var displayCulture = CultureInfo.InvariantCulture;
                if (parameter is FrameworkElement element)
                {
                    if (element.DataContext is BoxPlot boxPlot)
                    {
                        precision = boxPlot.DisplayPrecision ?? DefaultPrecision;
                        displayCulture = boxPlot.DisplayLocale;
                    }
                }

                return doubleValue.ToString($"F{precision}", displayCulture);
            }
            return value;
        }

        /// <summary>
        /// One-way only: edits never write back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
