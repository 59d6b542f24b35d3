using System;
using System.Globalization;
using System.Windows.Data;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Joins the values of one property on several selected objects: the shared value when all
	/// are equal, otherwise null; a value written back goes to every object.
	/// </summary>
	internal class PropertyMultiValueConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null || values.Length == 0)
				return null;

			object first = values[0];
			for (int i = 1; i < values.Length; i++)
			{
				if (!object.Equals(first, values[i]))
					return null;
			}

			return first;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			object[] values = new object[targetTypes.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = value;

			return values;
		}
	}
}
