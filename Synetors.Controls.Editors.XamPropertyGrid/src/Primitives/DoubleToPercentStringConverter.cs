/*
 * Formats a double for display in a binding as a whole-number percentage in the binding's culture;
 * any other value gives null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Shows a fraction as a whole percentage: 0.25 is "25%".
	/// </summary>
	internal class DoubleToPercentStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is double ? ((double)value).ToString("P0", culture) : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
