/*
 * Binding converter that gives true only when the value is non-null and is an instance of the Type
 * passed as the parameter; a parameter that is not a Type gives false.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Synetors.Controls.Charts
{
	internal class IsInstanceOfTypeConverter : IValueConverter
	{
		#region IValueConverter

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value != null && parameter is Type && ((Type)parameter).IsInstanceOfType(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}

		#endregion
	}
}
