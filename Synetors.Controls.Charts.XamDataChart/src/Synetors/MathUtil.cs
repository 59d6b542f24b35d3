namespace Synetors
{
	/// <summary>
	/// Numeric helpers of the chart: sums, averages and extremes of value arrays. Every method
	/// reads all the values it is given; callers remove NaN and infinities first.
	/// </summary>
	internal static class MathUtil
	{
		/// <summary>
		/// Returns the sum of the values; 0 for an empty array.
		/// </summary>
		public static double SumArray(double[] values)
		{
			double sum = 0.0;
			for (int i = 0; i < values.Length; i++)
			{
				sum += values[i];
			}
			return sum;
		}

		/// <summary>
		/// Returns the arithmetic mean of the values; NaN for an empty array.
		/// </summary>
		public static double AverageArray(double[] values)
		{
			if (values.Length == 0)
			{
				return double.NaN;
			}
			return SumArray(values) / values.Length;
		}

		/// <summary>
		/// Returns the smallest value; NaN for an empty array.
		/// </summary>
		public static double MinArray(double[] values)
		{
			if (values.Length == 0)
			{
				return double.NaN;
			}
			double min = values[0];
			for (int i = 1; i < values.Length; i++)
			{
				if (values[i] < min)
				{
					min = values[i];
				}
			}
			return min;
		}

		/// <summary>
		/// Returns the largest value; NaN for an empty array.
		/// </summary>
		public static double MaxArray(double[] values)
		{
			if (values.Length == 0)
			{
				return double.NaN;
			}
			double max = values[0];
			for (int i = 1; i < values.Length; i++)
			{
				if (values[i] > max)
				{
					max = values[i];
				}
			}
			return max;
		}
	}
}
