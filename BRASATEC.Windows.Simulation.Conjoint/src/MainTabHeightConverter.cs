/*
 * Converts a bound height by subtracting 60 and converts back by adding 60, leaving 0 unchanged in
 * both directions; for example 500 becomes 440, and 440 becomes 500 again.
 */
using System;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class MainTabHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast requires the incoming value to be a boxed double.
            var doubleValue = (double)value;
            return doubleValue == 0 ? 0 : doubleValue - 60;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var doubleValue = (double)value;
            return doubleValue == 0 ? 0 : doubleValue + 60;
        }
    }
}
