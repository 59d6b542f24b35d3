/*
 * Builds a ribbon label by padding a string header with spaces and a suffix word, for one-way
 * bindings only, since ConvertBack throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    [ExcludeFromCodeCoverage]
    public class RibbonLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string header)
            {
                // With no string parameter the suffix is "Settings", so header "Simulation"
                // becomes " Simulation Settings ". Parameter "Report" gives " Simulation Report ".
                var tab = "Settings";

                if (parameter is string strParameter)
                {
                    tab = strParameter;
                }

                return " " + header + " " + tab + " ";
            }
            else
            {
                // Any non-string value, including null, gives null.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
