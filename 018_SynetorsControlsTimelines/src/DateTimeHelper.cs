/*
 * Converts a DateTime to and from a double that holds its tick count; negative doubles are clamped
 * to tick zero, and fractions are cut off by the long cast.
 */
using System;

namespace Synetors.Controls.Timelines
{
	internal static class DateTimeHelper
	{
		public static double ToDouble(DateTime dateTime)
		{
			return dateTime.Ticks;
		}

		public static DateTime FromDouble(double value)
		{
			if (value < 0)
				value = 0;

			return new DateTime((long)value);
		}
	}
}
