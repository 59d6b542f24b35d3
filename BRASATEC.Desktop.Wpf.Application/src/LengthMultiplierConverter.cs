/*
 * One-way converter that scales a double by a factor taken from the converter parameter, halving
 * it when no factor is given.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class LengthMultiplierConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double actualValue = (double)value;
                double paramValue = 0.5;
                if (parameter is double)
                {
                    double paramAsDouble = (double) parameter;
                    paramValue = paramAsDouble;
                }
                else if (parameter is string)
                {
                    // TryParse uses the current culture and sets paramValue to 0 on failure, so an
                    // unreadable string yields 0; value 200 with parameter "2" gives 400.
                    double.TryParse(parameter as string, out paramValue);
                }

                return actualValue * paramValue;
            }
            // Non-double values return Binding.DoNothing, so the target keeps its current value.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
