/*
 * Turns a numeric binding value into the visibility names "Visible" or "Collapsed" by testing it
 * against an inclusive range read from a "min|max|mode" converter parameter. ConvertBack always
 * throws.
 */
using System;
using System.Diagnostics;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class CountVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var mnmxWhatever = ((string) parameter).Split('|');
            var mn = ConvertExtensions.ToDoubleOrDefault(mnmxWhatever[0], 0);
            var mx = ConvertExtensions.ToDoubleOrDefault(mnmxWhatever[1], 100);
            var showWhenInRange = mnmxWhatever[2] == "show";
            var val = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            Trace.WriteLine(String.Format("CountVisibilityConverter {0},{1},{2}", val, parameter as string, value));
            var f = val >= mn && val <= mx;
            // The XOR inverts the range test unless the mode is "show": with "0|10|show", 5 gives
            // "Visible" and 12 gives "Collapsed", while "0|10|hide" gives the opposite.
            if (showWhenInRange ^ f)
                return "Collapsed";
            return "Visible";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
