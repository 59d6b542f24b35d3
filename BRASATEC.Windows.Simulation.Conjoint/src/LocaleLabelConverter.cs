/*
 * Turns a bound CultureInfo into its display label by passing it to
 * CurrencyDisplayFormatter.FormatDisplay; a bound value of any other type is passed on as null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint {
  internal class LocaleLabelConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
     return CurrencyDisplayFormatter.FormatDisplay(value as CultureInfo);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
     throw new NotImplementedException();
    }
  }
}
