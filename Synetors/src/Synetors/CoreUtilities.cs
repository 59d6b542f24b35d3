using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Synetors
{
	/// <summary>
	/// Argument checks, value conversions, comparisons and sorting shared by the suite's controls.
	/// </summary>
	public static class CoreUtilities
	{
		public static void ValidateNotNull(object value, string paramName = null)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		public static void ValidateNotEmpty(string value, string paramName)
		{
			if (string.IsNullOrEmpty(value))
				throw new ArgumentNullException(paramName);
		}

		/// <summary>
		/// The value converted to the type, or null when it cannot be.
		/// </summary>
		public static object ConvertDataValue(object value, Type type, System.Globalization.CultureInfo culture, string format)
		{
			if (value == null || value is DBNull || type == null)
				return value is DBNull ? null : value;
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if (target.IsInstanceOfType(value))
				return value;
			culture = culture ?? System.Globalization.CultureInfo.CurrentCulture;
			try
			{
				if (target.IsEnum)
					return value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
				if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
					return Convert.ChangeType(value, target, culture);
				var converter = TypeDescriptor.GetConverter(target);
				if (converter.CanConvertFrom(value.GetType()))
					return converter.ConvertFrom(null, culture, value);
				if (target == typeof(string))
					return Convert.ToString(value, culture);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is NotSupportedException)
			{
			}
			return null;
		}

		public static object GetWeakReferenceTargetSafe(WeakReference reference)
		{
			try
			{
				return reference?.Target;
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		private const double Epsilon = 1e-10;

		public static bool GreaterThan(double x, double y) => x > y && Math.Abs(x - y) > Epsilon;

		public static bool LessThan(double x, double y) => x < y && Math.Abs(x - y) > Epsilon;

		public static IComparer<T> CreateComparer<T>(Comparison<T> comparison) => Comparer<T>.Create(comparison);

		/// <summary>
		/// Sorts the list in place, keeping the order of items that compare equal.
		/// </summary>
		public static void SortMergeGeneric<T>(IList<T> list, IComparer<T> comparer)
		{
			var sorted = list.Select((item, index) => new { item, index })
				.OrderBy(x => x.item, comparer).ThenBy(x => x.index)
				.Select(x => x.item).ToList();
			for (int i = 0; i < sorted.Count; i++)
				list[i] = sorted[i];
		}
	}
}
